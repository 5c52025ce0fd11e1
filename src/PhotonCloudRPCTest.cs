/*
 * Holds a message string and logs it when StartGame is called; Awake takes the PhotonView from the
 * same object when none was assigned.
 */
using UnityEngine;

//===========================
// RPCテスト用の受け手
//
// RPCTest が受けた文字列を持ち、StartGame で表示する。
//===========================
public class PhotonCloudRPCTest : MonoBehaviour
{
	public PhotonView m_photonView;
	public string messageText = "";

	void Awake()
	{
		if (!m_photonView) m_photonView = GetComponent<PhotonView>();
	}

	public void StartGame()
	{
		Debug.Log("PhotonCloudRPCTest.StartGame : " + messageText);
	}
}
