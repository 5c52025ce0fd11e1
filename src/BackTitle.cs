/*
 * Leaves the Photon room and lobby, disconnects, and then switches to the title scene.
 */
using UnityEngine;

/// <summary>
/// タイトルバックボタン管理
/// </summary>
public class BackTitle : MonoBehaviour {
    public void GP_BackTitle()
    {
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.LeaveLobby();
        PhotonNetwork.Disconnect();
        GameManagers.Scene.ChangeScene(SceneManager.enSCENE.title);
    }
}
