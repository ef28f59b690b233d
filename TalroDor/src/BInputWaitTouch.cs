using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Fires every frame that at least mTouchCount fingers are down, unless iwtWaitOnce removes it after
/// the first time.
/// </summary>
public class BInputWaitTouch : MonoBehaviour {
    private UnityAction mOnInput=null;
    private int mTouchCount = 0;
    private BD_InputWaitingTimes waitingTimes;
    void Update () {
        // With a count of zero or less the component never fires.
        if (mTouchCount > 0) {
            if(Input.touchCount >= mTouchCount) {
                CallBack();
            }
        }
    }
    void CallBack() {
        if (mOnInput != null)
            mOnInput();
        if (waitingTimes == BD_InputWaitingTimes.iwtWaitOnce) Destroy(this);
    }
    public void SetTouch(int _touchCount,UnityAction _oninput, BD_InputWaitingTimes _waitingTimes) {
        mOnInput = _oninput;
        mTouchCount = _touchCount;
        waitingTimes = _waitingTimes;
    }
}
