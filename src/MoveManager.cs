/*
 * Turns and moves the player's box object from steering, speed and grass-gauge values kept on
 * GameManagers.Value.Player. Turning and speed decay are requested through AddGrip and AddSpeed. A
 * move particle effect runs while the box is moving, and a grass dash with its own particles and
 * sound drains the gauge while it adds speed.
 */
using UnityEngine;

public class MoveManager : MonoBehaviour {


	public GameObject PlayerBoxObject;
	public GameObject PlayerMainObject;
	public GameObject moveParticle;
	public GameObject dashParticle;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		ModeManager.enGAME_MODE mode;//シーンマネージャのゲームモードを格納する
		mode = GameManagers.Mode.GameMode;//ゲームモード格納

	}






	
	/* PlayerGripModefy */
	/*左方向に旋回*/
	public int LeftGripPlayer(){
		int i=0;

		// Requests a leftward turn of the player's grip power; RightGripPlayer requests the same
		// amount to the right.
		GameManagers.Value.Player.AddGrip = -GameManagers.Value.Player.PowerGrip;

		return i;
	}

	/*右方向に旋回*/
	public int RightGripPlayer(){
		int i=0;

		GameManagers.Value.Player.AddGrip = +GameManagers.Value.Player.PowerGrip;

		return i;
	}

	//回転処理
	public int GripPlayer(){
		int i=0;

		/*回転動作実行*/
		PlayerBoxObject.transform.Rotate(Vector3.up, GameManagers.Value.Player.Grip);
		
		/*旋回ベクトルを打ち消し*/
		if(GameManagers.Value.Player.Grip > 0.01f || GameManagers.Value.Player.Grip < -0.01f){
			// Example: Grip 10 gives AddGrip -0.5. Once Grip is within ±0.01 it is snapped to 0.
			GameManagers.Value.Player.AddGrip = -(GameManagers.Value.Player.Grip / 20);
		}else{
			GameManagers.Value.Player.Grip = 0;
		}

		return i;
	}
	
	
	/* PlayerGripModefy */
	public int MovePlayer(){
		int i=0;

		// Moves the box by Speed along its facing direction, then requests a 1% opposing change:
		// Speed 5 gives AddSpeed -0.05.
		PlayerBoxObject.rigidbody.position += PlayerBoxObject.transform.forward * GameManagers.Value.Player.Speed;

		GameManagers.Value.Player.AddSpeed = -(GameManagers.Value.Player.Speed / 100 );

		// The move particles run while the absolute speed is above 0.1.
		if(GameManagers.Value.Player.Speed > 0.1f || GameManagers.Value.Player.Speed < -0.1f){
			this.moveChange( true );
		}else{
			this.moveChange( false );
		}

		return i;
	}

	//移動パーティクルの処理
	private void moveChange( bool isMove ){

		if( isMove ){
			// Play is called only when the system is not alive, so it is not restarted on every
			// call while moving.
			if( !this.moveParticle.particleSystem.IsAlive() ){
				this.moveParticle.particleSystem.Play();
			}
		}else{
			this.moveParticle.particleSystem.Stop();
		}

		return;
	}


	/*
	 * GrassDash 草ダッシュ系
	 */
	//GrassDash始動(カードから
	public bool GrassDash_Start(){
		bool result=false;
		
		// A dash starts only with a gauge of at least 100; otherwise nothing changes and false is
		// returned.
		if(GameManagers.Value.Player.GrassGauge >= 100){
			GameManagers.Value.Player.isGrassDash = true;

			this.dashParticle.particleSystem.Play();
			this.dashParticle.audio.Play();
			
			result=true;
		}

		return result;
	}
	
	//GrassDash更新
	private bool GrassDash_Update(){
		bool result=false;
		
		if(GameManagers.Value.Player.isGrassDash){
			GameManagers.Value.Player.AddSpeed = GameManagers.Value.Player.GrassDashSpeed;

			// Each call drains GrassGaugeColldown. With a gauge of 100 and a drain of 5, the dash
			// lasts 20 calls and ends when the gauge reaches 0 or below.
			GameManagers.Value.Player.GrassGauge -= GameManagers.Value.Player.GrassGaugeColldown;
			if(GameManagers.Value.Player.GrassGauge <= 0){
				GameManagers.Value.Player.isGrassDash = false;
				this.dashParticle.particleSystem.Stop();
			}

			result=true;
		}

		return result;
	}
	
}
