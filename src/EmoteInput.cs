/*
 * Polls the keyboard each frame and forwards emote indices to emoteAction: number keys 1 to 4 send
 * 0 to 3, and W, D, S, A send 4 to 7.
 */
using UnityEngine;

public class EmoteInput : MonoBehaviour {

    public EmotAction emoteAction;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        //　番号１
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // If several of these keys go down in the same frame, only the first one checked is
            // sent, because AddEmot starts its cooldown and the later calls return early.
            Debug.Log("[debug]1 キーを押下した");
            emoteAction.AddEmot(0);
        }

        //　番号２
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            Debug.Log("[debug]1 キーを押下した");
            emoteAction.AddEmot(1);
        }

        //　番号３
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            Debug.Log("[debug]1 キーを押下した");
            emoteAction.AddEmot(2);
        }

        //　番号４
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            Debug.Log("[debug]1 キーを押下した");
            emoteAction.AddEmot(3);
        }

        //////////

        //　番号５
        if (Input.GetKeyDown(KeyCode.W))
        {
            // As with the number keys, holding W sends only one emote, because GetKeyDown is true
            // only on the press frame.
            Debug.Log("[debug]1 キーを押下した");
            emoteAction.AddEmot(4);
        }

        //　番号６
        if (Input.GetKeyDown(KeyCode.D))
        {
            Debug.Log("[debug]1 キーを押下した");
            emoteAction.AddEmot(5);
        }

        //　番号７
        if (Input.GetKeyDown(KeyCode.S))
        {
            Debug.Log("[debug]1 キーを押下した");
            emoteAction.AddEmot(6);
        }

        //　番号８
        if (Input.GetKeyDown(KeyCode.A))
        {
            Debug.Log("[debug]1 キーを押下した");
            emoteAction.AddEmot(7);
        }
    }
}
