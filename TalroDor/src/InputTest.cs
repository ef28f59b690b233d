/*
 * Wires one GameObject to every input waiter through BInput and moves, scales or tweens its
 * transform with DOTween in response. All waits use iwtWaitForever, so each gesture keeps working
 * for the object's lifetime.
 */
using UnityEngine;
using DG.Tweening;

public class InputTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Hold mode fires every frame, so W and S move the object 0.1 units per frame while held.
        BInput.WaitKey(this.gameObject, KeyCode.W, BD_WaitKeyMode.wkmKeyHold, MoveUp, BD_InputWaitingTimes.iwtWaitForever);
        BInput.WaitKey(this.gameObject, KeyCode.S, BD_WaitKeyMode.wkmKeyHold, MoveDown, BD_InputWaitingTimes.iwtWaitForever);
        BInput.WaitDrawLine(this.gameObject,BD_LineMode.lmTransverseLineLeftToRight,100, MoveLeftToRight, BD_InputWaitingTimes.iwtWaitForever);
        BInput.WaitDrawLine(this.gameObject, BD_LineMode.lmTransverseLineRightToLeft, 100, MoveRightToLeft, BD_InputWaitingTimes.iwtWaitForever);
        BInput.WaitPress(this.gameObject, Click, BD_InputWaitingTimes.iwtWaitForever);
        BInput.WaitDrawCircle(this.gameObject, BD_CircleMode.cmClockwise, 0.3f, Jump, BD_InputWaitingTimes.iwtWaitForever);
        // Reet is also bound to R below, so both return the object to the origin at normal scale.
        BInput.WaitDrawCircle(this.gameObject, BD_CircleMode.cmAntiClockwise, 0.5f, Reet, BD_InputWaitingTimes.iwtWaitForever);
        BInput.WaitYoYo(this.gameObject, Wave, BD_InputWaitingTimes.iwtWaitForever);
        BInput.WaitPressure(this.gameObject, 2, small, BD_InputWaitingTimes.iwtWaitForever);
        BInput.WaitKey(this.gameObject, KeyCode.R, BD_WaitKeyMode.wkmKeyClick, Reet, BD_InputWaitingTimes.iwtWaitForever);
    }

    void MoveUp() {
        transform.position += Vector3.up * 0.1f;
    }
    void MoveDown() {
        transform.position -= Vector3.up * 0.1f;
    }
    void MoveRightToLeft() {
        transform.DOMoveX(transform.position.x - 0.5f, 0.2f).SetEase(Ease.Linear);
    }
    void MoveLeftToRight() {
        transform.DOMoveX(transform.position.x + 0.5f, 0.2f).SetEase(Ease.Linear);
    }

    void Jump() {
        // Lands one unit up after a single 0.4-high hop lasting 0.5 seconds.
        transform.DOJump(transform.position + Vector3.up, 0.4f,1,0.5f).SetEase(Ease.InSine);
    }
    void Click() {
        // Grows to 1.3 over 0.3 seconds, then shrinks back to 1 over another 0.3 seconds.
        transform.DOScale(1.3f, 0.3f).SetEase(Ease.Linear).OnComplete(delegate () {
            transform.DOScale(1, 0.3f).SetEase(Ease.Linear);
        });
    }
    void Wave() {
        // The return tween reads the position when the first one ends, so the object comes back to
        // where it started.
        transform.DOMoveX(transform.position.x - 0.5f, 0.5f).SetEase(Ease.Linear).OnComplete(delegate () {
            transform.DOMoveX(transform.position.x + 0.5f, 0.5f).SetEase(Ease.Linear);
        });
    }
    void small() {
        transform.DOScale(0.4f, 0.6f).SetEase(Ease.Linear);
    }
    void moveDown() {
        transform.position += Vector3.up * -0.1f;
    }
    void Reet() {
        // Undoes any movement and the scaling from small or Click.
        transform.DOMove(Vector3.zero, 0.7f).SetEase(Ease.Linear);
        transform.DOScale(1,0.6f).SetEase(Ease.Linear);
    }
    // Update is called once per frame
    void Update () {
	
	}
}
