/*
 * On start, scales the resolution down, keeping its aspect, so that the height fits within
 * maxHeight; it never scales it up.
 */
using UnityEngine;

public class ScreenScale : MonoBehaviour {
	public int maxHeight = 1024;
	void Start () {
		// For example, a 1536x2048 screen with maxHeight 1024 gives scale 0.5 and a 768x1024
		// fullscreen resolution.
		float scale = (float)maxHeight / Screen.height;
		if(scale > 1f){
			scale = 1f;
		}
		int width = (int)(Screen.width * scale);
		int height = (int)(Screen.height * scale);
		if(Screen.height != height)
		{
			Screen.SetResolution(width, height, true);
		}
	}
}
