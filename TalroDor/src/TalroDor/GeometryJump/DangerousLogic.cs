/*
 * A hazardous platform. On landing it shows a one-time guide, runs the callback and counts
 * destroy-type daily targets. Half a second later it moves through the base class and ends the
 * game if the player is still above it.
 */
using UnityEngine;

namespace TalroDor.GeometryJump
{
	public class DangerousLogic : BasePlantform {
		public override void DoMove()
		{
			base.DoMove();
		}
		
		public override void DoSpecialEFF(callback _callback)
		{
			int _state = PlayerPrefs.GetInt("DangerousGuide",0);
			if (_state == 0)
			{
				PlayerPrefs.SetInt("DangerousGuide",1);
				playerManager.GamePause();
				canvasManager.ShowGuide("Dangerous");
			}
			_callback ();
			// Invoke finds methods by their string name, so renaming DoMove or KillOverhead would
			// silently stop these delayed calls.
			Invoke ("DoMove", 0.5f);
			Invoke ("KillOverhead", 0.5f);
			dataManager.AddDailyTargetProcessByType (RJ_DailyTarget.dtJumpDestroyDay);
			dataManager.AddDailyTargetProcessByType (RJ_DailyTarget.dtJumpDestroyOnce);
		}
		
		void KillOverhead(){
			// Only the horizontal gap is checked; a player 0.4 units away in x dies whatever the
			// height.
			if (Mathf.Abs (transform.position.x - playerManager.transform.position.x) < 0.5f) {
				playerManager.LaunchGameOver ();
			} 
		}
	}
}
