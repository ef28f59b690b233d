/*
 * Collects a diamond when the player comes within 0.4 units, fetching the player transform on the
 * first Update. When a game manager exists it credits one diamond and two daily targets, and in
 * every case it hides the object.
 */
using UnityEngine;

namespace TalroDor.GeometryJump {
    public class DiamondLogic : MonoBehaviorHelper
    {
        Transform p;
    
    
        void Update()
        {
            if (p == null)
            {
                p = playerManager.transform;
            }
            float dis = Vector2.Distance(p.position, transform.position);
            if (dis < 0.4f)
            {
                if (gameManager != null)
                {
                    dataManager.AddDiamond(1);
                    dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatDiamondDay, 1);
                    dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatDiamonOnce, 1);
                }
                gameObject.SetActive(false);
            }
        }
    }
}
