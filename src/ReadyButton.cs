/*
 * Handles the room screen's buttons: a popup for returning to the lobby, the ready button and
 * leaving the room. GP_ReadyButton sends this player's ready state through BoardPhotonMng while
 * joined to a Photon room, and sets the game mode to gameStart directly when not joined.
 * GP_ExitRoom leaves the room and the lobby, disconnects and fades to the lobby scene.
 */
using UnityEngine;


public class ReadyButton : Photon.MonoBehaviour
{
    
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

    public void GP_PopupBackLobbyMessage()
    {
        GameManagers.menu.AddBox(MenuManager.enMenu.popupBackLobbyInfo, true);
    }

    /// <summary>
    /// このコードはまだ、待機する人とかはいないので、
    /// 待機している人達に自分がいるかどうかのフラグだけを変更する必要がある　
    /// </summary>
    public void GP_ReadyButton()
    {
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            // boolで判断すると、すでに入ってしまっているので、位置でしか識別できない
            bool isReady = GameManagers.PlayerList.GetMyPlayerInfo().isReady;
            // The order sent is 0 while this player is not ready yet and -1 once the player is
            // already marked ready.
            int order = -1;

            if (!isReady)
            {
                order = 0;
            }

            Debug.Log("RPC:GP_ReadyButton（SendReady）id = " + PhotonNetwork.player.ID + "dir = " + order);
            // 準備OKリスト（ランダム生成）に自分を入れるか判定
            // （プレイヤー番号の決定 - no_testで送る値は無い）
            GameManagers.BoardPhotonMng.SendReady(PhotonNetwork.player.ID, order, 0);
            // When this client is alone in the room, a second SendReady with -1 follows the first.
            if (PhotonNetwork.playerList.Length <= 1)
            {
                GameManagers.BoardPhotonMng.SendReady(PhotonNetwork.player.ID, -1, 0);
            }
        }
        // ルームに入っていないでか？
        else
        {
            GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.gameStart;
        }

    }

    /// <summary>
    /// Ons the back lobby button.
    /// </summary>
    public void GP_ExitRoom()
    {
        //ルームを作って入ったロビーから退室
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.LeaveLobby();
        PhotonNetwork.Disconnect();
        GameManagers.Scene.SceneChange_fadeout(SceneManager.enSCENE.lobbyBoardGame);
    }
}
