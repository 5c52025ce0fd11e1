/*
 * Changes scenes either at once by enum through ChangeScene, or with a camera fade through
 * SceneChange_fadeout. Each scene starts with a fade in from black.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	public enum enSCENE
	{
		title,
		mainBoardGame,
		lobbyBoardGame,
		main,
		cow_sel,
		stage_sel,
		stage1_1,
		stage1_2,
		stage1_3,
		stage1_4
	}
	
	
	public float fadeoutTime = 2.5f;
	public float fadeinTime = 0.5f;
	// Use this for initialization
	void Start ()
	{
		CameraFade.StartAlphaFade(Color.black, true, fadeinTime, 0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void ChangeScene(enSCENE scene)
	{
		// Only title, main, cow_sel, stage_sel and stage1_1 are mapped; any other value loads
		// nothing.
		switch(scene)
		{
			case enSCENE.title:
				Application.LoadLevel("Title");
			break;
			
			case enSCENE.main:
				Application.LoadLevel("Title");
			break;
			
		case enSCENE.cow_sel:
				Application.LoadLevel("CowSelect");
			break;
			
		case enSCENE.stage_sel:
				Application.LoadLevel("StageSelect");
			break;
			
		case enSCENE.stage1_1:
				Application.LoadLevel("Stage1_1");
			break;			
		}
	}

	public void SceneChange_fadeout(enSCENE scene)
	{
		float fadeTime = fadeoutTime;
		string t = scene.ToString();
		SingletonMonoBehaviour<FadeCamera>.Instance.FadeOut(fadeTime, () => {
			// Loads the scene named exactly as the enum member, for example mainBoardGame, then
			// fades back in over the same fadeoutTime.
			Application.LoadLevel(scene.ToString());
			SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn(fadeTime,() => {
				return;
			});
		});
		
	}
}
