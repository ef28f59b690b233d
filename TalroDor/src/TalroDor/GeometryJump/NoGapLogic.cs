/*
 * Handles a no-gap pickup. Within 0.4 units of the player it shows a one-time guide, turns on
 * gameManager's no-gap mode, credits two daily targets and hides itself. During any carrot, no-gap
 * or slow-down effect, pickups within 20 units in x are hidden instead.
 */
using UnityEngine;

namespace TalroDor.GeometryJump {
	public class NoGapLogic : MonoBehaviorHelper
	{
		Transform p;
		public Transform eventTimer;
		GameManager GM;
		ContinuousMove CM;

		public float noGapTime = 5f;
	
		void Start ()
		{
			if (p == null)
			{
				p = playerManager.transform;
			}
            GM = gameManager;
            CM = continuousMove;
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
				int _state = PlayerPrefs.GetInt("NoGapGuide", 0);
				if(_state == 0)
				{
					PlayerPrefs.SetInt("NoGapGuide", 1);
					playerManager.GamePause();
					canvasManager.ShowGuide("NoGap");
				}
				NoGap();
				dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatNoGapDay, 1);
				dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatNoGapOnce, 1);
				gameObject.SetActive (false);
			}
		}

		void NoGap()
		{
			if(GM.noGapTime)
			{
				return;
			}
			// The flag is set and noGapList emptied before DoNoGap runs, so the mode starts from
			// an empty list.
			GM.noGapTime = true;
            GM.noGapList.Clear();
            GM.DoNoGap();
		}
	}
}
