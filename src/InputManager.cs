using UnityEngine;

//===========================
// 入力処理クラス
//
// 各管理クラスより入力を命じられた時に実行するクラス
// キー入力（ kyeborad ）、タッチ入力（ mobile ）、マウス入力（ PC ）などで
// 制御を分岐する
//===========================
public class InputManager : MonoBehaviour {

	public GameObject playerObject = null;		// プレイヤーのオブジェクト

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		inputKeybord();
	}

	/// <summary>
	/// キーボードの入力を取得する
	/// </summary>
	/// <returns>The keybord.</returns>
	int inputKeybord()
	{

		// The B-key spectator toggle only works in the Windows editor and expects at least two
		// entries in playerList_mst.
		if( Application.platform == RuntimePlatform.WindowsEditor )
        {
            // デバックモード Bを押すことで2番目のプレイヤーを観戦者にする
            if ( Input.GetKeyDown(KeyCode.B))
            {
                GameManagers.PlayerList.playerList_mst[1].ChangeEntrant(PlayerListManager.enENTRANT.spector);
            }
        }

		// 移動速度を読み込み
		float speed = GameManagers.Value.Player.PowerSpeed;

		// ゲームモードを取得
		ModeManager.enGAME_MODE mode = GameManagers.Mode.GameMode;

		if( Application.platform == RuntimePlatform.WindowsEditor )
		{
			// スクリーンショット PC
			if( Input.GetKeyDown(KeyCode.F12))
			{
				Application.CaptureScreenshot("screenshot.png");
			}
		}

		// 移動速度・角度調整
		if( playerObject )
		{
			// Diagonal input is not normalised: holding W and D pushes with the square root of 2
			// times PowerSpeed (about 22.6 at the default 16).
			Vector3 plus_value = new Vector3(0, 0, 0);

			if( Input.GetKey(KeyCode.A))		// 左に移動
			{
				plus_value.x += -speed;	
			}
			if( Input.GetKey(KeyCode.D))		// 右に移動
			{
				plus_value.x += speed;	
			}
			if( Input.GetKey(KeyCode.W))		// 前進
			{
				plus_value.z += speed;	
			}
			if( Input.GetKey(KeyCode.S))		// 後進
			{
				plus_value.z += -speed;	
			}
			
			// 物理ステップ当たりの力になるよう、フレーム時間で割り振る
			playerObject.transform.rigidbody.AddForce(plus_value * (Time.deltaTime / Time.fixedDeltaTime));

		}

		// The return value is not read by Update.
		return 0;
	}
}
