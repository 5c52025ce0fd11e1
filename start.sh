#!/usr/bin/env bash
# The start: the web stand-in on 127.0.0.1 and the host, with HTTP_PROXY pointing at that server,
# so the game's web requests reach this machine. Type commands on standard input.
cd "$(dirname "$0")"
port=${WEB_PORT:-8642}
dotnet build -v q -nologo example/Host/Host.csproj >&2 || exit 1
python3 stubs/web/server.py "$port" > "${WEB_LOG:-web.log}" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
HTTP_PROXY="http://127.0.0.1:$port" dotnet example/Host/bin/Debug/net10.0/Host.dll
