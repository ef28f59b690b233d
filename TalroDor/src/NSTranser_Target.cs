/*
 * Moves a sprite toward a target each frame and schedules Dead once it comes within MinDist. The
 * target comes from SetTarget or from the owner's TargetGO, aiming at the target's mtShootAt mount
 * when it has one. Start fixes the speed: Duration itself when SpeedBased, otherwise the starting
 * distance divided by Duration.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 这是个全方向运动模组
/// </summary>
public class NSTranser_Target : NSDoTweenTranser
{
    public Transform Target;
    public float MinDist = 0.5f;
    public NSTranserLook TransLook;
    public float TransLookDuratrion = 0.1f;
    protected Transform mNowTarget;
    private float mSpeed;
    protected override void Start()
    {
        base.Start();
        // A zero or negative Duration becomes 0.02, so the speed below stays positive; distance 10
        // with Duration 2 gives 5 units per second. Target must already be set here.
        if (Duration <= 0)
        {
            Duration = 0.02f;
        }
        if (SpeedBased)
        {
            mSpeed = Duration;
        }
        else
        {
            mSpeed = Vector3.Distance(transform.position, Target.position) / Duration;
        }
    }
    protected override void OnOwnerInited(IOwner _ow)
    {
        base.OnOwnerInited(_ow);
        if (mOwer != null && mOwer.TargetGO != null)
        {
            SetTarget(mOwer.TargetGO.transform);
        }
    }
    public void SetTarget(Transform _target)
    {
        Target = _target;
        mNowTarget = null;
        // Falls back to the target's own transform when it has no IMountOwner or no mtShootAt
        // mount.
        IMountOwner _mOwer = Target.GetComponent<IMountOwner>();
        if (_mOwer != null)
        {
            mNowTarget = _mOwer.GetMount(NMountType.mtShootAt);
        }
        if (mNowTarget == null)
        {
            mNowTarget = Target;
        }
    }
    void Update()
    {
        Vector3 _dir = transform.forward;
        // Without a target it heads toward a point two units ahead of it.
        Vector3 _targetPos = transform.position + transform.forward * 2;
        if (mNowTarget != null)
        {
            _targetPos = mNowTarget.position;
        }
        float _dist = Vector3.Distance(_targetPos, transform.position);
        if (_dist > MinDist)
        {
            _dir = (_targetPos - transform.position).normalized;
        }
        else
        {
            // Within MinDist it keeps moving along forward and schedules Dead in 0.2 seconds, once.
            if (!IsInvoking("Dead"))
                Invoke("Dead", 0.2f);
        }
        transform.position += _dir * mSpeed * Time.deltaTime;
        // tlTransDir turns the sprite to face its travel direction.
        if (TransLook == NSTranserLook.tlTransDir)
        {
            transform.LookAt(transform.position + _dir * 2);
        }
    }
    public override void Dead()
    {
        base.Dead();
    }
}
