/*
 * Handles a separate pickup. Within 0.4 units of the player it shows a one-time guide, places and
 * plays the separate effect, starts gameManager's carrot split, credits two daily targets and
 * hides itself. During any carrot, no-gap or slow-down effect, pickups within 20 units in x are
 * hidden instead.
 */
using UnityEngine;

namespace TalroDor.GeometryJump {
    public class SeparateLogic : MonoBehaviorHelper
	{
		Transform p;
		public Transform eventTimer;
		GameManager GM;
		ContinuousMove CM;
		public float carrotTime = 5f;
	
		void Start ()
		{
			GM = gameManager;
            CM = continuousMove;
            if (p == null)
			{
				p = playerManager.transform;
			}
		}
	
	
		void Update ()
		{
			if(GM.carrotTime || GM.noGapTime || CM.isSlowDown)
			{
				float dis = Mathf.Abs(p.position.x - transform.position.x);
				if(dis < 20f)
				{
					gameObject.SetActive(false);
				}
				return;
			}
			float distance = Vector2.Distance(p.position, transform.position);
			if (distance < 0.4f)
			{
				// 引导
				int _state = PlayerPrefs.GetInt("SeparateGuide", 0);
				// The PlayerPrefs flag is written before the guide shows, so only the first pickup
				// stored on this device pauses for it.
				if(_state == 0)
				{
					PlayerPrefs.SetInt("SeparateGuide", 1);
					playerManager.GamePause();
					canvasManager.ShowGuide("Separate");
				}
				DoSeparate();
				dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatSeperateDay, 1);
				dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatSeperateOnce, 1);
				gameObject.SetActive (false);
			}
		}

		void DoSeparate()
		{
			if(GM.carrotTime)
			{
				return;
			}
			EFFSeparate.instance.gameObject.transform.position = transform.position;
			EFFSeparate.instance.DoSeparate();
			GM.CarrotSeparate();
		}

	}

}
