/*
 * Each frame copies game state from GameManagers into UI Text labels: total and best time, game
 * mode, SE volume to two decimals, max lap count and per-lap times. It also fills a Slider and a
 * label with the player's grass gauge. Each target is an optional reference, and an unassigned one
 * is skipped.
 */
using UnityEngine;
using UnityEngineInternal;
using UnityEngine.UI;

public class DrawManager : MonoBehaviour {
	public GameObject	TimeObject;
	public GameObject	GameModeObject;
	public GameObject	SoundObject;
	public GameObject	LapCountObject;
	public GameObject[] LapObject = new GameObject[3];
	public GameObject	GrassSliderObject;
	public GameObject	GrassSliderValueObject;
    public GameObject BestTimeObject;

    void Start () {
		GrassGaugeInit ();
	}

	void Update () {
		string text;
		if (TimeObject) {
            text = GameManagers.Value.elapsedTime.totalString();
			TimeObject.GetComponent<Text> ().text = text;
		}
		if (BestTimeObject)
		{
			text = GameManagers.Value.elapsedTime.bestString();
			BestTimeObject.GetComponent<Text>().text = text;
		}
		if(GameModeObject){
			text = GameManagers.Mode.GameMode.ToString();
			GameModeObject.GetComponent<Text> ().text = text;
		}
		if(SoundObject){
			text = GameManagers.Value.VolumeSe.ToString("f2");
			SoundObject.GetComponent<Text> ().text = text;
		}
		if(LapCountObject){
			text = GameManagers.Value.lap.max.ToString("f0");
			LapCountObject.GetComponent<Text> ().text = text;
		}
		// Slot i of LapObject shows lapString(i), so labels match laps by array position.
		for (int i = 0; i < LapObject.Length; i++) {
			if(LapObject[i]){
				text = GameManagers.Value.elapsedTime.lapString(i);
				LapObject[i].GetComponent<Text>().text = text;
			}
		}
		GrassGaugeUpdate ();
	}

	void GrassGaugeUpdate(){
		if (GrassSliderObject) {
			// The range is set again before the value so that a changed GrassMinGauge or
			// GrassMaxGauge is in place before the Slider clamps the new value.
			GrassGaugeInit();
			GrassSliderObject.GetComponent<Slider>().value = GameManagers.Value.Player.GrassGauge;
		}
		else{
		}
		if (GrassSliderValueObject) {
			string text;
			// A gauge of 100 or more shows "SPACE" in place of the number; 99 shows "99".
			if (GameManagers.Value.Player.GrassGauge >= 100)
			{
				text = "SPACE";
			}else{
				text = GameManagers.Value.Player.GrassGauge.ToString();
			}
			GrassSliderValueObject.GetComponent<Text>().text = text;
		}
		else{
		}
	}
	void GrassGaugeInit(){
		if (GrassSliderObject) {
			GrassSliderObject.GetComponent<Slider>().minValue = GameManagers.Value.Player.GrassMinGauge;
            GrassSliderObject.GetComponent<Slider>().maxValue= GameManagers.Value.Player.GrassMaxGauge;
		}
		else{
		}
	}
}
