/*
 * Receives Photon RPCs and forwards them to objects found by absolute scene paths. When the target
 * object or its component is absent, it returns quietly or with a warning.
 */
using UnityEngine;

public class RPCTest : Photon.MonoBehaviour
{

	/// <summary>
	/// The leading slash makes GameObject.Find match from the scene root only.
	/// </summary>
	public const string cnsRCP = "/GameAdmin/NetworkManager/photonReceivers";



	[RPC]
	void SendMessageTest( string message )
	{
		Debug.Log("SendMessageTest(Net) - Start");
		GameObject go = GameObject.Find(cnsRCP);
        if (go == null)
        {
            return;
        }
        PhotonCloudRPCTest cs = go.GetComponent<PhotonCloudRPCTest>();
        if (cs == null)
        {
            return;
        }
        cs.messageText = message;
		Debug.Log("SendMessageTest(Net) - End");
		
	}

	[RPC]
	void StartGame()
	{
		Debug.Log("StartGame(Net) - Start");
		GameObject go = GameObject.Find(cnsRCP);
		if(go==null){
			return;
		}
		PhotonCloudRPCTest cs = go.GetComponent<PhotonCloudRPCTest>();
		if(cs==null){
			return;
		}
		// Sets the receiver's message text before telling it to start the game.
		cs.messageText = "わっほーい";
		cs.StartGame();
		
		Debug.Log("StartGame(Net) - End");
	}

	[RPC]
	void ReceivePutStone( Vector2 vec )
	{
		Debug.Log("ReceivePutStone(Net) - Start");

		GameObject go2 = GameObject
			.Find("/GameAdmin/MenuManager/Board(Clone)/Canvas/BoardPanel");
		// Only the board panel's presence is checked; vec is not used here.
		if( !go2){
			Debug.LogWarning("5Obj不在"+go2);
			return;
		}


		Debug.Log("ReceivePutStone(Net) - End");
		
	}



	[RPC]
	void SendChat(string new_line)
	{
		Debug.Log("SendMessageTest(Net) - Start");
		const string PhotonRCPPath = "/GameAdmin/NetworkManager/photonManager";

		GameObject go = GameObject.Find(PhotonRCPPath);
		if(go==null){
			Debug.LogWarning("RCP Object見つからない！");
			return;
		}
		PhotonManager photon_mng = go.GetComponent<PhotonManager>();
		if(photon_mng==null){
			Debug.LogWarning("RCP コンポーネント見つからない！");
			return;
		}
		// Chat lines sent to this view are passed on to the PhotonManager under the network
		// manager object.
		photon_mng.ReceiveChat( new_line );
	}


}
