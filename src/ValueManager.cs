/*
 * Holds volumes, a version number, race timing, lap limits and player speed, grip and grass-gauge
 * values, plus a reader for CSV files under Resources/CSV. Only the elapsed-time class has logic:
 * it formats times and keeps the best total.
 */
using UnityEngine;
using System; // Serializable用
using System.Collections.Generic; // Listを扱う場合
using System.IO;

//===========================
// 値の管理クラス
//
// 音量・バージョン・CSV読込と、レース用の値を持つ。
//===========================
public class ValueManager : MonoBehaviour
{
	public float VolumeSe = 0.5f;
	public float VolumeBgm = 0.5f;
	public float VolumeMaster = 1f;

	// サーバのバージョンと比べる現在のバージョン
	public float versionNow = 1.0f;

	[Serializable]
	public class stELAPSED_TIME
	{
		public float total;
		public float best;
		public List<float> laps = new List<float>();

		public string totalString() { return total.ToString("f2"); }
		/// <summary>
		/// A best of 0 or less means no best time is recorded, so it shows "--.--".
		/// </summary>
		public string bestString() { return best > 0 ? best.ToString("f2") : "--.--"; }
		public string lapString(int lap_no) { return lap_no < laps.Count ? laps[lap_no].ToString("f2") : "--.--"; }
		// 最速なら更新してtrue
		public bool checkBest()
		{
			// With no best yet, any total becomes the best. Otherwise only a strictly lower total
			// counts: with best 12.5, a total of 12.5 returns false and leaves best unchanged.
			if (best > 0 && total >= best) return false;
			best = total;
			return true;
		}
	}
	public stELAPSED_TIME elapsedTime = new stELAPSED_TIME();

	[Serializable]
	public class stLAP
	{
		public float max = 3;
		public int count;
	}
	public stLAP lap = new stLAP();

	[Serializable]
	public class stPLAYER
	{
		public float GrassGauge;
		public float GrassMinGauge;
		public float GrassMaxGauge = 100;
		public float GrassDashSpeed;
		public float GrassGaugeColldown;
		public bool isGrassDash;
		public float PowerSpeed = 16f;
		public float Speed;
		public float AddSpeed;
		public float PowerGrip;
		public float Grip;
		public float AddGrip;
	}
	public stPLAYER Player = new stPLAYER();

	/// <summary>
	/// Resources/CSV/ のCSVを読み、行ごとのセルのリストを返す。is_skip_header で見出し行を除く。
	/// </summary>
	public List<List<string>> ReadCSV(string file_name, bool is_skip_header)
	{
		var rows = new List<List<string>>();
		// Reads from disk under Application.dataPath, not through Resources.Load, and
		// File.ReadAllLines throws if the file is missing.
		string path = Application.dataPath + "/Resources/CSV/" + file_name + ".csv";
		foreach (string line in File.ReadAllLines(path))
		{
			if (line.Trim() == string.Empty) continue;
			// Cells are split on every comma, with no handling of quotes and no trimming; blank or
			// whitespace-only lines were skipped above.
			rows.Add(new List<string>(line.Split(',')));
		}
		if (is_skip_header && rows.Count > 0) rows.RemoveAt(0);
		return rows;
	}
}
