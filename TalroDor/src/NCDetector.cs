/*
 * A kinematic trigger sphere that records entering combat owners as hostile targets or friends and
 * picks a target on request. Targets are appended in OnTriggerEnter and pruned lazily when
 * queried. CheckOne drops any target that is null, dead, or farther than 1.2 times Range from this
 * detector's own owner. Entries leave only through that pruning or through Reset, which runs on
 * enable and disable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(Rigidbody))]
public class NCDetector : NCBase
{
    protected SphereCollider mSphereCollider;
    public float Range = 10.0f;
    protected List<ICombatOwner> mTargets = new List<ICombatOwner>();
    protected List<ICombatOwner> mFriends = new List<ICombatOwner>();
    protected Rigidbody mRigi;
    protected override void Awake(){
        base.Awake();
        mSphereCollider = GetComponent<SphereCollider>();
        // Range is copied into the radius only here. Changing Range later affects only the 1.2×
        // limit in CheckOne.
        mSphereCollider.radius = Range;
        mSphereCollider.isTrigger = true;
        mRigi = gameObject.GetComponent<Rigidbody>();
        if(mRigi == null)
            mRigi = gameObject.AddComponent<Rigidbody>();
        if(mRigi!=null){
            mRigi.isKinematic = true;

        }
        _last = Time.time;
    }
    void OnEnable(){
        Reset();
    }
    void OnDisable(){
        Reset();
    }
    public void Reset(){
        mTargets.Clear();
        mFriends.Clear();
    }
    void OnTriggerEnter(Collider collision)
    {
        NCBody _body = collision.GetComponent<NCBody>();
        // Bodies without a combat owner are ignored entirely.
        if(_body == null || _body.CombatOwner == null)
            return;

        if(CanCombatWith(_body)){
           // Hostile owners are appended even if already listed, so an owner entering with two
           // bodies appears twice. Friends are deduplicated.
           mTargets.Add(_body.CombatOwner);
        }
        else{
            if(!mFriends.Contains(_body.CombatOwner))
                mFriends.Add(_body.CombatOwner);
        }
    }
    float _last;
    public int DCount;
    public ICombatOwner GetBy(NCTargetMode tm){
        // DCount records the list size before any pruning.
        DCount = mTargets.Count;
       // tmCurrent and unhandled modes both fall back to the first listed target.
       switch(tm){
            case NCTargetMode.tmCurrent:
            case NCTargetMode.tmTopest:
                    return GetTop();
            case NCTargetMode.tmNearest:
                    return GetNeast();
            case NCTargetMode.tmAny:
                    return GetAny();
        }
        return GetTop();
    }
    ICombatOwner GetTop(){
        Clean();
        if(mTargets.Count > 0)
            return mTargets[0];
        return null;
    }
    /// <summary>
    /// Prunes and finds the nearest in one backwards pass instead of calling Clean. Walking
    /// backwards keeps RemoveAt from shifting entries not yet visited.
    /// </summary>
    ICombatOwner GetNeast(){
        if(mTargets.Count < 1)
            return null;
        float mindistance = float.MaxValue;
        ICombatOwner maybe = null;
        for(int i=mTargets.Count - 1;i>=0;i--){
            ICombatOwner target = mTargets[i];
            if(!CheckOne(target))
                mTargets.RemoveAt(i);
            else{
                float dis =  Vector3.Distance(target.transform.position,CombatOwner.transform.position);
                if(dis < mindistance){
                    maybe = target;
                    mindistance = dis;
                }
            }
        }
        return maybe;
    }
    ICombatOwner GetAny(){
        Clean();
        if(mTargets.Count < 1)
            return null;
        return mTargets[UnityEngine.Random.Range(0,mTargets.Count)];
    }
    bool CheckOne(ICombatOwner _target)
    {
        if(_target == null)
            return false;
        if(!_target.OwerLived)
            return false;
        // With Range 10, a target more than 12 units from this detector's owner is dropped.
        if(Vector3.Distance(_target.transform.position,CombatOwner.transform.position) > Range*1.2f)
            return false;
        return true;
    }
    void Clean()
    {
        if(mTargets.Count <= 0)
            return;
        for(int i=mTargets.Count - 1;i>=0;i--){
            ICombatOwner target = mTargets[i];
            if(!CheckOne(target))
                mTargets.RemoveAt(i);
        }
    }
    /// <summary>
    /// Averages three random target positions. The second or third is replaced by the first if it
    /// lies more than 1 unit from it, so the result stays near one target. For example, picks at
    /// (0,0,0), (0.5,0,0) and (5,0,0) give about (0.17,0,0). With no targets, it returns a point 2
    /// units ahead of the detector.
    /// </summary>
    public Vector3 GetPos(){
        Clean();
        if(mTargets.Count < 1)
            return transform.position + transform.forward*2.0f;
        Vector3 _p = mTargets[UnityEngine.Random.Range(0,mTargets.Count)].transform.position;

        Vector3 _p1 = mTargets[UnityEngine.Random.Range(0,mTargets.Count)].transform.position;
        if(Vector3.Distance(_p,_p1) > 1.0f)
            _p1 = _p;
        Vector3 _p2 = mTargets[UnityEngine.Random.Range(0,mTargets.Count)].transform.position;
        if(Vector3.Distance(_p,_p2) > 1.0f)
            _p2 = _p;

        return (_p+_p1+_p2)/3.0f;
    }
}
