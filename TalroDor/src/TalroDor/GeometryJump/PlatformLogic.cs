/*
 * A normal platform that counts normal-jump daily targets on landing and can blink away. FadeOut
 * runs a tween chain on the PlantSprite child. When the chain ends, the platform is disabled and
 * the player is killed if standing close. A spawn is then requested, and the sprite colour is
 * restored.
 */
using UnityEngine;
using DG.Tweening;

namespace TalroDor.GeometryJump
{
	public class PlatformLogic: BasePlantform {
		public Color shadowColor;

		public override void DoMove()
		{
			if(isNoGap)
			{
				return ;
			}
		}
		
		public override void DoSpecialEFF(callback _callback)
		{
			base.DoSpecialEFF (_callback);
			dataManager.AddDailyTargetProcessByType (RJ_DailyTarget.dtJumpNormalDay);
			dataManager.AddDailyTargetProcessByType (RJ_DailyTarget.dtJumpNormalOnce);
		}

		public void FadeOut()
		{
			Transform _tf = transform.Find("PlantSprite");
			Out (_tf,0.35f);
		}

		/// <summary>
		/// The alpha alternates between _midA and full three times at 0.2 s per step, then fades to
		/// zero over 0.3 s, 1.5 s in all. Each step starts in the previous tween's OnComplete.
		/// </summary>
		void Out(Transform _tf,float _midA)
		{
			_tf.GetComponent<SpriteRenderer> ().DOFade (_midA, 0.2f).OnComplete (() => {
				_tf.GetComponent<SpriteRenderer> ().DOFade (1, 0.2f).OnComplete (() => {
					_tf.GetComponent<SpriteRenderer> ().DOFade (_midA, 0.2f).OnComplete (() => {
						_tf.GetComponent<SpriteRenderer> ().DOFade (1, 0.2f).OnComplete (() => {
							_tf.GetComponent<SpriteRenderer> ().DOFade (_midA, 0.2f).OnComplete (() => {
								_tf.GetComponent<SpriteRenderer> ().DOFade (1, 0.2f).OnComplete (() => {
									_tf.GetComponent<SpriteRenderer> ().DOFade (0, 0.3f).OnComplete (() => {
										gameObject.SetActive(false);
										isNoGap = false;
										KillOverhead();
										// trigger number other Platforms
										gameManager.DoSpawn(); 
										// Resetting to opaque white keeps the sprite from staying
										// transparent if the object is activated again.
										_tf.GetComponent<SpriteRenderer>().color = Color.white;
									});
								});
							});
						});
					});
				});
			});
		}

		void KillOverhead(){
			// Unlike the dangerous platform, this uses full distance rather than x alone.
			if (Vector3.Distance (transform.position, playerManager.transform.position) < 0.6f) {
				playerManager.LaunchGameOver (); 
			} 
		}
	}
}
