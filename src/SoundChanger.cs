/*
 * At Start, sets the volume of the AudioSource on the same object from the shared SE or BGM
 * volume, depending on audioType. It also looks up the root GameAdmin and stores its component.
 */
using UnityEngine;

public class SoundChanger : MonoBehaviour
{
    void GetObjects()
    {

        //シーンに存在する
        Transform objAdmin = this.transform.Find("/GameAdmin");
        if (objAdmin)
        {
            mngAdmin = objAdmin.GetComponent<GameAdmin>();
        }

    }

    public enum enAUDIO
    {
        SE,
        BGM
    }

    // Use this for initialization
    void Start()
    {
        GetObjects();

        audiosource = transform.GetComponent<AudioSource>();
        // Without an AudioSource nothing is changed.
        if (audiosource)
        {
            // SE uses GameManagers.Value.VolumeSe and BGM uses VolumeBgm.
            switch(audioType)
            {
                case enAUDIO.SE:
                    audiosource.volume = GameManagers.Value.VolumeSe;
                    break;

                case enAUDIO.BGM:
                    audiosource.volume = GameManagers.Value.VolumeBgm;
                    break;

                default:
                    Debug.Log("★AudioSourceが存在しません。" + name);
                    break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //値：AudioSource
    public enAUDIO audioType = enAUDIO.SE;

    /// <summary>
    /// GameAdmin
    /// </summary>
    private GameAdmin mngAdmin;

    /// <summary>
    /// compoenet取得用
    /// </summary>
    private AudioSource audiosource;
}
