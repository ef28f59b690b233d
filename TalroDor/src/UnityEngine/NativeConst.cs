/*
 * Gathers shared low-level enums, delegates and interfaces: web request states and callbacks,
 * package item type and identity codes, closer and message-handling contracts, input gesture
 * modes, combat target and attack modes, mount points, projectile sprite lifecycles and mirroring
 * flags. Several codes are built from hex bands or bit flags, so their numeric values carry
 * meaning when combined or compared.
 */
#region ----低等级类型 顶级大系统---


#region ---------------User Information---------------------



#region ---------------Confgure Information---------------------

/// <summary>
/// 请求状态
/// </summary>
public enum ICWebState
{
    plNone = 0,
    plLoading = 1,
    plSuccess = 2,

    /// <summary>
    /// Every failure, timeout and cancel is negative, so a value below zero marks a request that
    /// ended without success.
    /// </summary>
    plFaild = -1,
    plParamErr = -2,
    plNoPlatFormInfo = -3,
    plNoURL = -4,

    plTimeOver = -10,
    plCancel = -11,
}

/// <summary>
/// Receives the requested URL together with its NL.Web result.
/// </summary>
public delegate void ICWebCallBack(string url, NL.Web.NWResult result);

public delegate void CALLBACKWebLoad(bool _success, string _text);
#endregion

#region ---------------BD Package Configure Information---------------------

public enum BDItemType
{               //物品类型
    itNone = 0,
    /// <summary>
    /// All other item type values stay below 0x0FFFFFF.
    /// </summary>
    itALL = 0x0FFFFFF,

    itItem = 0x10000,

    /// <summary>
    /// itCurrence is 0x10100 inside the itItem band; diamond, coin and card add 1, 2 and 4, giving
    /// 0x10101, 0x10102 and 0x10104.
    /// </summary>
    itCurrence = itItem + 0x100,
    itDiamond = itCurrence + 0x1,
    itCoin = itCurrence + 0x2,
    itCard = itCurrence + 0x4,

    itFuncational = 0x20000,
    itEffect = 0x20001,
    itAbility = 0x20002
}

public delegate bool CallBackItemUse(BDItem _item);


public enum BDItemIdentity
{           //物品身份
    iiNone = 0,
    iiALL = 0x0FFFFFF,

    /// <summary>
    /// Identities step by 0x10000; iiMember 0x30000 equals iiPersonal | iiColonel bitwise, so a
    /// mask test for either of those also matches iiMember.
    /// </summary>
    iiPersonal = 0x10000,		//个人身份、
    iiColonel = 0x20000,			//队长身份、
    iiMember = 0x30000,		//队员身份、
}


#endregion
public interface ICloser
{
    void RequestClose();

    UnityEngine.GameObject CloseGO { get; }

}

public interface INerve
{
    UnityEngine.GameObject NerveGO { get; }

    bool NerveLiving { get; }

    void HandleInfo(NNInfo info);

    void ReigistNerve();
}

#endregion


#region ------------------------------Equip

namespace UnityEngine
{
    #region ---------------BD Package Configure Information---------------------

    /// <summary>
    /// Declared inside the UnityEngine namespace, so code that already imports UnityEngine sees
    /// these input-mode enums with no further using.
    /// </summary>
    public enum BD_CircleMode
    {
        cmDontCare = 0,

        cmClockwise = 1,
        cmAntiClockwise = 2,
    }

    public enum BD_LineMode
    {
        lmDontCare = 0,

        lmTransverseLine = 1,
        lmVerticalLine = 2,

        lmTransverseLineLeftToRight = 3,
        lmTransverseLineRightToLeft = 4,

        lmVerticalLineUpToDown = 5,
        lmVerticalLineDownToUp = 6,
    }

    public enum BD_InputWaitingTimes
    {
        iwtWaitOnce = 0,

        iwtWaitForever = 1,
    }

    public enum BD_WaitKeyMode
    {
        wkmKeyClick = 0,

        wkmKeyHold = 1,
    }
    #endregion
}
#endregion


#region ------------combat -----------

public enum NCTargetType
{
    ttTarget,
    ttPosition
}

#endregion


#region ------------Projective -----------

public enum NSPriteMountType
{
    smLocalOnly,        //不处于World,也不跟随父親
    smByParentSpace,    //处于父親的坐标空间
    smRefenceByParent,  //处于World,但相对与父親
    smInWorld,          //处于World
}

public enum NSpriteLiveMode
{
    lmByTime,
    lmByDistance,
    /// <summary>
    /// lmByTime and lmByDistance take 0 and 1 implicitly; the forever mode is set apart at 9.
    /// </summary>
    lmLiveForever = 9,
}

public enum NSpriteDeadMode
{
    dmNone = 0,

    dmDisactive = 1,
    dmDestroySprite = 5,
    dmDestroyGameobject = 6,
}
public enum NSpriteStartMode
{
    smNone = 0,
    smOnEachLive = 1,
    smOnEachDead = 2,
    smOnStart = 5,
    smOnDestroy = 6,
}


public enum NSActionType
{
    atNone = 0,

    atSelfDestroy = 1,
    atDestroyTarget = 2,
    atActiveTarget = 3,
    atDisactiveTarget = 4,

    atObjectCreate = 11,

    atMessageSend = 111,
}

public enum NSTranserLook
{
    tlNone,
    tlTransDir,
    tlAlwaysLookAt,
}
#endregion


#region ------------Combat  -----------

#region ---------------Combat Input Output---------------------
/// <summary>
/// 设定攻击的类型
/// </summary>
public enum NCATTMode
{
    cmAtt = 0,      //恒定
    cmPercent = 1,  //百分比加成
    cmFixed = 2,    //一定概率加成
    cmPure = 9,     //纯净伤害不进行计算
}

public enum NCTargetMode
{
    /// <summary>
    /// tmCurrent at -1 lies outside the 0 to 5 selection modes.
    /// </summary>
    tmCurrent = -1,

    tmTopest = 0,
    tmAny = 1,
    //按距离远近
    tmNearest = 2,
    tmFarest = 3,
    //按强弱
    tmStongeast = 4,
    tmWeekeast = 5,
}

#endregion

#endregion


#region      ------------Combat owner  -----------
//各种各样的挂载点
public enum NMountType
{
    //可用的挂载
    mtSelf = 0,
    mtFoot = 5,
    mtCenter = 6,
    mtShootAt = 7,

    mtLeftWeapon = 11,
    mtRightWeapon = 12,

    mtHead = 13,
    mtLeftSH = 14,
    mtRightSH = 15,

    mtShootFront = 21,
    mtHeadUp = 22,

    mtFace = 23,
    mtLHand = 24,
    mtRHand = 25,

    mtVing = 26,
    mtTail = 27,

    mtFocus = 81,         //用于针对目标挂点
}
#endregion


#region ----------------------------- Projective-contact ----------------

public enum NSMirrType
{
    mtNone = 0,
    mtPositionSync = 1,
    mtRotaSync = 2,
    mtScaleSync = 4,
    /// <summary>
    /// Single flags are 1, 2 and 4, so they combine; mtAll is 7, and a member can be tested with
    /// &amp;.
    /// </summary>
    mtAll = mtPositionSync | mtRotaSync | mtScaleSync,
}
#endregion

#endregion
