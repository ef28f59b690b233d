/*
 * Detects shakes from the accelerometer and briefly throws 2D physics gravity along the shake,
 * then drops it back. It can also let the device's gyroscope tilt steer gravity. Update reads
 * CheckVibrate each frame; a shake at least one second after the previous one calls ShakeGravity
 * and the callback. ShakeGravity schedules ResetGravity 0.2 seconds later. Tilt control stays off
 * until Init's two-second delay or a ResetGravity turns _usingGO on.
 */
using UnityEngine;
using UnityEngine.Events;

public class BInputWaitYoYo : MonoBehaviour {
    private UnityAction mOnInput=null;
    private BD_InputWaitingTimes waitingTimes;
    /// <summary>
    /// 检查值，值越小越灵敏
    /// </summary>
    [SerializeField]
    protected float m_checkValue = 0.8f;
    //上次的震动值
    private float __lastVib = 0;
    //两次震动之间的加速度差值
    private Vector3 m_detalAcceleration;
    //老的加速度值
    private Vector3 m_oldAcceleration;
    //新的加速度值
    private Vector3 m_newAcceleration;
    //陀螺仪
    private Gyroscope __GO = null;
    //陀螺仪控制重力
    private bool _usingGO = false;

    void Start () {
        __GO = Input.gyro;
        __GO.enabled = SystemInfo.supportsGyroscope;
    }
    public void Init() {
        _usingGO = false;
        Invoke("OpenGO", 2);
    }
    private void OpenGO() {
        _usingGO = true;
    }
    /// <summary>
    /// 检查运动，如果摇晃，开启下坠碎落效果
    /// </summary>
    void Update () {
        Vector3 _vib = CheckVibrate();
        if (Time.time - __lastVib > 1) {
            // The G key stands in for a shake, giving a vector of magnitude about 3.46.
            if (Input.GetKeyDown(KeyCode.G)) {
                _vib = Vector3.one * 2;
            }
            if (_vib.magnitude > 0.3f) {
                __lastVib = Time.time;
                ShakeGravity(_vib);
                CallBack();
            }
        }

        if (_usingGO) {
            if (__GO != null) {
                if (__GO.enabled) {
                    Vector3 _gravity = __GO.gravity;
                    // Only the direction of the device's gravity is used; its strength is fixed at
                    // 1000.
                    Physics2D.gravity = new Vector2(_gravity.x, _gravity.y).normalized * 1000;
                }
            }
        }
    }


    //检查摇晃
    private Vector3 CheckVibrate() {
        m_newAcceleration = Input.acceleration;
        // m_oldAcceleration starts at zero, so the first frame's difference is the full reading.
        // Only positive differences above m_checkValue count.
        m_detalAcceleration = m_newAcceleration - m_oldAcceleration;
        m_oldAcceleration = m_newAcceleration;
        //手机震动有一个值
        if (m_detalAcceleration.x > m_checkValue || m_detalAcceleration.y > m_checkValue || m_detalAcceleration.z > m_checkValue) {
            Handheld.Vibrate();
            return m_detalAcceleration;
        }
        return Vector3.zero;
    }


    private void ShakeGravity(Vector3 _vib) {
        // Cancels every pending Invoke on this component, including an earlier ResetGravity and
        // Init's OpenGO.
        CancelInvoke();
        RandomGravity(_vib);
        Invoke("ResetGravity", 0.2f);
    }

    //让物体飘起来
    private void RandomGravity(Vector3 _vib) {
        _usingGO = false;
        // The z part of the shake is dropped when converting to Vector2.
        Physics2D.gravity = (_vib) * 9000;
    }

    //让物体砸下来
    private void ResetGravity() {
        _usingGO = true;
        // Restoring gravity also switches tilt control on again, which overrides this downward
        // value on the next frame. A one-shot wait ends here, once the shake's gravity is undone.
        Physics2D.gravity = Vector2.down * 980;
        if (waitingTimes == BD_InputWaitingTimes.iwtWaitOnce) Destroy(this);
    }
    void CallBack() {
        if (mOnInput != null)
            mOnInput();
    }
    public void SetWaitYoYo(UnityAction _oninput, BD_InputWaitingTimes _waitingTimes) {
        mOnInput = _oninput;
        waitingTimes = _waitingTimes;
    }
}
