/*
 * Hides its GameObject at start depending on the platform. The Only values keep it only on the
 * Windows web player or the Windows standalone player, while the Enable values hide it on that
 * platform.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ビルド環境で表示の有無を切り替える
/// </summary>
public class BuildEnable : MonoBehaviour {

    public enum enBUILD : int
    {
        none = 0,
        webOnly,
        webEnable,
        standaloneOnly,
        standaloneEnable,
    }
    /// <summary>
    /// With none, or any value not matched below, the object stays active.
    /// </summary>
    public enBUILD buildType;

	// Use this for initialization
	void Start () {
        // Checked once in Start; the platform is not rechecked later.
        switch(buildType)
        {
            case enBUILD.webEnable:
                if(Application.platform == RuntimePlatform.WindowsWebPlayer)
                {
                    gameObject.SetActive(false);
                }
                break;
            case enBUILD.webOnly:
                if(Application.platform != RuntimePlatform.WindowsWebPlayer)
                {
                    gameObject.SetActive(false);
                }
                break;

            case enBUILD.standaloneEnable:
                if(Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    gameObject.SetActive(false);
                }
                break;
            case enBUILD.standaloneOnly:
                if(Application.platform != RuntimePlatform.WindowsPlayer)
                {
                    gameObject.SetActive(false);
                }
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
