/*
 * Sends the chat input box's text, with a newline added, as a SendChat RPC to every player.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ChatSystem : Photon.MonoBehaviour
{
	public  Text m_log_area;
	public  InputField m_input_area;

	void Awake()
	{
	}
	
	public void SendMessage()
	{
		Debug.Log("ChatSystem.SendMessage");
		this.photonView.RPC("SendChat",PhotonTargets.All, this.chatInputBox.text + "\n" );
	}
}
