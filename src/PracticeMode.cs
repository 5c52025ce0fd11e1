/*
 * Drives the practice-mode panel. Start closes the Photon room to newcomers and hides the normal
 * and hard buttons until the saved easy and normal win totals are positive. GP_PracticeStart sets
 * the CPU level on the board and starts practice only while this client is alone in the room;
 * otherwise it posts a notice, and in both cases it fades the panel out. GP_CloseInfo reopens the
 * room before fading out.
 */
using UnityEngine;

//===========================
// （暫定的なトラブル回避のため）
// 練習モード側がプレイヤーリストを管理する
// 呼ばれると自機を追加する
//===========================
public class PracticeMode : Photon.MonoBehaviour
{
    public GameObject easyBtn;
    public GameObject normalBtn;
    public GameObject hardBtn;

	// Use this for initialization
	void Start()
    {
        PhotonNetwork.room.open = false;
        // 敗北時の開放
        if (SaveLoad.Data.playerInfo.easyWinTotal <= 0)
        {
            // Each level unlocks after one win at the level below: zero easy wins hides normal,
            // and zero normal wins hides hard.
            normalBtn.SetActive(false);
        }
        if (SaveLoad.Data.playerInfo.normalWinTotal <= 0)
        {
            hardBtn.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // スタートstep1———————————————————
    /// <summary>
    /// これはまだ、待機する人とかはいないので、
    /// 待機して貰っているかどうかのフラグだけを変更する必要がある　
    /// </summary>
    /// <param name="cpu_level">Cpu_level.</param>
    public void GP_PracticeStart( int cpu_level )
    {
        if( PhotonNetwork.playerList.Length <= 1 )
        {
            // cpu_level comes from the button and is cast directly to enCPU_LEVEL, so button
            // values must follow that enum's numbering.
            GameManagers.BoardList.cpuLevel = (BoardManager.enCPU_LEVEL)cpu_level;
            GameManagers.BoardList.PracticeStart();
        }
        else
        {
            GameManagers.menu.Message.AddMessage("プレイヤーが参加した為,練習を中断します。", PopMessageManager.enICON_MESSAGE.information, 5.0f);
        }
       
        BoxAdmin box = this.gameObject.GetComponent<BoxAdmin>();
        if( box )
        {
            box.AnimeChange_fadeout();
        }
    }

    public void GP_PopupPracticeInfo()
    {
        GameManagers.menu.AddBox(MenuManager.enMenu.popupTwitterSendInfo, true);
    }
    
    public void GP_CloseInfo()
    {
        PhotonNetwork.room.open = true;
        BoxAdmin box = this.gameObject.GetComponent<BoxAdmin>();
        if( box )
        {
            box.AnimeChange_fadeout();
        }
    }

    /// <summary>
    /// 練習を開始する
    /// </summary>
    void StartPractice()
    {
        // The three CPU entries use id -1 and are added and redrawn before the mode switches to
        // gameStart.
        GameManagers.PlayerList.AddPlayerPanel(-1, "練習CPU_1", PlayerListManager.enENTRANT.cpu);
        GameManagers.PlayerList.AddPlayerPanel(-1, "練習CPU_2", PlayerListManager.enENTRANT.cpu);
        GameManagers.PlayerList.AddPlayerPanel(-1, "練習CPU_3", PlayerListManager.enENTRANT.cpu);

        GameManagers.PlayerList.RepaintAllPlayerList();

        // 全てのPlayerが揃ったら開始
        GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.gameStart;
    }
}
