using UnityEngine;
using System.Collections.Generic;
 
public class EnemyManager : MonoBehaviour
{
	public enum enENEMY
	{
		momiji,
		igaguri,
		golden,
	}

	/// <summary>
	/// 敵情報
	/// </summary> 
	public struct stENEMY
	{
		
		/// <summary>
		/// Countdown in seconds to the next spawn of this type.
		/// </summary>
		public float		addtimar;
		public float		interval;
		public enENEMY		type;
		public GameObject	prefab;
		public GameObject	parent;
	};
	
	//敵
	public GameObject[] setPrefabs;
	public GameObject dummyObject;
	public float intervalDefault = 4.0f;
	public List<stENEMY> stEnemys = new List<stENEMY>();
	private stENEMY moreFall = new stENEMY { addtimar = -0.1f };	// MoreFallまで停止
	
	void Update()
	{
		if(CheckObject()){
			Debug.Log("オブジェクト追加！！");
		}
		RunMoreFall();
		
	}//void Update()




	//------------------------------------------------------------------
	//　パラメータ初期値登録
	//------------------------------------------------------------------
	private bool InitParameter()
	{
		stENEMY parameter;
		int num = 0;
		foreach(GameObject go in setPrefabs)
		{
			if(!go)
			{
				continue;
			}
			
			
			
			// 継承元
			GameObject prefabParent = Instantiate(dummyObject, gameObject.transform.position, Quaternion.identity) as GameObject;
			prefabParent.transform.parent=gameObject.transform;
			prefabParent.name = "clone_"+go.name;
			
			parameter.interval	= intervalDefault;
			parameter.addtimar	= intervalDefault;
			moreFall.addtimar = -0.1f;	// MoreFallまで停止
			parameter.prefab	= go;
			parameter.parent	= dummyObject;
			// The type comes from the position among non-null prefabs, so a null slot shifts every
			// later type down by one.
			parameter.type		= (enENEMY)(num++);
			
			parameter.parent	= prefabParent;
			
			//リストに追加
			stEnemys.Add(parameter);
		}
		
		return true;
		
	}//bool InitParameter()





	//------------------------------------------------------------------
	//　落下間隔変更
	//------------------------------------------------------------------
	public bool ChangeFallWait(enENEMY type,float time)
	{
		// type must be below stEnemys.Count or the indexer throws. Setting addtimar to 0 makes
		// CheckObject spawn this type on the next frame.
		stENEMY parameter = stEnemys[(int)type];
		parameter.interval = time;
		parameter.addtimar = 0;
		stEnemys[(int)type] = parameter;
		
		Debug.Log("落下変更"+(int)type+":"+stEnemys[(int)type].addtimar);
		
		return true;
		
	}//public bool ChangeFallWait(enENEMY type,float time)
	



	//------------------------------------------------------------------
	//　スタート関数
	//------------------------------------------------------------------
	void Start ()
	{
		//各種パラメータを設定
		InitParameter();
		
	}//void Start ()




	//------------------------------------------------------------------
	//　オブジェクトチェック
	//------------------------------------------------------------------
	private bool CheckObject()
	{
		bool isReq = false;
		
		for(int idx = 0;idx<stEnemys.Count;idx++)
		{
			isReq = false;
			
			// stENEMY is a struct, so this copy is changed and written back at the end of the
			// loop.
			stENEMY parameter = stEnemys[idx];//alueだから中身いじれない
			
			//プレハブがない場合は次へ
			if(!parameter.prefab)
			{
				continue;
			}
			
			if(parameter.addtimar >= 0f)
			{
				parameter.addtimar -= Time.deltaTime;
			}
			if(parameter.addtimar <= 0f)
			{
				// The countdown resets to the entry's interval (intervalDefault until ChangeFallWait).
				// With the default of 4, each type spawns about every 4 seconds, the first about 4
				// seconds after Start.
				parameter.addtimar = parameter.interval;
				isReq = true;
			}
			stEnemys[idx] = parameter;
			
			if(isReq)
			{
				//飛んでくれ
				AddObject((int)parameter.type);
			}
		}
		
		// Reflects only the last entry, because isReq is cleared at the start of each pass.
		return isReq;
		
	}//private bool CheckObject()

	
	
	
	//------------------------------------------------------------------
	//　全動作
	//------------------------------------------------------------------
	public bool MoreFall(enENEMY type,float time)
	{
		Debug.Log("Call:MoreFall");
		moreFall.type = type;
		moreFall.interval = time;
		moreFall.addtimar = 0;
		return true;
		
	}//bool MoreFall()
	
	
	
	
	//------------------------------------------------------------------
	//　全動作
	//------------------------------------------------------------------
	private bool RunMoreFall()
	{
		if(moreFall.addtimar >= 0f)
		{
			// While addtimar is non-negative, it counts up and one object spawns every frame. Once
			// it passes interval it becomes -0.1, and spawning stops until MoreFall sets it back
			// to 0.
			moreFall.addtimar += Time.deltaTime;
			if (moreFall.addtimar > moreFall.interval)
			{
				moreFall.addtimar = -0.1f;
			}
			
			AddObject((int)moreFall.type);
		}
		return true;
		
	}//private bool RunMoreFall()




	//------------------------------------------------------------------
	//　オブジェクト追加
	//------------------------------------------------------------------
	public bool AddObject(int type)
	{
		// Adjust size values in half
		float	size_x = transform.localScale.x / 2;
		// The spawn box is this object's localScale centred on its position. Scale (10,0,4) at the
		// origin gives x in -5..5, y = 0 and z in -2..2. Rotation is not applied.
		float	size_y = transform.localScale.y / 2;
		float	size_z = transform.localScale.z / 2;
		
		// The minimum value of the outer edge of the spawn range
		float	min_x = transform.position.x - size_x;
		float	max_x = transform.position.x + size_x;
		float	min_y = transform.position.y - size_y;
		float	max_y = transform.position.y + size_y;
		float	min_z = transform.position.z - size_z;
		float	max_z = transform.position.z + size_z;
		
		// Randomly generates spawn position
		float x = Random.Range(min_x, max_x);
		float y = Random.Range(min_y, max_y);
		float z = Random.Range(min_z, max_z);
		
		// Defined coordinates generated spawn
		Vector3	prefab_pos = new Vector3(x, y ,z);
		
		// Prefabs to produce (exclude this object, but the Prefab is Instantiated (obj))
		//親プレハブ
		GameObject add_object = Instantiate (stEnemys[type].prefab, prefab_pos, Quaternion.identity) as GameObject;
		// type indexes stEnemys, not setPrefabs, so it must be below stEnemys.Count.
		add_object.transform.parent=stEnemys[type].parent.transform;
		
		return true;
		
	}//public bool AddObject(int type)
	
}//public class EnemyManager : MonoBehaviour
