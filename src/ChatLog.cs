using UnityEngine;
using UnityEngine.UI;

public class ChatLog : MonoBehaviour {

     public  Text    messageText;

     public  string  chatText
     {
        // Newlines are stripped so each entry stays on one 20-unit log line.
        set { messageText.text = value.Replace("\n", string.Empty); }

        get { return messageText.text; }
     }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
}   
