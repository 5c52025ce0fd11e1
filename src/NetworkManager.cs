/*
 * Relays game actions over Photon. Test messages and stone placements go out as RPCs through a
 * receiver object that is set at runtime. When asked, it also shows the room-connection object.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
	public GameObject connectRoom;
	public GameObject photonRCP;

	public PhotonManager photonMng;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Logs every player in the current room list on each frame.
		foreach (PhotonPlayer p in PhotonNetwork.playerList)
		{
			Debug.Log(p);
		}
	}
	
	public void SetPhotonRCP( GameObject obj ){
		photonRCP = obj;
	}
	
	public void SendRCP(){
		// SetPhotonRCP must be called first, and the object it sets must hold a
		// PhotonCloudRPCTest; SendStone needs a PhotonManager on that same object.
		photonRCP.GetComponent<PhotonCloudRPCTest>().m_photonView.
				RPC ("SendMessageTest",PhotonTargets.All,"わっほーい");
	
	}
	
	public void SendStone(Vector2 vec)
	{
		Debug.Log("SendStone(Local) - Start");
		Debug.Log( photonRCP.GetComponent<PhotonManager>().m_photonView );
		// PhotonTargets.All runs ReceivePutStone on the sender too.
		photonRCP.GetComponent<PhotonManager>().m_photonView.
				RPC ("ReceivePutStone",PhotonTargets.All,vec);

		Debug.Log("SendStone(Local) - End");

	}
	
	public void ConnectReady()
	{
		if( connectRoom ){
			connectRoom.SetActive( true );
		}
		else
		{
			Debug.LogWarning("connectRoom プレハブが未登録です");
		}
	}
	
	public void ConnectInit()
	{
		Debug.Log("ConnectID:"+PhotonNetwork.player.ID);
	}
	public void ConnectTerm()
	{
	}
}
