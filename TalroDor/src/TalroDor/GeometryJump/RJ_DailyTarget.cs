/*
 * Lists daily-target kinds numbered implicitly from 0: once-per-game goals first, then per-day
 * counters. Values follow position, so inserting an entry shifts every later number.
 */
namespace TalroDor.GeometryJump
{
    public enum RJ_DailyTarget
    {
        dtNone,
        //吃每种东西在一局游戏中都只做一次
        dtEatIceOnce,
        dtEatSeperateOnce,
        dtEatNoGapOnce,
        dtEatDiamonOnce,

        dtJumpNormalOnce,
        dtJumpDestroyOnce,
        dtJumpSpeedUpOnce,

        dtJumpOnce,

        //每天都做N次
        dtEatIceDay,
        dtEatSeperateDay,
        dtEatNoGapDay,
        dtEatDiamondDay,

        dtJumpNormalDay,
        dtJumpDestroyDay,
        dtJumpSpeedUpDay,

        dtJumpDay,

        dtUseCarrotJamDay,
        dtUseAngleReliveDay,
        dtUseCarrotDay,
        dtADVideoDay,

        dtReliveDay,
        dtDeathDay,

        dtOnlineTimeDay,
        dtGameTimesDay,

    }
}
