/*
 * Keeps trying to join the room named in orderRoomNameTxt until a join succeeds. Each frame,
 * OrderJoin_Loop adds the frame time to checkTime, which also shows the total in whole seconds.
 * When that total passes orderCheckTime, it calls PhotonNetwork.JoinRoom and schedules the next
 * try intervalTime later. OnJoinedRoom sets isJoin, which stops the loop.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderjoinRoom : Photon.MonoBehaviour {

    public PhotonView  photonView;
    public Text orderTimeTxt;    
    private float orderCheckTime;   //次に入室を試みる時間
    private float orderTotalTime;   //追加していく時間
    //ルーム名の入力
    public Text orderRoomNameTxt; //ルーム名

    private bool isJoin;

    public float intervalTime = 1.5f; //検索探知の間隔

    /// <summary>
    /// プロパティメソッド
    /// </summary>
    //ルームへ入るためのidの参照
    public string orderJoinName
    {
        set { orderRoomNameTxt.text = value; }

        get { return orderRoomNameTxt.text; }    
    }

    //合計の時間
    public float checkTime
    {
        set 
        { 
            orderTotalTime  = value;
            orderTimeTxt.text = orderTotalTime.ToString("f0") +" 秒"; 
        }

        get { return orderTotalTime; }   
    }

	// Use this for initialization
	void Start () {
       isJoin =false;
	}
	
	// Update is called once per frame
	void Update () {
        OrderJoin_Loop();

	}

    //ルーム入室後、入室完了したら、探す必要がないので
    void OnJoinedRoom(){
        isJoin = true;
    }

    private void OrderJoin_Loop(){
        Debug.Log(("Join - Start " +  isJoin));
        if(isJoin){
            return;
        }
        Debug.Log("Join - Start ");
        Debug.Log("Join - Loop ");
        checkTime += Time.deltaTime;
        if(checkTime > orderCheckTime){
            Debug.Log("Join");
            // orderCheckTime starts at 0, so the first try happens on the first frame; with the
            // default of 1.5, later tries come at about 1.5 s, 3 s and so on.
            orderCheckTime = checkTime + intervalTime;
            PhotonNetwork.JoinRoom(orderJoinName);
        }
        Debug.Log("Join - End ");
    }

    private void RepaintOrderTime(){

    }

}
