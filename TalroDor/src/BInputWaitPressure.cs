/*
 * Waits for a firm touch and invokes a callback once per touch. Where touch pressure is reported,
 * the first finger's pressure must reach startPressure. Elsewhere startPressure is treated as
 * seconds, and the touch must last startPressure * 0.8 of them. callFinish latches after firing
 * and is cleared only when no finger is down, so a held touch fires once.
 */
using UnityEngine;
using UnityEngine.Events;

public class BInputWaitPressure : MonoBehaviour {
    private UnityAction mOnInput=null;
    private BD_InputWaitingTimes waitingTimes;
    private float startPressure;
    private bool callFinish = false;
    private float touchTime = 0;

    void Start () {
        
    }

	void Update () {
        if (Input.touchPressureSupported) {
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).pressure >= startPressure && !callFinish) {
                    CallBack();
                    callFinish = true;
                }
            } else {
                callFinish = false;
            }
        } else {
            if (Input.touchCount > 0) {
                // For example, startPressure 2 needs 1.6 seconds of touching, and firing happens
                // on the frame after that time is reached.
                if (touchTime < startPressure * 0.8f) {
                    touchTime += Time.deltaTime;
                } else {
                    if (!callFinish) {
                        CallBack();
                        callFinish = true;
                    }
                }
            } else {
                touchTime = 0;
                callFinish = false;
            }
        }
    }

    void CallBack() {
        if (mOnInput != null)
            mOnInput();
        if (waitingTimes == BD_InputWaitingTimes.iwtWaitOnce) Destroy(this);
    }

    public BInputWaitPressure SetPressure(float _startPressure, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes) {
        mOnInput = _oninput;
        waitingTimes = _waitingTimes;
        startPressure = _startPressure;
        return this;
    }
}
