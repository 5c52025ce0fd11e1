using UnityEngine;

/// <summary>
/// Its Unity callbacks are empty, so the component does nothing at runtime.
/// </summary>
public class AnimeDestroy : MonoBehaviour {
	/*================================================================================
	 * unity関数
	 ================================================================================*/

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
