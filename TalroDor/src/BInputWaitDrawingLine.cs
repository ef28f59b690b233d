/*
 * Recognises a straight mouse stroke as a horizontal or vertical line and invokes a callback when
 * the stroke matches the configured mode. Update samples the pointer into a point list from press
 * to release. On release, CheckLine applies a minimum start-to-end length, then a band test
 * (CheckTransverseLine or CheckVeticalLine) and a direction test (the FromTo methods), all reading
 * the same list. SetDrawingLine supplies the mode, length, callback and wait count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BInputWaitDrawingLine : MonoBehaviour {
    private UnityAction mOnInput=null;
    /// <summary>
    /// Static, so every instance of this component shares one point list; each new stroke clears
    /// it.
    /// </summary>
    private static List<Vector2> allPoint = new List<Vector2>();
    private BD_InputWaitingTimes waitingTimes;
    private BD_LineMode lineMode;
    private float minLength;
    private bool m_startDraw = false;
    private Vector2 oldPosition;
    void Update() {
        if (!m_startDraw && Input.GetMouseButtonDown(0)) {
            // Needs an EventSystem in the scene. A press that starts over UI begins no stroke, so
            // the release that follows is ignored too.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {
                //点击了 UI
                return;
            }
            allPoint.Clear();
            m_startDraw = true;
            oldPosition = Input.mousePosition;
            allPoint.Add(oldPosition);
        } else if (Input.GetMouseButton(0) && m_startDraw && Vector2.Distance(oldPosition, Input.mousePosition) > Screen.height * 0.005f) {
            oldPosition = Input.mousePosition;
            allPoint.Add(oldPosition);
        } else if (Input.GetMouseButtonUp(0) && m_startDraw) {
            // The release position is always appended, so the list holds at least two points when
            // CheckLine runs.
            allPoint.Add(Input.mousePosition);
            m_startDraw = false;
            CheckLine();
        }
    }
    void CheckLine() {
        // Uses the straight start-to-end distance in screen pixels, so a stroke that wanders far
        // but ends near its start is rejected.
        if (Vector2.Distance(allPoint[0], allPoint[allPoint.Count - 1]) < minLength)
            return;

        switch (lineMode) {
            // Horizontal is tried first and returns on success, so one stroke fires the callback
            // at most once.
            case BD_LineMode.lmDontCare:
                if (CheckTransverseLine()) {
                    if ((CheckTransverseLineFromTo() == 1 || CheckTransverseLineFromTo() == 2)) {
                        CallBack();
                        return;
                    }
                }
                if (CheckVeticalLine()) {
                    if ((CheckVeticalLineFromTo() == 1 || CheckVeticalLineFromTo() == 2)) {
                        CallBack();
                    }
                }
                break;
            case BD_LineMode.lmTransverseLine:
                if (CheckTransverseLine()) {
                    if ((CheckTransverseLineFromTo() == 1 || CheckTransverseLineFromTo() == 2)) {
                        CallBack();
                        return;
                    }
                }
                break;
            case BD_LineMode.lmTransverseLineLeftToRight:
                if (CheckTransverseLine()) {
                    if (CheckTransverseLineFromTo() == 1) {
                        CallBack();
                        return;
                    }
                }
                break;
            case BD_LineMode.lmTransverseLineRightToLeft:
                if (CheckTransverseLine()) {
                    if (CheckTransverseLineFromTo() == 2) {
                        CallBack();
                        return;
                    }
                }
                break;
            case BD_LineMode.lmVerticalLine:
                if (CheckVeticalLine()) {
                    if ((CheckVeticalLineFromTo() == 1 || CheckVeticalLineFromTo() == 2)) {
                        CallBack();
                        return;
                    }
                }
                break;
            case BD_LineMode.lmVerticalLineDownToUp:
                if (CheckVeticalLine()) {
                    if (CheckVeticalLineFromTo() == 1) {
                        CallBack();
                        return;
                    }
                }
                break;
            case BD_LineMode.lmVerticalLineUpToDown:
                if (CheckVeticalLine()) {
                    if (CheckVeticalLineFromTo() == 2) {
                        CallBack();
                        return;
                    }
                }
                break;
        }
    }

    bool CheckTransverseLine() {
        for (int index = 1; index < allPoint.Count; index++) {
            // Each point must stay within 10% of the screen height of the first point's y, e.g.
            // 108 pixels on a 1080-pixel screen.
            if (Mathf.Abs(allPoint[0].y - allPoint[index].y) > Screen.height * 0.1) return false;
        }
        return true;
    }

    bool CheckVeticalLine() {
        for (int index = 1; index < allPoint.Count; index++) {
            // The vertical band is wider: 20% of the screen width, e.g. 384 pixels on a 1920-pixel
            // screen.
            if (Mathf.Abs(allPoint[0].x - allPoint[index].x) > Screen.width * 0.2) return false;
        }
        return true;
    }

    /// <summary>
    /// Returns 0 when both ends share an x, 1 for left to right and 2 for right to left. Any step
    /// back against the overall direction gives 0, while equal neighbouring x values are allowed.
    /// </summary>
    int CheckTransverseLineFromTo() {
        if (Mathf.Abs(allPoint[0].x - allPoint[allPoint.Count - 1].x) < 0.000003) return 0;
        bool isLeftToRight = allPoint[0].x < allPoint[allPoint.Count - 1].x;
        for (int index = 0; index < allPoint.Count - 1; index++) {
            if (isLeftToRight) {
                if (allPoint[index].x > allPoint[index + 1].x) return 0;
            } else {
                if (allPoint[index].x < allPoint[index + 1].x) return 0;
            }
        }
        if (isLeftToRight) return 1;
        else return 2;
    }

    /// <summary>
    /// Mirrors the horizontal test on y. Mouse y grows upward, so 1 means bottom to top and 2 means
    /// top to bottom.
    /// </summary>
    int CheckVeticalLineFromTo() {
        if (Mathf.Abs(allPoint[0].y - allPoint[allPoint.Count - 1].y) < 0.000003) return 0;
        bool isBottomToTop = allPoint[0].y < allPoint[allPoint.Count - 1].y;
        for (int index = 0; index < allPoint.Count - 1; index++) {
            if (isBottomToTop) {
                if (allPoint[index].y > allPoint[index + 1].y) return 0;
            } else {
                if (allPoint[index].y < allPoint[index + 1].y) return 0;
            }
        }
        if (isBottomToTop) return 1;
        else return 2;
    }

    void CallBack() {
        if (mOnInput != null)
            mOnInput();
        // With iwtWaitOnce only this component is removed; the GameObject and any other waiters on it
        // stay.
        if (waitingTimes == BD_InputWaitingTimes.iwtWaitOnce) Destroy(this);
    }

    /// <summary>
    /// Returns this for chaining. Until it is called, minLength is 0 and no callback is set, so
    /// strokes are still checked but nothing is invoked.
    /// </summary>
    public BInputWaitDrawingLine SetDrawingLine(BD_LineMode _lineMode,float _minLength, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes) {
        mOnInput = _oninput;
        lineMode = _lineMode;
        minLength = _minLength;
        waitingTimes = _waitingTimes;
        return this;
    }
}
