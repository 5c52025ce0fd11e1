/*
 * Lets an animation event destroy the GameObject this component sits on.
 */
using UnityEngine;

public class CloseBox : MonoBehaviour
{
	public CloseBox ()
	{

	}

	/// <summary>
	/// アニメーションイベントからボックスを削除する
	/// </summary>
	public void AE_CloseBox ()
	{
		Destroy ( this.gameObject ) ;
	}
}
