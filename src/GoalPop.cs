/*
 * Reveals the goalLogo objects one at a time as a timed effect, then spawns end effects, runs an
 * end animation and removes itself. Start moves the timer back by waitStartTime and can deactivate
 * every logo first. Update advances the timer and activates the next logo whenever the counter
 * falls below the timer divided by timePace. After the last slot, it spawns the endAddPrefab
 * copies, schedules EndAction after endWaitStartTime and, when closeTime is positive, schedules
 * DeletePop.
 */
using UnityEngine;

//===========================
// Goal表示をコントロールする
//===========================
public class GoalPop : MonoBehaviour {

	// 列挙型
	public enum enPOP_TYPE
    {
        add = 0,
        enable
    };
	public enum enENDACTION
    {
        none = 0,
        animeIsUp
    };

	// プロパティ
	public enPOP_TYPE popType;
	
	public GameObject[] goalLogo;
	public float waitStartTime;
	public float waitNoneTime;
	public bool isEnableObjects;	// オブジェクトを無効化するかどうか
	
	// 演出用 経過した場合
	public GameObject[] endAddPrefab;								// 演出用 endになった際の追加エフェクト
	public float endPaceTime;										// 出現速度
	public float endWaitStartTime;									// 終了時の演出が開始するまで
	public enENDACTION endAction;
	
	// メンバ変数
	public float timePace = 0.4f;		// 時間調整
	
	[SerializeField,TooltipAttribute("処理後、消去までの時間。 ※0 未満で未実施")]
	public float closeTime = 1.0f;
	
	private float timePop;
	private int logoPopCounter;
	
	// Use this for initialization
	void Start () {
		
		timePop = 0.0f;
		timePop -= waitStartTime;		// 開始までの待機時間
		logoPopCounter = 0;
		
		if( isEnableObjects )
		{
			enableObjects();	// 各オブジェクトを非表示に変更
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		int size = goalLogo.Length;
		// Example: with waitStartTime 0.5 and timePace 0.4 the timer starts at -0.5, so logo 0
		// appears once the timer passes 0, logo 1 once it passes 0.4 and logo 2 once it passes
		// 0.8; at most one slot is handled per frame.
		if( logoPopCounter < size &&
		   ( logoPopCounter < ( timePop / timePace) ) ) {
			
			// 値のチェック
			if( goalLogo[logoPopCounter] )
			{
				// 種類で処理を分ける
				switch( popType )
				{
				// Both pop types activate the logo in the same way.
				case enPOP_TYPE.add:
					goalLogo[logoPopCounter].SetActive(true);
					break;
				case enPOP_TYPE.enable:
					goalLogo[logoPopCounter].SetActive(true);
					break;
				}
			}else{
				// 何も無い場合は、 次へ移る
				timePop -= waitNoneTime;
			}
			
			// カウントアップ
			logoPopCounter++;
			
			// This runs once, on the frame the last slot is handled, because after that the outer
			// check always fails.
			if( logoPopCounter >= size )
			{
				// 一定時間後に終了処理を開始する
				
				// 生成位置
				Vector3 newPosi = this.transform.position;
				
				// 演出用 終了時に生成するアイコン
				for(int i = 0; i < endAddPrefab.Length; ++i)
				{
					Instantiate(endAddPrefab[i], newPosi, Quaternion.identity);
				}
				
				// Invoke calls by method name, so renaming EndAction or DeletePop breaks these
				// calls without a compile error.
				Invoke("EndAction", endWaitStartTime);
				
				// 自予約オブジェクトの消去
				if( 0 < closeTime ) Invoke("DeletePop", closeTime );
			}
		}
		
		timePop += Time.deltaTime;
	}
	
	/// <summary>
	/// オブジェクトを初見時は無効化する
	/// </summary>
	private void enableObjects()
	{
		for(int i = 0; i < goalLogo.Length; ++i)
		{
			// 値のチェック
			if( goalLogo[i] )
			{
				goalLogo[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 終わった際の演出を実行する
	/// </summary>
	public void EndAction()
    {
        // With endAction none, nothing happens; animeIsUp sets isUp on every logo that has an
        // Animator, including logos still inactive.
        switch (endAction)
        {     
        // アニメ:UPに変更
        case enENDACTION.animeIsUp:
            // 上下
			foreach( GameObject obj in goalLogo )
            {
                if (obj != null)
                {
                    Animator anim = obj.GetComponent<Animator>();
                    if (anim)
                    {
                        anim.SetBool("isUp", true);
                    }
                }
            }
            break;
        }
	}
	
	/// <summary>
	/// 自分を破壊する
	/// </summary>
	private void DeletePop()
	{
		Destroy(this.gameObject);
	}

}
