#!/usr/bin/env python3
# Stand-in for the game's web server (version check, download page address, SendLog): asked
# through a proxy, it answers a GET with the file under this folder at the address's path, whatever
# the host name, 404 otherwise, and logs every request line with its query.
# Usage: server.py [PORT [ROOT]] (ROOT defaults to this folder).
import http.server, os, sys, threading, urllib.parse

ROOT = os.path.abspath(sys.argv[2]) if len(sys.argv) > 2 else os.path.dirname(os.path.abspath(__file__))
LOG = threading.Lock()

class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = urllib.parse.unquote(urllib.parse.urlsplit(self.path).path)
        file = os.path.normpath(os.path.join(ROOT, path.lstrip("/")))
        with LOG:
            sys.stdout.write("GET " + self.path + "\n")
            sys.stdout.flush()
        if file.startswith(ROOT + os.sep) and os.path.isfile(file) and not file.endswith(".py"):
            body = open(file, "rb").read()
            self.send_response(200)
        else:
            body = b"not found"
            self.send_response(404)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass

if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8642
    http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
