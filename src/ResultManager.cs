/*
 * Builds the end-of-game result list and updates saved play statistics. Start resets the grid and
 * rank lists and snapshots PlayerList into ranked stRANK entries with CreateRankList.
 * AddPlayerPanel then creates one ResultPlayerPanel per entry through the GridAdmin base and fills
 * in rank, colors and name; on the local player's row it adds to the win, loss or practice
 * counters in SaveLoad.Data. SaveLoad.Save runs afterwards only outside practice, so practice
 * counters change in memory but are not written here. GP_ResultOk removes the result box and
 * returns the mode to readyStay.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ResultManager : GridAdmin
{
    /// <summary>
    /// The identity properties have private setters, so they are fixed at construction; rank starts
    /// at -1 until CreateRankList assigns it.
    /// </summary>
    public struct stRANK
    {
        public stRANK(int photon_id, string name, int icon_id, int colors)
        {
            photonId = photon_id;
            this.name = name;
            iconId = icon_id;
            this.colors = colors;
            rank = -1;
            trans = null;
        }

        public int photonId { get; private set; }
        public string name { get; private set; }
        public int iconId { get; private set; }
        public int colors { get; private set; }
        public int rank;
        public Transform trans;
    }

    public GameObject iconListPrefab;				// 全てのプレイヤープレハブ
    public List<stRANK> rankInfo_mst;		// ゲーム開始時の順位保管

    private PlayerListManager playerListMng;		// プレイヤー情報

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // 所属を生成（ゲーム感の独立要素）
        gridInfo_mst = new List<stINFO>();

        // 順位一覧
        rankInfo_mst = new List<stRANK>();

        DefaultGrid();
        // playerListMng must be assigned before CreateRankList, which reads its player list.
        playerListMng = GameManagers.PlayerList;
        CreateRankList();
        AddPlayerPanel();

        // リストを作った後で、プレイヤーリストと比較
        if (!GameManagers.BoardList.isPractice)
        {
            // This runs after AddPlayerPanel, so the win or loss added there is included in the
            // save.
            SaveLoad.Save();
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
    }

    private void DrawPlayerListResult()
    {

    }

    /// <summary>
    /// ゲーム開始時の順位を保存しておく
    /// </summary>
    void CreateRankList()
    {
        foreach (PlayerListManager.stPLAYER_INFO info in playerListMng.playerList_mst)
        {
            stRANK newRank = new stRANK(info.photonId, info.name, (int)info.iconID, info.colorsCount);
            rankInfo_mst.Add(newRank);
        }
        
        // 色数で並びを変える
        rankInfo_mst.Sort((a, b) =>
        {
            // Subtracting a's count from b's sorts in descending order, most colors first;
            // List.Sort is not stable, so tied players may appear in either order.
            return b.colors - a.colors;
        });

        // リストに注がれた色数をチェック
        int comparison = 9999;
        int rank = 0;       // 1位から始める
        for (int i = 0; i < rankInfo_mst.Count; i++)
        {
            if (comparison > rankInfo_mst[i].colors)
            {
                rank++;
                comparison = rankInfo_mst[i].colors;
            }

            // rankをメモる（stRANK構造体だから変更できない）
            stRANK newRank = rankInfo_mst[i];
            newRank.rank = rank;
            rankInfo_mst[i] = newRank;
        }
    }

    /// <summary>
    /// ランクリストを元にPlayerPanelを生成する
    /// </summary>
    void AddPlayerPanel()
    {
        Debug.Log("AddPlayerPanel - begin");
        
        // 開始時のプレイヤーを基準に表示する
        for (int i = 0; i < rankInfo_mst.Count; i++)
        {
            // パネルを作る
            GameObject panelObj = AddGrid().gameObject;
            ResultPlayerPanel resultPanel = panelObj.GetComponent<ResultPlayerPanel>();

            if (resultPanel)
            {
                int myId;       // 自分のID


                Debug.LogWarning("colors: " + rankInfo_mst[i].colors);
                resultPanel.playerDraws.rankValue.text = rankInfo_mst[i].rank.ToString();
                resultPanel.playerDraws.colorsValue.text = rankInfo_mst[i].colors.ToString();
                resultPanel.playerDraws.nameValue.text = rankInfo_mst[i].name;

                // 1位以上は王冠を隠す（1位以下になる事は無いだろうが、、、
                if (rankInfo_mst[i].rank > 1)
                {
                    resultPanel.playerDraws.oukanImage.enabled = false;
                }


                // わたしが勝ったか判定し結果を残す
                myId = GameManagers.BoardPhotonMng.GetYouPhotonId();
                if (myId == rankInfo_mst[i].photonId)
                {
                    // ゲーム終了時には、変更するのは自分の勝敗だけになった
                    // なので通信勝敗を判定する必要が無くなる
                    // 念の為判定をしておいた方がいいと思う

                    // 練習状況で変わる
                    if (!GameManagers.BoardList.isPractice)
                    {
                        if (rankInfo_mst[i].rank <= 1)
                        {
                            SaveLoad.Data.playerInfo.winTotal += 1;
                        }
                        else
                        {
                            SaveLoad.Data.playerInfo.loseTotal += 1;
                        }
                    }
                    else
                    {
                        // In practice the play count for the current CPU level goes up, and the
                        // matching win count goes up only at rank 1; these win totals decide which
                        // buttons PracticeMode shows.
                        switch (GameManagers.BoardList.cpuLevel)
                        {
                            case BoardManager.enCPU_LEVEL.low:
                                SaveLoad.Data.playerInfo.easyPlayTotal += 1;
                                break;
                            case BoardManager.enCPU_LEVEL.normal:
                                SaveLoad.Data.playerInfo.normalPlayTotal += 1;
                                break;
                            case BoardManager.enCPU_LEVEL.high:
                                SaveLoad.Data.playerInfo.hardPlayTotal += 1;
                                break;
                        }

                        if (rankInfo_mst[i].rank <= 1)
                        {
                            switch (GameManagers.BoardList.cpuLevel)
                            {
                                case BoardManager.enCPU_LEVEL.low:
                                    SaveLoad.Data.playerInfo.easyWinTotal += 1;
                                    break;
                                case BoardManager.enCPU_LEVEL.normal:
                                    SaveLoad.Data.playerInfo.normalWinTotal += 1;
                                    break;
                                case BoardManager.enCPU_LEVEL.high:
                                    SaveLoad.Data.playerInfo.hardWinTotal += 1;
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.LogWarning("scriptが存在しません。");
            }
        }

        Debug.Log("AddPlayerPanel - end");
    }


    /// <summary>
    /// 色数を並び替えて結果のソートを行う
    /// </summary>
    void RankSort()
    {
    }

    private void AddTest()
    {
    }
    
    /// <summary>
    /// Ons the result ok.
    /// </summary>
    public void GP_ResultOk()
    {
        GameManagers.menu.DeleteBox(MenuManager.enMenu.resultGame);
        GameManagers.Mode.GameMode = ModeManager.enGAME_MODE.readyStay;
    }
}
