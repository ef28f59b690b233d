/*
 * Runs item effects by id: UseById uses reflection to call the public method named ItemSkill_
 * followed by the id, so 102 runs ItemSkill_102.
 */
using UnityEngine;

namespace TalroDor.GeometryJump {
    public class PlayerItemSkill : MonoBehaviorHelper
    {
		
        public void UseById(int _id)
        {
            this.GetType().GetMethod("ItemSkill_" + _id).Invoke(this, null);
        }

        public void ItemSkill_101()
        {
            Debug.Log("使用道具萝卜将");

            // Sets the diamond factor to 2 and credits one daily target.
            dataManager.diamondFactor = 2;
            dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtUseCarrotJamDay, 1);
        }

        public void ItemSkill_102()
        {
            Debug.Log("使用道具复活天使");
        }

    }

}
