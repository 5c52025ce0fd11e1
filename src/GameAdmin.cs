/*
 * Holds a coarse game state in flgStatus and switches scene objects to match it. Each Mode method
 * sets the state and then turns on or off the objects for that screen. GetManagers looks up the
 * admin, input and value components by absolute hierarchy paths. Update puts the thread to sleep
 * briefly to cap very high frame rates.
 */
using UnityEngine;
using System.Threading;

public class GameAdmin : MonoBehaviour
{
    //ゲーム状態を一覧で持つ

    /// <summary>
    /// ゲームステータス
    /// </summary>
    public enum enSTATUS
    {
        gmTitle,
        gmMain,
        gmResult,
        gmClear
    }

    /// <summary>
    /// ゲームステータス状態変更
    /// </summary>
    private struct stSTATUS
    {
        /// <summary>
        /// These are the backing fields for the four pass-through properties below.
        /// </summary>
        private enSTATUS flgStatus;
        private float timeChanged;
        private enSTATUS nextStatus;
        private float timeNext;

        
        /// <summary>
        /// ゲームの進行状態を受け取り・送信する
        /// </summary>
        public enSTATUS nowMode
        {
            get { return this.flgStatus; }
            set
            {
                this.flgStatus = value;
            }
        }
        /// <summary>
        /// ゲームの進行状態変更を受け取り・送信する
        /// </summary>
        public float changedTime
        {
            get { return this.timeChanged; }
            set
            {
                this.timeChanged = value;
            }
        }

        //次のステータス
        public enSTATUS nextMode
        {
            get { return this.nextStatus; }
            set
            {
                this.nextStatus = value;
            }
        }

        //主態変更を行うまでの時間
        public float nextTime
        {
            get { return this.timeNext; }
            set
            {
                this.timeNext = value;
            }
        }


    }

    /// <summary>
    /// 各マネージャ一式を格納する構造体
    /// </summary>
    public struct stMANAGERS
    {
        public GameAdmin admin;
        public InputManager input;
        public ValueManager value;
    }


    // Use this for initialization
    void Start()
    {
        // Each run begins on the title state; the public inspector value is overwritten here.
        flgStatus = enSTATUS.gmTitle;
    }

    // Update is called once per frame
    void Update()
    {
        //FPSが高くなりすぎないように待機する
        if (Time.deltaTime < (0.005))//200fps
        {
            // A frame shorter than 5 ms (above 200 fps) makes the thread sleep 1 ms. For example,
            // a 4 ms frame sleeps and a 6 ms frame does not.
            System.Threading.Thread.Sleep(1);
        }

    }

    /// <summary>
    /// インスタンス化されたオブジェクトを整理して返す
    /// </summary>
    public static stMANAGERS GetManagers()
    {
        stMANAGERS returnValue = new stMANAGERS();

        //ゲーム内の遷移を取得する
        GameObject objGameAdmin = GameObject.Find("/GameAdmin");
        if (objGameAdmin)
        {
            returnValue.admin = objGameAdmin.GetComponent<GameAdmin>();
        }
        // A missing object or component leaves its field null and only logs; the caller gets the
        // partly filled struct.
        if (!returnValue.admin)
        {
            Debug.Log("GameAdmin が存在しません。");
        }

        //移動等の入力を受けとる
        objGameAdmin = GameObject.Find("/GameAdmin/InputManager");
        if (objGameAdmin)
        {
            returnValue.input = objGameAdmin.GetComponent<InputManager>();
        }
        if (!returnValue.input)
        {
            Debug.Log("InputManager が存在しません。");
        }

        //ゲーム内変数を受けとる
        objGameAdmin = GameObject.Find("/GameAdmin/ValueManager");
        if (objGameAdmin)
        {
            returnValue.value = objGameAdmin.GetComponent<ValueManager>();
        }
        if (!returnValue.value)
        {
            Debug.Log("ValueManager が存在しません。");
        }

        return returnValue;

    }

    /// <summary>
    /// ゲームオブジェクトの初期化
    /// </summary>
    public void GameInit()
    {

        // The title is hidden and the player shown only when those references are set. The camera
        // is used without such a check.
        if (objTitle)
        {
            objTitle.SetActiveRecursively(false);

        }

        if (objPlayer)
        {
            objPlayer.SetActiveRecursively(true);
        }

        // The camera depth is set to -2 when the game starts.
        objCamera.depth = -2;
    }

    public void ModeGame()
    {
        this.flgStatus = enSTATUS.gmMain;

        GameInit();
    }

    /// <summary>
    /// ゲームオブジェクトの表示
    /// </summary>
    public void ResultInit()
    {
        // The time-up screen is shown on entering the result state.
        objJikangire.SetActiveRecursively(true);
    }
    public void ModeResult()
    {
        this.flgStatus = enSTATUS.gmResult;

        ResultInit();


    }

    /// <summary>
    /// ゲームオブジェクトの表示
    /// </summary>
    public void ClearInit()
    {
        // The clear screen is shown on entering the clear state.
        objClear.SetActiveRecursively(true);
    }
    public void ModeClear()
    {
        this.flgStatus = enSTATUS.gmClear;

        ClearInit();
    }





    public GameObject objJikangire;
    public GameObject objClear;
    public GameObject objTitle;
    public GameObject objPlayer;
    public Camera objCamera;

    /// <summary>
    /// Holds the current state; only Start and the three Mode methods change it.
    /// </summary>
    public enSTATUS flgStatus;
}
