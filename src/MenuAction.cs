/*
 * Button handlers for a menu box: closing it through its BoxAdmin, reloading or changing scenes,
 * quitting, saving, loading, and swapping to the goal box.
 */
using UnityEngine;

	/// <summary>
	/// マスター画面によるイベント
/// 
/// クラスの役割（ロール）
/// 
/// MenuManager ･･･ GUI の生成する
/// BoxAdmin ･･･ GUI の親、UI全てのイベントを担う、
/// </summary> 
public class MenuAction : MonoBehaviour {

	private BoxAdmin box;		// BoxAdmin スクリプト

	/// <summary>
	/// Looks up BoxAdmin on this same object each time it is read. If none is attached, it logs and
	/// returns null.
	/// </summary>
	private BoxAdmin boxComp {
		get {
			BoxAdmin wkBox = this.transform.GetComponent<BoxAdmin>();
			if(wkBox) {
				return wkBox;
			}
			Debug.Log("boxAdminが見つかりません");
			return null;
		}

	}
	// ボタン押下時のイベント
	public void CloseBox() {
		Debug.Log("ボタン押された");
		box = this.boxComp;
		box.AnimeChange_fadeout();
	}
	// Scene をリセットする
	public void SceneReset() {
		// Reloads the currently loaded scene by its index.
		Application.LoadLevel(Application.loadedLevel);
	}
	public void SceneChange(SceneManager.enSCENE scene) {
		GameManagers.Scene.ChangeScene(scene);
	}

	// ゲームを終了させる
	public void GameExit() {
		Application.Quit();	// ゲーム終了
	}
	
	// ボタン管理（メッセージのシーン遷移用）
	public void PushSceneToStage1_1(){
		this.gameObject.transform.GetComponent<BoxAdmin>().SE_Play(BoxAdmin.enCOLUMN.seSubmit);
		GameManagers.Scene.ChangeScene(SceneManager.enSCENE.stage1_1);
	}
	// ステージ選択画面へ
	public void PushSceneToStageSelect() {
		GameManagers.Scene.ChangeScene(SceneManager.enSCENE.stage_sel);
	}
	// 起動画面へ
	public void PushSceneToTitle() {
		GameManagers.Scene.ChangeScene(SceneManager.enSCENE.title);
	}
	// ボタン管理（Save）
	public void PushDataSave(){
		SaveLoad.Save();
		Debug.Log("Saveしますよ");
	}
	// ボタン管理（データロード）
	public void PushDataLoad() {
		SaveLoad.Load();
	}
	// ボタン管理（オプションパネル追加用）
	public void PushAddOption() {
		// Closes this box first, then opens a goal box through the menu manager.
		gameObject.GetComponent<BoxAdmin>().AnimeChange_fadeout();
		GameManagers.menu.AddBox(MenuManager.enMenu.goal);
	}

}
