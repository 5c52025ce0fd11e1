/*
 * Holds a tooltip cell's parts. On Start it copies messageTxt into drawTxt, so the message must be
 * set before Start runs, as TipsMessage does right after adding the cell.
 */
using UnityEngine;
using UnityEngine.UI;


public class TipsTask : MonoBehaviour
{

	[System.Serializable]
	public struct stTIPS
	{
		public GameObject box ;
		public Text text ;

		public Vector2 pos ;

		public Vector2 drawPos
		{
			get
			{
				return pos ;
			}
			
			set
			{
				pos = value ;
				box.transform.position = (Vector3) pos ;
			}
		}
	}

	public stTIPS	tips ;

	public Text	messageTxt ;
	public Text drawTxt ;
	public Transform	backImgTrans ;
	public RectTransform	backPanel ;

	void Start ()
	{
		drawTxt.text = messageTxt.text ;
	}

	void Update ()
	{
	
	}
}
