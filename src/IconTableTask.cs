/*
 * Forwards a press on a grid cell to ResultPlayed with the icon index stored on the cell.
 */
using UnityEngine;


public class IconTableTask : MonoBehaviour {

	public int iconId;//アイコン No
	public ResultPlayed resultPlayed;

	public void GE_UpdateIconInfo()
	{
		resultPlayed.UpdateIconInfo( iconId );
	}
}
