/*
 * Runs a three-light start signal. After a two-second delay, each signalKankaku interval Update
 * activates the next of the first three signalObjects and plays the countdown sound, plays the
 * start sound together with the third light, and on the fourth step asks the BoxAdmin on this
 * object to fade out.
 */
using UnityEngine;

//===========================
// シグナルが変化するスクリプト
//===========================
public class SignalChange : MonoBehaviour {

    public GameObject[] signalObjects;
    public Sprite redSignal;
    public Sprite blueSignal;

    // カウントダウンの音
    public AudioClip seCountDown;
    public AudioClip seStart;

    // 現在進行しているカウント
    private int signalCount;

    // 時間
    private float signalTime;

    // 間隔
    private float signalKankaku;

    // Audio
    private AudioSource audioSource;
    


	// Use this for initialization
	void Start () {
        signalCount = 0;
        // Starting at -2 delays the first step: with a one-second interval, steps fire as the
        // timer passes 0, 1, 2 and 3, that is 2, 3, 4 and 5 seconds after Start.
        signalTime = -2.0f;
        signalKankaku = 1.0f;   // 秒間隔

        audioSource = gameObject.transform.audio;
	}
	
	// Update is called once per frame
	void Update () {
        signalTime += Time.deltaTime;

        // 間隔ごとにカウントを進める
	    if( signalCount < (signalTime / signalKankaku) )
        {
            if (signalCount < 3)
            {
                signalObjects[signalCount].SetActive(true);
                sePlayCountDown();
            }

            // On the third light, sePlayStart replaces the countdown clip that was just set,
            // because both sounds share one AudioSource.
            if( signalCount == 2)
            {
                sePlayStart();
            }

            // Every step after the third light requests the fade-out.
            if (signalCount > 2)
            {
                // 終わるだけ
                gameObject.GetComponent<BoxAdmin>().AnimeChange_fadeout();
            }
            signalCount++;
        }
	}

    private void sePlayCountDown()
    {
        audioSource.clip = seCountDown;
        audioSource.Play();
    }

    private void sePlayStart()
    {
        audioSource.clip = seStart;
        audioSource.Play();
    }
}
