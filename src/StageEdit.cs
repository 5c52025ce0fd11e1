/*
 * Records key presses into a CSV file under the project's Resources/CSV folder. switchRecord
 * toggles recording and the button sprite. Starting deletes any existing file with the name typed
 * in recordFileObject, opens a writer and writes a header row. While recording, Q, W and E each
 * append a row with positions 0, 1 and 2, a running number and the game's elapsed time. Stopping,
 * or destroying the object while recording, closes the file.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class StageEdit : MonoBehaviour {

	public stRECORD recordPar = new stRECORD();
	public Sprite[] images;
	string outputFileName;
	public GameObject recordFileObject;

	StreamWriter outputWriter;

	bool isRecord;


	public struct stRECORD{
		public int no;
		public float time;
		public int pos;
		public int type;
		public float score;
		public float speed;
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isRecord){
			if (Input.GetKeyDown(KeyCode.Q)){
				writeRecord(0);
			}
			if (Input.GetKeyDown(KeyCode.W)){
				writeRecord(1);
			}
			if (Input.GetKeyDown(KeyCode.E)){
				writeRecord(2);
			}
		}

	}
	/**
	 * スイッチ起動
	 */ 
	public void switchRecord(){
		Debug.Log("oshitayo");
		isRecord = !isRecord;
		if(isRecord == true){
            // images[1] marks recording and images[0] marks idle, so the array needs at least two
            // sprites.
            transform.GetComponent<Image>().sprite = images[1];
			startRecord();
        }else{
            transform.GetComponent<Image>().sprite = images[0];
			endRecord();
        }

	}
	/**
	 * Record記録開始
	 */
	private void startRecord(){
		Debug.Log("● RecordEditを開始しました。");
		string outputPath = Application.dataPath + "/Resources/CSV/" + recordFileObject.GetComponent<InputField>().text;
		
		if(File.Exists(outputPath)==true){
			File.Delete(outputPath);
		}
		//ファイル作成
		try {
			// The file is opened in append mode, but it was just deleted, so each session starts
			// with an empty file.
			outputWriter = new StreamWriter(outputPath, true);
		} catch(Exception e) {
			// No file, no recording: the switch goes back to idle.
			Debug.LogWarning("● RecordEditを開始できません：" + e.Message);
			isRecord = false;
			transform.GetComponent<Image>().sprite = images[0];
			return;
		}
		//レコードパラ初期化
		recordPar.no = 1;
		recordPar.type = 1;
		recordPar.score = 10.0f;
		recordPar.speed = 4.0f;
		//CSV見出し行
		string ret = "No,Time,Pos,Type,Score,Speed";
		outputWriter.WriteLine(ret);
	}

	/**
	 * Record記録終了
	 */
	private void endRecord(){
		Debug.Log("● RecordEditを終了しました。");
		
		//ファイルクローズ
		outputWriter.Close();
	}

	// 記録中にシーンが変わる・終了する場合も閉じる
	void OnDestroy(){
		// The writer is closed only while recording, because outside a recording session it may
		// never have been opened.
		if(isRecord){
			endRecord();
		}
	}

	/**
	 * Record書き込み
	 */
	private void writeRecord(int pos){
		Debug.Log("● Recordを追加しました。：" + pos);

		recordPar.time = GameManagers.Value.elapsedTime.total;
		recordPar.pos = pos;
		//CSVに変換
		string str = recordPar.no + "," + recordPar.time + "," + recordPar.pos + 
			"," + recordPar.type + "," + recordPar.score + "," + recordPar.speed;
		// Row numbers start at 1 and rise by one per row, so the third key press writes No 3.
		recordPar.no++;

		//テキストを書き込む
		outputWriter.WriteLine(str);
	}
	
}
