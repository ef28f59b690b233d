/// <summary>
/// Numbers stat attribute kinds; base codes stay below 1000, and most prototype codes from etExtend
/// are the matching base code plus 1000, e.g. hp 11 and HP 1011.
/// </summary>
public enum NCAnnexType
{
    atNULL = 0,

    ms = 1,
    hs = 2,
    hp = 11,
    rehp = 12,
    ep = 21,
    rep = 22,
    att = 51,
    crt = 52,

    cmt = 53,
    hrh = 58,
    denf = 71,
    dodg = 72,
    brier = 75,

    mf = 99,
    lhp = 201,

    #region ------------------ 原型 ------------------

    etExtend=1000,

    MS=1001,

    CYC=1002,

    HP=1011,
    REHP=1012,

    EP=1021,
    REP=2022,

    ATT=1051,
    CRT=1052,

    CMT=1053,
    HRH=1058,

    DD=1071,
    DG=1072,

    BR=1075,

    MF=1099,
    #endregion
}
