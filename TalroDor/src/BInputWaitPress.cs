/*
 * Invokes a callback when the pointer is pressed on this object, with Unity's event system
 * delivering the press through IPointerDownHandler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class BInputWaitPress : MonoBehaviour,IPointerDownHandler {
    private UnityAction mOnInput=null;
    private BD_InputWaitingTimes waitingTimes;
    void CallBack() {
        if (mOnInput != null)
            mOnInput();
        if (waitingTimes == BD_InputWaitingTimes.iwtWaitOnce) Destroy(this);
    }

    public void OnPointerDown(PointerEventData eventData) {
        CallBack();
    }

    public BInputWaitPress SetPress( UnityAction _oninput, BD_InputWaitingTimes _waitingTimes) {
        // Physics objects receive pointer events only when the camera has a PhysicsRaycaster. This
        // needs a camera tagged MainCamera.
        if (Camera.main.gameObject.GetComponent<PhysicsRaycaster>() == null) {
            Camera.main.gameObject.AddComponent<PhysicsRaycaster>();
        }
        mOnInput = _oninput;
        waitingTimes = _waitingTimes;
        return this;
    }
}
