/*
 * Declares four RPC methods that only log a warning, so calls by these names find a receiver on
 * this object's photon view.
 */
using UnityEngine;

public class dummy_rpc : Photon.MonoBehaviour
{
	void Start ()
	{
		Debug.LogWarning("dummy_rpc");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	[RPC]
	void SendPlayerIconId()
	{
		Debug.LogWarning("DUMMY_RPC[SendPlayerIconId]");
	}

	
	[RPC]
	void ReceivePlayerIconId()
	{
		Debug.LogWarning("DUMMY_RPC[ReceivePlayerIconId]");
	}
	
	[RPC]
	void SendPlayerMode()
	{
		Debug.LogWarning("DUMMY_RPC[SendPlayerMode]");
	}
	
	[RPC]
	void ReceivePlayerMode()
	{
		Debug.LogWarning("DUMMY_RPC[ReceivePlayerMode]");
	}
}
