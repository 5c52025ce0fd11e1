/*
 * Holds references to one message cell's parts so PopMessageManager can fill its text, icon and
 * timer image, and lets an animation event destroy the cell.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレハブに格納する場所情報
/// </summary>
public class PopMsgInfo : MonoBehaviour
{

	public Image messageIconImg ;
	public Text messageIconTxt ;
	public Text messageTxt ;
	public Image watchImg ;

	public PopMessageManager.enICON_MESSAGE iconMsg ;

	void Start ()
	{

	}

	void Update ()
	{

	}

	public void AE_DeleteObject ()
	{
		Destroy ( this.gameObject ) ;
	}
	
}
