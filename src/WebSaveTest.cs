using UnityEngine;


/// <summary>
/// Shows the two saved test values at Start; both Text fields must be assigned.
/// </summary>
public class WebSaveTest : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Debug.LogWarning("セーブデータを読込、表示 - begin");
        drawText1.text = SaveLoad.Data.webTest.testWeb.ToString();
        drawText2.text = SaveLoad.Data.webTest.testWeb2.ToString();


        Debug.LogWarning("セーブデータを読込、表示 - end");

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public UnityEngine.UI.Text drawText1;
    public UnityEngine.UI.Text drawText2;
}
