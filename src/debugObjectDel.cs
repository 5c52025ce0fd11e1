/*
 * Destroys its GameObject on start unless running in the Windows editor.
 */
using UnityEngine;

public class debugObjectDel : MonoBehaviour
{
	public debugObjectDel ()
	{

	}

	void Start ()
	{
		//　デバッグでない場合、オブジェクトを削除
		if ( Application.platform != RuntimePlatform.WindowsEditor )
		{
			Destroy ( this.gameObject ) ;
		}
	}
}
