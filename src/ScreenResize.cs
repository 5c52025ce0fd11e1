/*
 * Lists the sizes in screenSize as buttons and applies the chosen one in windowed mode, then shows
 * a message panel with a ten-second countdown. If the countdown runs out, the size from before the
 * first change is restored. The button panel is built in Start and hidden at the end of it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// スクリーンのサイズ変更スクリプト
/// </summary> 
public class ScreenResize : MonoBehaviour {

	// スクリーンサイズ
	public Vector2[] screenSize;

	// 変更確認画面と表示に関するあれこれ
    public Text nowScreenSizeTxt;

	// Use this for initialization
	void Start () {
        drawNowSize.text = ResToString(new Vector2 (Screen.width, Screen.height));
        changedMessagePanel.SetActive(false);
        for(int i = 0; i < screenSize.Length; i++)
        {
            var obj = GameManagers.menu.CreateGuiObject(buttonPrefab, menuPanel);
            obj.GetComponentInChildren<Text>().text = ResToString(screenSize[i]);

            // ニッコスにイベント登録
            int idx = i;
            // idx is a fresh variable on each iteration, so each button's listener passes its own
            // index rather than the final value of i.
            obj.GetComponent<Button>().onClick.AddListener(() => SetResolution(idx));

            obj.transform.SetParent(menuPanel);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        menuPanel.gameObject.SetActive(false);//メニューパネルを消す
	}
    void UpdateLifeTime(float life_time)
    {
        if (drawLifeTime.text != life_time.ToString())
        {
            // Shows whole seconds; for example, 7.6 seconds remaining displays 7.
            drawLifeTime.text = ((int)life_time).ToString();
        }
    }
// Update is called once per frame
void Update () {
        if (updateLifeTime > 0.0f)
        {
            updateLifeTime -= Time.deltaTime;
            UpdateLifeTime(updateLifeTime);
            if(updateLifeTime <= 0.0f)
            {
                CanselScreen();
            }
        }
	}

    /// <summary>
    /// 指定インデックスのリソース配列から解像度を変更させるメソッド
    /// </summary>
    void SetResolution(int index)
    {
        // The earlier size is saved only while no countdown is running, so picking several sizes
        // in a row still reverts to the original size.
        if(updateLifeTime <= 0)
        {
            beforeScreenSize = new Vector2(Screen.width, Screen.height);
        }
        updateLifeTime = 10f;
        changedMessagePanel.SetActive(true);
        Screen.SetResolution((int)screenSize[index].x, (int)screenSize[index].y, false);
    }
    public void CanselScreen()
    {
        Screen.SetResolution((int)beforeScreenSize.x, (int)beforeScreenSize.y, false);
        changedMessagePanel.SetActive(false);
    }

    private string ResToString(Resolution res)
    {
        return res.width + " x " + res.height;
    }
    private string ResToString(Vector2 vec)
    {
        return vec.x + " x " + vec.y;
    }

    private Resolution[] resolutions; // 各種解像度

    [SerializeField]
    private Transform menuPanel;//出力先
    [SerializeField]
    private GameObject buttonPrefab;//プレハブ
    [SerializeField]
    private Text drawNowSize;//現在のテキスト
    [SerializeField]
    private GameObject changedMessagePanel;//メッセージパネル
    [SerializeField]
    private Text drawLifeTime;

    private Vector2 beforeScreenSize;//前回の画面サイズ
    /// <summary>
    /// Seconds left before reverting; 0 or less means no change is pending.
    /// </summary>
    private float updateLifeTime;//管理時間
    
}
