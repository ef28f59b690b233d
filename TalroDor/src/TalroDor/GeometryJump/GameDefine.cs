/*
 * Defines unique constant string keys dailyTarget_1 through dailyTarget_24 for daily targets; as
 * constants they are read without any instance of this component.
 */
using UnityEngine;

namespace TalroDor.GeometryJump
{
    public class GameDefine : MonoBehaviour
    {
        // 每日任务key
        public const string eatIceOnce  = "dailyTarget_1"; public const string eatSeperateOnce  = "dailyTarget_2"; public const string eatNoGapOnce  = "dailyTarget_3"; public const string eatDiamonOnce  = "dailyTarget_4"; public const string eatIceDay  = "dailyTarget_5"; public const string eatSeperateDay  = "dailyTarget_6"; public const string eatNoGapDay  = "dailyTarget_7"; public const string eatDiamondDay  = "dailyTarget_8";
        /// <summary>
        /// Keys 9 to 16 cover jumps, four Once constants followed by four Day ones, the same layout
        /// as the eat keys before them.
        /// </summary>
        public const string jumpNormalOnce  = "dailyTarget_9"; public const string jumpDestroyOnce  = "dailyTarget_10"; public const string jumpSpeedUpOnce  = "dailyTarget_11"; public const string jumpOnce  = "dailyTarget_12"; public const string jumpNormalDay  = "dailyTarget_13"; public const string jumpDestroyDay  = "dailyTarget_14"; public const string jumpSpeedUpDay  = "dailyTarget_15"; public const string jumpDay  = "dailyTarget_16";
        /// <summary>
        /// Keys 17 to 19 have Day constants only.
        /// </summary>
        public const string useCarrotJamDay  = "dailyTarget_17"; public const string useAngleReliveDay  = "dailyTarget_18"; public const string useCarrotDay  = "dailyTarget_19";
        /// <summary>
        /// Keys 20 to 24 end the range and are Day constants as well.
        /// </summary>
        public const string ADVideoDay  = "dailyTarget_20"; public const string reliveDay  = "dailyTarget_21"; public const string deathDay  = "dailyTarget_22"; public const string onlineTimeDay  = "dailyTarget_23"; public const string gameTimesDay  = "dailyTarget_24"; 
    }
}
