/*
 * Sets which mode follows the current GameManagers.Mode.GameMode, together with a delay before the
 * change. The modes step through none, readyStay, gameStart, roundStart, selectCard, movePopup,
 * moveAction, roundResult, gameResult and pause, then back to none. Only nextMode and timeNext are
 * written; the current mode is not changed here.
 */
using UnityEngine;

public class nextMode : MonoBehaviour
{
	public nextMode ()
	{

	}

	/// <summary>
	/// モード設定を行う
	///				次に実行するモード
	///				次のモードへ移行するまでの時間
	/// </summary>
	public void NextMode ()
	{
		switch ( GameManagers.Mode.GameMode )
		{
		case ModeManager.enGAME_MODE.none:
	
			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.readyStay ;

			// Every branch sets timeNext to the same 1.0, so each step waits equally long.
			GameManagers.Mode.timeNext = 1.0F ;


			break ;
			
		case ModeManager.enGAME_MODE.readyStay:


			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.gameStart ;

			GameManagers.Mode.timeNext = 1.0F ;


			break ;
			
		case ModeManager.enGAME_MODE.gameStart:

			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.roundStart ;

			GameManagers.Mode.timeNext = 1.0F ;


			break ;
			
		case ModeManager.enGAME_MODE.roundStart:

			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.selectCard ;

			GameManagers.Mode.timeNext = 1.0F ;
			break ;
			
		case ModeManager.enGAME_MODE.selectCard:
			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.movePopup ;

			GameManagers.Mode.timeNext = 1.0F ;

			break ;
			
		case ModeManager.enGAME_MODE.movePopup:
			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.moveAction ;

			GameManagers.Mode.timeNext = 1.0F ;

			break ;
			
		case ModeManager.enGAME_MODE.moveAction:
			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.roundResult ;

			GameManagers.Mode.timeNext = 1.0F ;

			break ;
			
		case ModeManager.enGAME_MODE.roundResult:
			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.gameResult ;

			GameManagers.Mode.timeNext = 1.0F ;

			break ;
			
		case ModeManager.enGAME_MODE.gameResult:
			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.pause ;

			GameManagers.Mode.timeNext = 1.0F ;

			break ;
			
		// pause wraps back to none, which closes the cycle.
		case ModeManager.enGAME_MODE.pause:
			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.none ;

			GameManagers.Mode.timeNext = 1.0F ;

			break ;

		// Any mode not listed above falls back to none, so the cycle restarts from its first step.
		default:
			
			
			GameManagers.Mode.nextMode = ModeManager.enGAME_MODE.none ;

			GameManagers.Mode.timeNext = 1.0F ;
			break ;
		}
	}
}
