/*
 * Shows one tutorial page. GP_SpriteChange swaps the Image's sprite to the chosen entry of
 * tutorialImage and sets the title text for the same number, and Start shows defaultImageNumber.
 * GetTutoTitle maps page numbers 1 to 7 to fixed titles and any other number to an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageChange : MonoBehaviour {

    /// <summary>
    /// Marked serializable so the target image, its sprites and the starting page can be set in the
    /// inspector.
    /// </summary>
    [System.SerializableAttribute]
    public struct stPARTS_TUTORIAL
    {
        public Image changeImage;
        public Sprite[] tutorialImage;
        public int defaultImageNumber;
    }

    public stPARTS_TUTORIAL tutorialParts;
    public Text tutorialTitleText;

	// Use this for initialization
	void Start () {
        GP_SpriteChange(tutorialParts.defaultImageNumber);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 指定された番号に変更する
    /// </summary>
    /// <param name="image_num">Image_number.</param>
    public void GP_SpriteChange( int image_num )
    {
        if ( tutorialParts.changeImage == null)
        {
            Debug.LogWarning("GP_SpriteChange - Imageが存在しません。");
            return;
        }

        // A number at or beyond the sprite count logs a warning and leaves both the image and the
        // title unchanged.
        if (tutorialParts.tutorialImage.Length <= image_num)
        {
            Debug.LogWarning("GP_SpriteChange - 指定のImageが存在しません。 image_num => " + image_num);
            return;
        }

        // 画像を変更
        tutorialParts.changeImage.sprite = tutorialParts.tutorialImage[image_num];

        // The title uses the same number as the sprite index, so sprite 0 gets an empty title
        // while sprites 1 to 7 get named ones.
        tutorialTitleText.text = GetTutoTitle(image_num);
    }

    /// <summary>
    /// Gets the tuto title.
    /// </summary>
    /// <returns>The tuto title.</returns>
    /// <param name="tuto_type">Tuto_type.</param>
    private string GetTutoTitle(int tuto_type)
    {
        string title_str = string.Empty;

        switch (tuto_type)
        {
            case 1:
                title_str = "01.概要";
                break;

            case 2:
                title_str = "02.ロビー";
                break;

            case 3:
                title_str = "03.ゲーム画面";
                break;

            case 4:
                title_str = "04.ゲーム中";
                break;

            case 5:
                title_str = "05.手札について";
                break;

            case 6:
                title_str = "06.団子の増減";
                break;

            case 7:
                title_str = "クレジット";
                break;

            default:
                title_str = string.Empty;
                break;
        }

        return title_str;
    }
}
