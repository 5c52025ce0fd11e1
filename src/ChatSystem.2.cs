using UnityEngine;
using UnityEngine.UI;

public class ChatSystem : MonoBehaviour
{
	public  Text m_log_area;
	public  InputField m_input_area;
	public  PhotonView photonView;

	void Awake()
	{
	}
	
	private void Start()
	{
	}
	

	public void AddLog( string new_line )
	{
	}
	
	public void SendMessage()
	{
		Debug.Log("ChatSystem.SendMessage");
		// PhotonTargets.All includes the sender, so its own line also arrives back through the
		// same RPC.
		this.photonView.RPC("SendChat",PhotonTargets.All, this.m_input_area.text + "\n" );
	}
}
