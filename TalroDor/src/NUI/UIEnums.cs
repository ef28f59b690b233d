/*
 * Defines dialog button sets, what may close a window and how it closes, the callback a window
 * raises when closed, and the result it reports.
 */
namespace NUI
{
    /// <summary>
    /// Values 3, 5 and 7 are 1 combined bitwise with 2, with 4, or with both.
    /// </summary>
    public enum UIButtonsModel
    {
        bmNone = 0,
        bmOk = 1,
        bmOkNo = 3,
        bmOkCancel = 5,
        bmOkNoCancel = 7,
    }

    public enum UICloseCall
    {
        ccNone = 0,
        ccLife = 1,
        ccPress = 2,
        ccAny = 9,
    }

    public enum UICloseModel
    {
        cmNone = 0,
        cmDisactive = 1,
        cmDestroyObject = 3,
        cmDisableThis = 11,
        cmDestroyThis = 12,
    }

    public delegate void UIClosed(UIWindow _sender, UIWindowResult _result);

    public enum UIWindowResult
    {
        wrNone = 0,
        wrOK = 11,
        wrNo = 12,
        wrCancel = 13,
    }
}
