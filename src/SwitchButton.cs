/*
 * Toggles a drop-down menu built through GridAdmin. When any cell exists, GP_SwitchMenu deletes
 * the grid, starts the fade-out and plays the close sound; otherwise it adds a cell, shows the
 * contents and plays the open sound. Start hides the contents and remembers the label text so it
 * can be restored when the menu closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class SwitchButton : GridAdmin, IPointerClickHandler, IDeselectHandler
{
	public AudioClip openWindowSe ;

	public AudioClip closeWindowSe ;

	public Text drawTxt ;

	private string defaultColumn ;

	public SwitchButton ()
	{

	}

	void Start ()
	{
		DefaultGrid () ;

		gridParts.contents.SetActive ( false ) ;

		if ( drawTxt )
		{
			defaultColumn = drawTxt.text ;
		}
	}

	void Update ()
	{
	}

	public void OnPointerClick ( PointerEventData eventData )
	{
	}
		
	public void OnDeselect ( BaseEventData eventData )
	{
	}

	/// <summary>
	/// メニューを、表示または切り替える
	/// </summary>
	public void GP_SwitchMenu ()
	{

		//　押してた場合、パーツが削除される

		if ( gridParts.prefab == null )
		{
			Debug.LogWarning ( "OnPointerClick - プレハブが存在しません。処理を中断します。" ) ;
			return ;
		}

		if ( gridParts.contents == null )
		{
			Debug.LogWarning ( "OnPointerClick - 格納先が存在しません。処理を中断します。" );
			return ;
		}

		// The grid's cell count serves as the open or closed state, so no separate flag is kept.
		int num = gridInfo_mst.Count ;
		
		if ( num > 0 )
		{
			//　グリッドを削除
			Debug.Log ( "GP_SwitchMenu - Gridの削除 - begin" ) ;
			DeleteGrid () ;
			// The contents object stays active after closing; hiding it is left to the Animator's
			// fade-out.
			SetAnimeContents ( true ) ;

			GameManagers.Sound.PlayAudio_ready ( closeWindowSe ) ;

			Debug.Log ( "GP_SwitchMenu - Gridの削除 - end" ) ;

			if ( drawTxt )
			{
				drawTxt.text = defaultColumn ;
			}

		}
		else
		{

			//　グリッドを追加
			AddGrid () ;
			gridParts.contents.SetActive ( true ) ;
			SetAnimeContents ( false ) ;

			GameManagers.Sound.PlayAudio_ready ( openWindowSe ) ;

			if ( drawTxt )
			{
				drawTxt.text = "閉じる" ;
			}

		}
	}

	/// <summary>
	/// コンテンツのアニメーションを再生する処理
	/// </summary>
	/// <param name="flg">If set to <c>true</c> flg.</param>
	private void SetAnimeContents ( bool flg )
	{
		Animator anime = gridParts.contents.GetComponent <Animator> () ;

		if ( anime )
		{
			anime.SetBool ( "isFadeOut", flg ) ;
		}
	}
}
