/*
 * Creates and tracks menu boxes under this object. AddBox instantiates the objBox prefab at the
 * index of an enMenu value, tags its BoxAdmin with that type, and records it in menuBoxList.
 * DeleteBox and DeleteBoxis close recorded boxes by fading them out or destroying them. SwitchBox
 * and GetActiveBox manage a separate current box that is not recorded in the list. It also plays
 * hover and press sounds for buttons and builds plain UI objects inside a given parent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Boxの管理
/// ・Boxクラスの役割） 
/// GUI を生成する
/// </summary>
public class MenuManager : MonoBehaviour {
    /// <summary>
    /// メニューの種類
    /// </summary>
    public enum enMenu : int
    {
        menu = 0,       // メニュー全般
        goal,           // ゲームクリア
        lapBoard,       // ラップ表示
        signal,         // 信号表示
        result,         // リザルト（プレイヤー達の結果の表示）
        roundPop,       // スタートラウンドの表示
        readyButton,    // レディーボタンの表示(同意ボタン)
        resultGame,     // ゲームのリザルト画面
        lobby,          // ロビー画面（チャレンジ）
        chatsystem,     // チャットシステムの画面
        startGame,      // ゲームスタート画面
        waitOtherPlayer,      // 他プレイヤーの待機表示
        /// <summary>
        /// The explicit 15 makes the following values 16 to 19. Because these values index objBox,
        /// the array needs entries at those indices.
        /// </summary>
        errorJoinRoom = 15,      // エラーが起こったよ
        popupBackLobbyInfo, // ロビー帰還時のポップアップ
        popupTwitterSendInfo,// ツイッターにメッセージを出力する
        popupPracticeInfo,  // チュートリアルを出力する
        popupResizeWindow,  // スクリーンサイズ変更の確認ウィンドウを出す
    }
    /// <summary>
    /// クラスのステータス
    /// </summary>
    private enum enSTATUS : int
    {
        none = 0,       // 存在しない
        menu,           // メニュー
    }
    [System.Serializable]
    public struct stBUTTON_AUDIO
    {
        public AudioClip onMouseSe;
        public AudioClip pushMouseSe;
    }
    public stBUTTON_AUDIO buttonAudio;
    /// <summary>
    /// Set to menu when SwitchBox creates a box.
    /// </summary>
    private enSTATUS flgStatus;
	public GameObject[] objBox;		// GUIのボックス各種類（インスペクタで分かり易い参照が出来るようにする。MEMO）
	/// <summary>
	/// Index into objBox that Start opens; a negative value opens nothing.
	/// </summary>
	public int defaultPrefab = 0;	// 起動時の表示メニュー
	private GameObject objActiveBox;	// 現在、なんかしらのメニューが開かれている場合
	/// <summary>
	/// Counter appended to the names of boxes created by SwitchBox, so a prefab named Box becomes
	/// Box0, then Box1.
	/// </summary>
	private int intPrefabCount;
	public PopMessageManager Message;
    /// <summary>
    /// List型のメニューボックスリスト
    /// </summary>
    public struct stMENU_LIST
    {
        /// <summary>
        /// AddBox always stores 0 here; boxes are told apart by type and obj instead.
        /// </summary>
        public int id;
        public GameObject obj;
        public enMenu type;
    }
    private List<stMENU_LIST> menuBoxList = new List<stMENU_LIST>();

    // Use this for initialization
    void Start () {
		if(defaultPrefab >= 0) {
			SwitchBox(true, defaultPrefab);
		}
		GetActiveBox();
	}

	// Update is called once per frame
	void Update () {
	}

    // メニューを開く
    public GameObject AddBox(enMenu menuNum, bool isOnlyOne = false)
    {
        Debug.Log("メニューBoxを生成 → " + menuNum);
        // With isOnlyOne, a second box of the same type is refused and null is returned. Recorded
        // entries still count even if their object was destroyed.
        if(isOnlyOne && GetMenuCount(menuNum) > 0)
        {
            Debug.Log("既にメニューが存在する為、処理を中断します（正常処理）");
            return null;
        }

        //「元のオブジェクト」,「位置」,「角度」を引数にして、オブジェクトを生成
        objActiveBox = (GameObject)Instantiate(objBox[(int)menuNum], objBox[(int)menuNum].transform.position, Quaternion.identity);
        // 親をこのトランスフォームに設定
        objActiveBox.transform.parent = this.transform;
        // データ登録
        BoxAdmin objBoxAdmin = objActiveBox.GetComponent<BoxAdmin>();
        // The BoxAdmin learns its type, so closing it later calls DeleteBox with the same value.
        if(objBoxAdmin) {
            objBoxAdmin.menuId = menuNum;
        }
        // リストへ登録
        stMENU_LIST myList = new stMENU_LIST();
        myList.obj = objActiveBox;
        myList.id = 0;
        myList.type = menuNum;
        menuBoxList.Add(myList);
        return objActiveBox;
    }
    // メニュー終了
    public void DeleteBox(enMenu menuNum)
    {
        Debug.Log("開始：DeleteBox - " + menuNum);
        if (menuBoxList.Count > 0)
        {
            // リストから削除予定の場合スルー
            for(int i=0; i<menuBoxList.Count; i++)
            {
                // Entries whose object is already destroyed are skipped and left in the list.
                if(menuBoxList[i].obj == null) {
                    continue;
                }
                // 一致データが見つかった場合,削除処理
                if (menuBoxList[i].type == menuNum)
                {
                    CloseBox(menuBoxList[i]);
                    menuBoxList.RemoveAt(i);
                    // Steps back after RemoveAt so the entry that moved into index i is not
                    // skipped.
                    i--;
                }
            }
        }
        Debug.Log("修了：DeleteBox - " + menuNum);
    }
    // 個々のメニューを削除する
    private void CloseBox(MenuManager.stMENU_LIST myList)
    {
        if(myList.obj == null)
        {
            return;
        }
        Animator objAnime = myList.obj.GetComponent<Animator>();
        if(objAnime) {
            // This is the same Fadeout bool that BoxAdmin uses. A box with an Animator only fades
            // out here and is not destroyed.
            objAnime.SetBool("Fadeout", true);
        } else {
            Destroy(myList.obj);
        }
    }
    // 全削除する
    public void DeleteBoxis()
    {
        if (menuBoxList.Count > 0)
        {
            foreach (var myList in menuBoxList)
            {
                Debug.Log("myList " + myList + myList.type);
                CloseBox(myList);
            }
            // Clears all entries after closing them, including ones whose object is already gone;
            // CloseBox ignores those.
            menuBoxList.Clear();
        }
    }

    // 開かれている数
    public int GetMenuCount(enMenu menu)
    {
        int ret = 0;
        foreach(var data in menuBoxList) {
            if(data.type == menu) {
                ret++;
            }
        }
        return ret;
    }

    /// <summary>
    /// ボックスを追加または削除
    /// </summary>
    public void SwitchBox(bool flg, int intAddBoxID = -1) {
		if(objBox[intAddBoxID]) {
            Debug.Log("intAddBoxID:正常" + intAddBoxID);
		} else {
            Debug.Log("intAddBoxID:エラー" + intAddBoxID);
		}
		// true instantiates objBox[intAddBoxID] as the active box; false moves the active box out
		// from under this object.
		if(flg) {
			// オブジェクトを生成
			objActiveBox = (GameObject)Instantiate(objBox[intAddBoxID], objBox[intAddBoxID].transform.localPosition, Quaternion.identity);
			objActiveBox.transform.parent = this.transform;
			objActiveBox.name += intPrefabCount.ToString();
			intPrefabCount++;
			flgStatus = enSTATUS.menu;
		} else {
			Debug.Log(objActiveBox);
			if(!objActiveBox) {
				GetActiveBox();
				if(!objActiveBox) return;	// 開いているBoxが無い
			}
			// Reparenting to the GUI object removes the box from this object's children, so
			// GetActiveBox then picks the new last child.
			objActiveBox.transform.parent = GameObject.Find("GUI").transform;
			GetActiveBox();
		}
	}

	/// <summary>
	/// Makes this object's last child the active box. With no children, objActiveBox keeps its old
	/// value.
	/// </summary>
	private void GetActiveBox() {
		if(this.transform.childCount > 0) {
			int numChild = this.transform.childCount -1;
			if(numChild >= 0) {
				objActiveBox = this.transform.GetChild(numChild).gameObject;
			} else {
				flgStatus = enSTATUS.none;
			}
		}
	}
	
	// Mouse カーソルがコンポーネントに重なった場合,再生
	public void ButtonOnMouse() {
		GameManagers.Sound.PlayAudio_ready(buttonAudio.onMouseSe);
	}
	// 押下時
	public void ButtonPushMouse() {
		GameManagers.Sound.PlayAudio_ready(buttonAudio.pushMouseSe);
	}
    /// <summary>
    /// UIをゲーム中に生成する
    /// </summary>
    public GameObject CreateGuiObject(GameObject prefab, Transform contents)
    {
        Debug.Log("CreateGuiObject - begin : name = " + prefab.name);
        // Placed at the parent's position, then parented to it and reset to unit scale.
        GameObject cloneObject = Instantiate(prefab, contents.position, contents.localRotation) as GameObject;
        Debug.Log("CreateGuiObject - end");
        cloneObject.transform.SetParent(contents);//親を設定
        cloneObject.transform.localScale = new Vector3(1f, 1f, 1f);//スケール調整

        RectTransform rect = cloneObject.GetComponent<RectTransform>();//RectTransform取得
        if(rect)
        {
            // Zero offsets make the RectTransform's edges match its anchors, so it fills the area
            // the anchors span.
            rect.offsetMax = Vector2.zero;//最大距離オフセットをクリア
            rect.offsetMin = Vector2.zero;//最小距離オフセットをクリア
        }
        return cloneObject;
    }
}
