/*
 * Plays the BGM with a fade-in, sets the SE volume on the AudioSources under SeObjectsParent, and
 * plays queued sound effects. PlayAudio_ready queues clips. Each Update spawns one sePlayerPrefab
 * for the first queued clip and then empties the queue. ChangeBgm picks a clip from AudioBgm by
 * its enBGM position.
 */
using UnityEngine;
using ElsazaUnity.ClassUtil;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// 変数定義
	/// </summary>
	// BGMリソースの配列を設定。
	public AudioClip[] AudioBgm;
	// フェードイン中に変更されるオーディオソース変数
	private AudioSource audioSource;
	// ゲーム開始からのトータル時間
	private float soundPlayTime;
	// フェードイン、フェードアウトの時間設定
	public float fadeinTime = 1;
    /// <summary>
    /// This holds the fade state: the target volume, the current volume and the seconds still left
    /// in the fade.
    /// </summary>
    public stAUDIO_VOLUME fadeinVolume;
	
    public GameObject[]             SeObjectsParent;
    public enum enBGM { none, goal, result, stage1_1 };

    public enBGM                    DefaultBgm = enBGM.none;
    public AudioSource              stackSeSource = null;

    public GameObject               sePlayerPrefab;
    public Transform                sePlayerContents;

    public VolumeBar volumeBar;
    public struct stAUDIO_VOLUME {
       public float startVolume;
       public float nowVolume;
       public float fadeTime;
    }

    /// <summary>
    /// Clips requested since the last Update. The list is cleared every frame once one of them has
    /// played.
    /// </summary>
    private List<AudioClip> v_audio = new List<AudioClip>();

	// Use this for initialization
	void Start () {

		audioSource = this.gameObject.GetComponent<AudioSource> ();
		soundPlayTime = 0.0f;

        // SE volume is applied once at start, from GameManagers.Value.VolumeSe.
        ChangeSeVolume();

        if (volumeBar)
        {
            volumeBar.InitVolume();
        }
        else
        {
            Debug.LogWarning("VolumeBarが未登録です。SaveLodeを用いた音量調整は行いません。");
        }


        PlayBgmFadein_init();

    }

    private void PlayBgmFadein_init() 
    {
        fadeinVolume.fadeTime = fadeinTime;
        // The starting volume becomes the fade target, and playback begins at zero.
        fadeinVolume.startVolume = audio.volume;
        audio.volume = 0;
        audio.Play();
    }

    private void PlayBgmFadein_run() 
    {
        if (fadeinVolume.fadeTime > 0)
        {
            fadeinVolume.fadeTime-=Time.deltaTime;

            // With fadeinTime 1, after 0.25 s fadeTime is 0.75, so hokan is 0.25 and the volume is
            // a quarter of the target. The clamp covers the frame on which fadeTime goes below
            // zero.
            var hokan = 1f - (fadeinVolume.fadeTime / fadeinTime);
            if (hokan > 1f) hokan = 1f;     // 最後のフレームで目標を超えない
            fadeinVolume.nowVolume = fadeinVolume.startVolume * hokan;

            audio.volume = fadeinVolume.nowVolume;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        // Queued sound effects are handled before the fade step on each frame.
        PlayAudio_Play();
        PlayBgmFadein_run();
    }

    /// <summary>
    /// BGM再生
    /// </summary>
    public void PlayBgm()
	{
		audioSource.Play ();
	}

	/// <summary>
	/// BGM停止
	/// </summary>
	public void StopBgm()
	{
		audioSource.Stop ();
	}

	/// <summary>
	/// BGM変更
	/// </summary>
	/// <param name="BgmType">Type.</param>
	public void ChangeBgm(enBGM type)
	{
		// The enum value is used as the array index: none is 0, goal 1, result 2 and stage1_1 3.
		// So AudioBgm needs that order and at least as many entries as the chosen value.
		audioSource.clip = AudioBgm[(int)type];
	}

	/// <summary>
	/// オーディオの音量を変更
	/// </summary>
	/// <value>The change bgm volume.</value>
	public float ChangeBgmVolume {
		get {
			return audioSource.volume;
		}
		set {
			// The setter does nothing while audioSource is unset, for example before Start has
			// run.
			if (audioSource)
            {
				audioSource.volume = value;
			}
		}
	}

    public void ChangeSeVolume()
    {
        foreach (GameObject obj in SeObjectsParent)
        {
            if (obj)
                ChangeSeVolume_reflexive(obj.transform);
        }
   
    }

    /// <summary>
    /// Walks depth-first and sets every descendant's AudioSource to the SE volume. The root
    /// transform passed in is left unchanged, and the return value is always 0.
    /// </summary>
    private float ChangeSeVolume_reflexive(Transform ts_obj)
    {
        for (int i = 0; i < ts_obj.childCount; i++)
        {
            Transform ts = ts_obj.GetChild(i);
            if (ts_obj.childCount > 0)
            {
                ChangeSeVolume_reflexive(ts);
            }
            AudioSource audio = ts.audio;
            if (audio)
            {
                audio.volume = GameManagers.Value.VolumeSe;
            }
        }
    
        return 0;
    }

	/// <summary>
    /// 音量変更の確認
	/// </summary>
	/// <param name="ts">Ts.</param>
    public void SoundUpdate(Transform ts = null)
    {
        //seマネージャー取得
        Transform sm = this.gameObject.transform.Find("/GameAdmin");

        if (ts)
        {
        }
        else
        { 

            //音量変更
            Transform meni = this.gameObject.transform.Find("/BOX_CONTROL/Menu_Sound");
            if (meni && sm) //それなら
            {
                Debug.Log("音量変更");
            }
            else
            { //だめなら
                Debug.Log("Sound無いよ");
            }
        }
    }


    private void BaseChildlen(Transform ts)
    {

        for (int i = 0; i < ts.childCount; i++)
        {
            Transform cgo = ts.GetChild(i);

            if (ts.childCount > 0)
            {
                BaseChildlen(cgo);
            }


            AudioSource aSource = cgo.GetComponent<AudioSource>();
            if (aSource)
            {
                Debug.Log("■ Audio:" + cgo.name);
                aSource.volume = 0.1f;
            }
            else
            {
                Debug.Log("×Not Audio:" + cgo.name);
            }
        }
    }



    /// <summary>
    /// Returns true only for a non-null clip that is not already queued this frame.
    /// </summary>
    public bool PlayAudio_ready(AudioClip clip)
    {
        if(clip)
            Debug.Log("clip が存在します。 name => " + clip.name);
        else
        {
            Debug.LogWarning("clip が存在しません。");
            return false;
        }

        //参照は出来ませんので…リストに抜き出して被りチェック
        foreach (AudioClip aClip in v_audio)
            if (aClip == clip)
                return false;

        //リストに登録
        v_audio.Add(clip);
        return true;
    }

    private bool PlayAudio_Play()
    {
        // With an empty queue, no player object is spawned.
        if (v_audio.Count <= 0)
            return false;

        GameObject obj = Instantiate(sePlayerPrefab) as GameObject;
        obj.transform.SetParent(sePlayerContents);

        // Only the first queued clip plays; the rest are dropped when the list is cleared.
        obj.audio.clip = v_audio[0];

        // When several clips were queued, the prefab volume is divided by count times 60: a prefab
        // volume of 1 with 3 queued gives 1/180. A single clip keeps the prefab volume.
        if (v_audio.Count > 1)
        {
            obj.audio.volume = obj.audio.volume / (v_audio.Count * 60);
        }
        obj.audio.Play();

        v_audio.Clear();
        return true;
    }

}
