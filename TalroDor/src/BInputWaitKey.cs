/*
 * Polls one key every frame and invokes a callback according to the mode. In click mode it fires
 * only on the frame the key goes down; in hold mode it fires on every frame the key is held.
 * SetKey supplies the key, mode, callback and wait count. Until then mKey is KeyCode.None and
 * nothing fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class BInputWaitKey : MonoBehaviour {
    private UnityAction mOnInput=null;
    private KeyCode mKey;
    private BD_InputWaitingTimes waitingTimes;
    private BD_WaitKeyMode waitKeyMode;
    void Update () {
        switch (waitKeyMode) {
            case BD_WaitKeyMode.wkmKeyClick:
                if (mKey != KeyCode.None && Input.GetKeyDown(mKey)) {
                    CallBack();
                }
                break;
            case BD_WaitKeyMode.wkmKeyHold:
                if (mKey != KeyCode.None && Input.GetKey(mKey)) {
                    CallBack();
                }
                break;
        }
	}
    void CallBack() {
        switch (waitKeyMode) {
            case BD_WaitKeyMode.wkmKeyClick:
                if (mOnInput != null)
                    mOnInput();
                if (waitingTimes == BD_InputWaitingTimes.iwtWaitOnce) Destroy(this);
                break;
            // Hold mode never destroys the component, even with iwtWaitOnce, so it keeps firing while
            // the key is down.
            case BD_WaitKeyMode.wkmKeyHold:
                if (mOnInput != null)
                    mOnInput();
                break;
        }
    }

    /// <summary>
    /// Returns this for chaining. Passing KeyCode.None disables the waiter.
    /// </summary>
    public BInputWaitKey SetKey(KeyCode _Key, BD_WaitKeyMode _waitKeyMode, UnityAction _oninput, BD_InputWaitingTimes _waitingTimes) {
        mOnInput = _oninput;
        mKey = _Key;
        waitKeyMode = _waitKeyMode;
        waitingTimes = _waitingTimes;
        return this;
    }
}
