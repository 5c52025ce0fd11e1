using UnityEngine;
using UnityEngine.UI;

//===========================
// 結果画面のプレイヤーパネル
//===========================
public class ResultPlayerPanel : MonoBehaviour
{
    /// <summary>
    /// Colour slots for one result row; this script only holds the references.
    /// </summary>
    [System.SerializableAttribute]
    public struct stPLAYER_DRAWS
    {
        // 表示要素
        public Image oukanImage;
        public Text rankValue;
        public Text nameValue;
        /// <summary>
        /// Not filled by ResultManager, which sets only rank, total colours, name and the crown.
        /// </summary>
        public Text pinkValue;
        public Text whiteValue;
        public Text greenValue;
        public Text colorsValue;
    }

    public stPLAYER_DRAWS playerDraws;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
