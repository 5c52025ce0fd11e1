using UnityEngine;

using UnityEngine.UI;

//===========================
// ラウンドポップの基本クラス
//===========================
public class RoundPop : MonoBehaviour {

    public Text roundText;
    public AudioClip sePop;

    // ラウンド
    private string drawText;
    /// <summary>
    /// Setting also writes roundText, which must be assigned before the first set.
    /// </summary>
    public string roundValue
    {
        set
        {
            drawText = value;
            roundText.text = drawText;
        }

        get
        {
            return drawText;
        }
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// オブジェクトを削除する
    /// </summary>
    public void ObjectDestroy()
    {
        // The log line runs in the same frame, since Destroy takes effect at the end of the frame.
        Destroy(this.gameObject);
        Debug.Log("Event");
    }
}
