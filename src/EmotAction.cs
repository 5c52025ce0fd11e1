/*
 * Rate-limits emote sending. AddEmot is accepted only when no cooldown is running; it then starts
 * a cooldown of emoteInterval seconds, shows emoteFilterPanel and sends the emote index with the
 * local player's Photon id. Update counts the cooldown down each frame and hides the panel when it
 * expires.
 */
using UnityEngine;

public class EmotAction : MonoBehaviour {
    /*================================================================================
     * スクリプト上で決める変数
     ================================================================================*/
    public GameObject emoteFilterPanel;
    private float emoteInterval;		//　設定した時間より早くエモートを送ってくる相手はentro遮断
    private float emoteReloadTime;

    // Use this for initialization
    void Start () {
        emoteInterval       = 0.6f;     //　※0.5秒まではOKヾ(@⌒ー⌒@)
        emoteReloadTime     = 0f;
        //　フィルター初期化
        this.emoteFilterPanel.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        if (this.emoteReloadTime > 0)
        {
            this.emoteReloadTime -= Time.deltaTime;
            // With 0.6 set, after about 0.6 seconds of frame time the value reaches 0 or below,
            // and sending is possible again.
            if (this.emoteReloadTime <= 0)
            {
                emoteFilterPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// エモートを追加する
    /// </summary>
    /// <param name="index">エモートの番号</param>
    public void AddEmot(int index) {
        Debug.Log("AddEmot - begin");
        //　reload残り時間の確認部
        if (this.emoteReloadTime > 0)
        {
            return;
        }
        emoteReloadTime = emoteInterval;

        //　フィルターにより送信不可となる
        emoteFilterPanel.SetActive(true);

        //　ネットワークRPCで送信する処理

        GameManagers.BoardPhotonMng.SendEmote( GameManagers.PlayerList.GetMyPlayerInfo().photonId, index );
        Debug.Log("AddEmot - end");

    }


}
