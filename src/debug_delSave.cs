using UnityEngine;

public class debug_delSave : MonoBehaviour {
	
	
	
	public debug_delSave ()
	{
#region Constructor Code
		
#endregion
	}
	
	
	#region Methods
	
	// Use this for initialization
	private void Start () {}
	
	// Update is called once per frame
	private void Update () {}
	
	public void GP_DeleteSave ()
	{
		// Removes every PlayerPrefs key for this app, not just save data; cannot be undone.
		PlayerPrefs.DeleteAll();
	}
	#endregion
}
