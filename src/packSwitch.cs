/*
 * Opens and closes a panel by driving two Animator bools, Fadeout and Init, either on hover or on
 * click depending on packType. In onMouse mode, entering sets Init and clears Fadeout, and leaving
 * does the reverse. In onClick mode each click sets Fadeout to the old isPacked value, flips
 * isPacked and sets Init to the new value, so the first click opens the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// 継承先のスクリプトに後で機能を追加できるようにしてます
/// </summary>
public class packSwitch : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	//　フェードアウト判定
	public Animator	anime ;

	// ポインターActive判定　trueの場合、ポインターを合わせているとき
	private bool isPacked ;

	//　ポインターActiveの判定処理を追加する場合は、こっちも追加してね。
	public enum enPACK_TYPE
	{
		onMouse, onClick
	}

	//　ポインターActiveの判定処理を設定できるようにする
	public enPACK_TYPE packType ;

	public packSwitch ()
	{

	}

	void Start ()
	{

	}

	void Update ()
	{

	}

	public void OnPointerEnter ( PointerEventData eventData )
	{

		//　ポインタを合わせている判定
		if ( packType != enPACK_TYPE.onMouse ) return ;

		isPacked = true ;

		anime.SetBool ( "Fadeout", false ) ;
		anime.SetBool ( "Init", true ) ;
	}

	public void OnPointerExit ( PointerEventData eventData )
	{
		//　ポインタを合わせている判定
		if ( packType != enPACK_TYPE.onMouse ) return ;

		isPacked = false ;
		
		anime.SetBool ( "Fadeout", true ) ;
		anime.SetBool ( "Init", false ) ;
	}

	/// <summary>
	/// クリック時にパッケージを開閉する
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnPointerClick ( PointerEventData eventData )
	{
		//　クリック時の判定
		if ( packType != enPACK_TYPE.onClick ) return ;

		//　現在の状態値を参照して、アニメーション
		anime.SetBool ( "Fadeout", isPacked  ) ;

		//　現在の状態値を変更
		isPacked = ! isPacked ;

		anime.SetBool ( "Init", isPacked  ) ;
	}
}
