/*
 * Keeps a scrolling list of rows built from a prefab under a contents object, and gridInfo_mst
 * records each row's id and Transform in the order they were added. Subclasses call DefaultGrid to
 * optionally clear the contents and add initAdd rows, then use AddGrid and DeleteGrid to grow or
 * shrink the list. Each new row takes the lowest id not in use, and that id also shifts its pivot.
 * Once maxCount is reached, a new row is either refused or given room by removing the oldest row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// スクロールビューの管理クラス
/// </summary>
public class GridAdmin : MonoBehaviour {
	/// <summary>
	/// Controls what GetLowFreeId does once maxCount rows exist: stop refuses the new row, and
	/// queue_del removes the oldest row first.
	/// </summary>
	public enum enMAX_ACT : int {
		stop = 0,		// 格納停止
		queue_del,		// 古いの削除
	}

	[System.Serializable]
	public struct stGRID_PARTS {
		public GameObject prefab;			//● スコアボードのプレファブ
		public GameObject contents;			//● Global/Panel/..． ↓
		/// <summary>
		/// Added to the row's pivot once per id, so row n is offset by n times this value.
		/// </summary>
		public Vector2 shiftPivot;
		public int initAdd;
		public bool isClearContents;
		public int maxCount;
		public enMAX_ACT maxAct;
	}

	public stGRID_PARTS gridParts;

	public List<stINFO> gridInfo_mst;

	public struct stINFO {
		public int id;
		public Transform trans;
		public int rank;
	}

	void Update () {
	}

	// 初期化
	protected void DefaultGrid() {
		// Scroll View 内のデータをクリア
		if(gridParts.isClearContents) {
			// Destroys the objects under contents but leaves the gridInfo_mst entries untouched.
			ClearContents();
		}
		// プレイヤーの生成
		if(gridInfo_mst == null) {
			Debug.LogWarning("gridInfo_mst が見つかりません");
			gridInfo_mst = new List<stINFO>();
		}

		for(int i=0; i<gridParts.initAdd; i++ ) {
			AddGrid();
		}
	}
	/// <summary>
	/// 行を追加し、その行の Transform を返す
	/// </summary>
	protected Transform AddGrid() {
		Debug.Log("AddPlayerPanel - begin");
		var addInfo = new stINFO();
		if(gridInfo_mst == null) {
			addInfo.id = 0;
		} else {
			// -1 means the stop limit was hit. With queue_del, the oldest row has already been
			// removed by the time this returns.
			addInfo.id = GetLowFreeId();
			if(addInfo.id <= -1) {
				Debug.Log("AddGrid - 最大生成数超過");
				return null;
			}
		}

		var myPrefab = Instantiate(gridParts.prefab) as GameObject;
		myPrefab.transform.SetParent( gridParts.contents.transform, false);
		addInfo.trans = myPrefab.transform;
		var rc = myPrefab.GetComponent<RectTransform>();
		if(rc) {
			// Example: with shiftPivot (0, 1) and id 2, (0, 2) is added to the prefab's pivot.
			rc.pivot += addInfo.id * gridParts.shiftPivot;
		}
		gridInfo_mst.Add(addInfo);
		Debug.Log("AddPlayerPanel - end");

		return myPrefab.transform;
	}

	// MEMO - あんまり良い実装じゃない
	protected void DeleteGrid(Transform trans) {
		// Linear search by Transform; only the first match is closed and removed.
		for(int i=0; i<gridInfo_mst.Count; i++) {
			if(trans == gridInfo_mst[i].trans) {
				DeleteGridOne(gridInfo_mst[i].trans);
				gridInfo_mst.RemoveAt(i);
				break;
			}
		}
	}
	protected void DeleteGrid() {
		foreach(var data in gridInfo_mst) {
			DeleteGridOne(data.trans);
		}
		gridInfo_mst.Clear();
	}

	// 指定インスタンスを削除する
	private void DeleteGridOne(Transform trans) {
		// With an Animator, the row is only told to fade out through isFadeOut and is not
		// destroyed here. Without one, it is destroyed at once.
		Animator anime = trans.GetComponent<Animator>();
		if(anime) {
			anime.SetBool("isFadeOut", true);
		} else {
			Destroy(trans.gameObject);
		}
		Debug.Log("DeleteGrid");
	}

	/// スタック的に、一番後ろを取得する
	public Transform GetStack() {
		// Both return null on an empty list. The last entry is the most recently added row.
		if(gridInfo_mst.Count <= 0) return null;
		int num = gridInfo_mst.Count -1;
		return gridInfo_mst[num].trans;
	}
	/// キュー的に、一番前を取得する
	public Transform GetQueue() {
		if(gridInfo_mst.Count <= 0) return null;
		return gridInfo_mst[0].trans;
	}

	private void AddTest() {

	}

	/// <summary>
	/// Scroll View 内のデータをすべて消去
	/// </summary>
	private void ClearContents() {
		Debug.Log("ClearContents - begin");
		foreach (Transform child in gridParts.contents.transform) {
			Debug.Log("ClearContents - myTrans: " + child.name);
			Destroy(child.gameObject);
		}
		Debug.Log("ClearContents - end");
	}

	// OKボタン押下時のイベント
	public void GP_ResultOk() {
	}

	/// <summary>
	/// Returns the smallest id not used by any row, found by sorting a copy by id. Example: ids {3,
	/// 0, 1} sort to {0, 1, 3}; i=0 and i=1 match, so id becomes 2, and then 3 &gt; 2 stops the
	/// scan, giving 2. An empty list gives 0.
	/// </summary>
	private int GetLowFreeId() {
		int id = 0;
		List<stINFO> wkInfo = new List<stINFO>();
		// wkInfo is a copy, so sorting it leaves the stored rows in the order they were added.
		wkInfo = new List<stINFO>(gridInfo_mst);
		// サイズの上限に達した場合の処理
		if(gridParts.maxCount <= gridInfo_mst.Count) {
			switch(gridParts.maxAct) {
				case enMAX_ACT.stop:
					return -1;		// 失敗
				case enMAX_ACT.queue_del:
					// Removes the oldest row (the first added) with its object.
					DeleteGrid(gridInfo_mst[0].trans);
					wkInfo.RemoveAt(0);
					break;

			}
		}
		// リストのソート処理
		wkInfo.Sort( (stINFO info1, stINFO info2) => info1.id - info2.id );
		// リストのIdに空きがあるかをチェック
		for(int i=0; i<wkInfo.Count; i++) {
			if(wkInfo[i].id > i) {
				break;
			}
			id = i+1;
		}
		return id;
	}
}
