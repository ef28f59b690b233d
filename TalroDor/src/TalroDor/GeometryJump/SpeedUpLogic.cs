/*
 * A boost platform. Landing shows a one-time guide, plays a squash-and-vanish animation and counts
 * speed-up daily targets. It also launches the player on a long jump across several small spaces.
 */
using UnityEngine;
using DG.Tweening;

namespace TalroDor.GeometryJump
{
	public class SpeedUpLogic: BasePlantform {
		public float timeSpeedUp = 1.2f;
		public int steps = 4;


		public override void DoMove()
		{
			// isMoving blocks a second animation while one runs. It is cleared only when the final
			// tween completes.
			if (isMoving)
			{
				return;
			}
			isMoving = true;
			// The platform starts at 0.4 width and springs to full width while the sprite
			// stretches to 1.1 height. It then shrinks to zero width and is disabled, with both
			// scales reset to one.
			transform.localScale = new Vector3(0.4f,1,1);
			transform.DOScaleX(1,0.2f).SetEase(Ease.OutElastic);
			transform.Find("PlantSprite").DOScaleY(1.1f,0.2f).SetEase(Ease.OutElastic,2).OnComplete(()=>{
				transform.DOScaleX(0,0.15f).SetEase(Ease.InOutElastic).OnComplete(()=>{
					this.gameObject.SetActive(false);
					transform.localScale = Vector3.one;
					transform.Find("PlantSprite").localScale = new Vector3(1,1,1);
					isMoving = false;
				});
			});
		}

		public override void DoSpecialEFF(callback _callback)
		{
			int _state = PlayerPrefs.GetInt("SpeedUpGuide",0);
			if (_state == 0)
			{
				PlayerPrefs.SetInt("SpeedUpGuide",1);
				playerManager.GamePause();
				canvasManager.ShowGuide("SpeedUp");
			}
			DoMove();
			// With the default steps of 4, the jump covers four times gameManager.smallSpace over
			// timeSpeedUp seconds.
			playerManager.DoBigJump (steps * gameManager.smallSpace,0,timeSpeedUp);
			dataManager.AddDailyTargetProcessByType (RJ_DailyTarget.dtJumpSpeedUpDay);
			dataManager.AddDailyTargetProcessByType (RJ_DailyTarget.dtJumpSpeedUpOnce);
		}
	}
}
