/*
 * Starts input waits on a GameObject by adding a wait component and passing it the trigger
 * settings, the callback and whether to wait once or many times. Detection and the callback run
 * later inside the added component, so each method returns at once and gives back nothing to
 * configure further.
 */
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 常用的输入系统
/// </summary>
public class BInput
{
    /// <summary>
    /// Each call adds a new component, so repeated calls stack waits on the same object.
    /// </summary>
    public static void WaitKey(GameObject _who, KeyCode _Key, BD_WaitKeyMode _waitKeyMode, UnityAction _onInput, BD_InputWaitingTimes _waitingTimes)
    {
        BInputWaitKey _waitKey = _who.AddComponent<BInputWaitKey>();
        _waitKey.SetKey(_Key, _waitKeyMode, _onInput, _waitingTimes);
    }

    /// <summary>
    /// Unlike BInputWait.WaitPress, this returns void, so the added component can only be reached
    /// through the GameObject.
    /// </summary>
    public static void WaitPress(GameObject _who, UnityAction _onInput, BD_InputWaitingTimes _waitingTimes)
    {
        BInputWaitPress _waitPress = _who.AddComponent<BInputWaitPress>();
        _waitPress.SetPress(_onInput, _waitingTimes);
    }

    public static void WaitTouch(GameObject _who, int _touchPoint, UnityAction _onInput, BD_InputWaitingTimes _waitingTimes)
    {
        BInputWaitTouch _waitTouch = _who.AddComponent<BInputWaitTouch>();
        _waitTouch.SetTouch(_touchPoint, _onInput, _waitingTimes);
    }

    public static void WaitDrawLine(GameObject _who, BD_LineMode _lineMode, float _minLength, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes)
    {
        BInputWaitDrawingLine _waitDrawingLine = _who.AddComponent<BInputWaitDrawingLine>();
        _waitDrawingLine.SetDrawingLine(_lineMode, _minLength, _oninput, _waitingTimes);
    }

    /// <summary>
    /// This overload leaves the minimum radius at its default.
    /// </summary>
    public static void WaitDrawCircle(GameObject _who, BD_CircleMode _circleMode, float _deviation, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes)
    {
        // The circle is judged only when the left button is released after a press made outside
        // UI. _deviation is a fraction of the radius, and with iwtWaitOnce the component destroys
        // itself after the first accepted circle.
        BInputWaitDrawingCircle _waitDrawingCircle = _who.AddComponent<BInputWaitDrawingCircle>();
        _waitDrawingCircle.SetDrawingCircle(_circleMode, _deviation, _oninput, _waitingTimes);
    }

    public static void WaitPressure(GameObject _who, float _startPressure, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes)
    {
        BInputWaitPressure _waitPressure = _who.AddComponent<BInputWaitPressure>();
        _waitPressure.SetPressure(_startPressure, _oninput, _waitingTimes);
    }

    public static void WaitYoYo(GameObject _who, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes)
    {
        BInputWaitYoYo _waitYoYo = _who.AddComponent<BInputWaitYoYo>();
        _waitYoYo.SetWaitYoYo(_oninput, _waitingTimes);
    }
}
