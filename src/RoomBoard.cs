/*
 * Fills the room info board from the joined Photon room. When joined, Start shows the current and
 * maximum player counts and the room name. RoomInfoUpdate refreshes the player count and the
 * practice label, which is shown with a text that depends on the difficulty while the board
 * manager reports practice, and hidden otherwise.
 */
using UnityEngine;

using UnityEngine.UI;

public class RoomBoard : Photon.MonoBehaviour
{
    public Text roomNowNinzuuTxt;
    public Text roomMaxNinzuuTxt;
    public Text roomNameTxt;
    public Text roomNameShadowTxt;

    public GameObject gameTypeObj;
    public Text gameTypeValueTxt;

	// Use this for initialization
	void Start () {

        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            RoomInfoUpdate();
            roomMaxNinzuuTxt.text = PhotonNetwork.room.maxPlayers.ToString();
            // Names longer than 8 characters are cut to their first 8 characters followed by
            // "...", so a 10-character name shows 8 characters and the ellipsis; the shadow text
            // gets the same string so both layers match.
            if (PhotonNetwork.room.name.Length > 8)
            {
                roomNameTxt.text = PhotonNetwork.room.name.Substring(0, 8) + "...";
                roomNameShadowTxt.text = PhotonNetwork.room.name.Substring(0, 8) + "...";
            }
            else
            {
                roomNameTxt.text = PhotonNetwork.room.name;
                roomNameShadowTxt.text = PhotonNetwork.room.name;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 現在の部屋の状態を送る
    /// </summary>
    public void RoomInfoUpdate()
    {
        string game_type = string.Empty;

        Debug.LogWarning("RoomInfoUpdate - begin");

        roomNowNinzuuTxt.text = PhotonNetwork.playerList.Length.ToString();

        // Without a board manager only the player count is refreshed, and the label keeps its
        // current state.
        if (!GameManagers.BoardList)
        {
            return;
        }

        // Boardの状態を送る
        if (GameManagers.BoardList.isPractice)
        {
            Debug.LogWarning("RoomInfoUpdate - GameManagers.BoardList.isPractice : " + GameManagers.BoardList.isPractice);

            // The low level shows the practice text alone, while normal and high add a second line
            // after a CRLF; any other level leaves the text empty.
            switch (GameManagers.BoardList.cpuLevel)
            {
                case BoardManager.enCPU_LEVEL.low:
                    // かんたん
                    game_type = "練習中";
                    break;
                case BoardManager.enCPU_LEVEL.normal:
                    // ふつう
                    game_type = "練習中\r\n難しい";
                    break;
                case BoardManager.enCPU_LEVEL.high:
                    // むずかしい
                    game_type = "練習中\r\n激ムズ";
                    break;
            }
            gameTypeObj.SetActive(true);
            gameTypeValueTxt.text = game_type;
        }
        else
        {
            gameTypeObj.SetActive(false);
        }
        

        Debug.LogWarning("RoomInfoUpdate - end");
    }
}
