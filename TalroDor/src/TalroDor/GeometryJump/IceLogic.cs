/*
 * Handles an ice pickup. Within 0.95 units of the player it shows a one-time guide, starts a
 * slow-down through continuousMove.IceBoss, credits two daily targets and hides itself. While a
 * carrot, no-gap or slow-down effect runs, any ice within 20 units in x is hidden instead of
 * collected.
 */
using UnityEngine;

namespace TalroDor.GeometryJump {
	public class IceLogic : MonoBehaviorHelper
	{
		Transform p;
		GameManager GM;
		ContinuousMove CM;
	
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
			if (distance < 0.95f)
			{
				int _state = PlayerPrefs.GetInt("IceGuide", 0);
				if(_state == 0)
				{
					PlayerPrefs.SetInt("IceGuide", 1);
					playerManager.GamePause();
					canvasManager.ShowGuide("Ice");
				}
				BossSlowDown();
				dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatIceDay, 1);
				dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatIceOnce, 1);
                gameObject.SetActive(false);
			}
		}

		void BossSlowDown()
		{
			// When a slow-down is already running, no effect or new slow-down is started.
			if(continuousMove.isSlowDown)
			{
				return;
			}
			EFFIce.instance.gameObject.transform.position = transform.position;
			EFFIce.instance.DoIce();
			continuousMove.IceBoss();
		}
	}
}
