using UnityEngine;

//===========================
// 周回数を代入するスクリプト
//===========================
public class LapCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Reads the lap count once in Start; later changes are not shown.
        transform.GetComponent<UnityEngine.UI.Text>().text = GameManagers.Value.lap.count.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
