using UnityEngine;

public class WindowReset : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {}

	//Event 
    //押下したらウィンドウサイズ初期化
    public RectTransform chatSystemRect;

    //ウィンドウ位置初期化
    public Vector2 min;
    public Vector2 max;

	public void PushWindowReset(){

		WindowResetPosition();
	}

    //ウィンドウ位置大きさ初期化処理
    private void WindowResetPosition()
    {
        
		// Without an assigned rect the reset only logs a warning.
		if(!chatSystemRect){
			Debug.LogWarning("chatSystemObject が存在しません。要インスペクタ定義");
			return;
		}
		// Offsets are set to the negated min and max from the inspector, so those values are
		// entered with the opposite sign.
		chatSystemRect.offsetMin = - min;
		chatSystemRect.offsetMax = - max; 
    }
	

}
