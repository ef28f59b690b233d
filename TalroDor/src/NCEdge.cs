/*
 * Hitbox side of combat: a kinematic trigger that fires when it touches a hostile NCBody. It
 * builds an MCHurt from its attack and the body's defence, lets its own owner approve the hit,
 * then hands it to the body. After HitDeadCount hits, counted from each OnEnable, it deactivates
 * HitDeadOwner.
 */
using UnityEngine;


[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class NCEdge : NCBase
{
    public NCAttData Combat;
    public int HitDeadCount = 1;
    public Transform HitDeadOwner;
    protected Rigidbody mRigi;
    /// <summary>
    /// The owner may adjust the attack built from Combat. Without an owner, the raw Point is used
    /// with no crit multiplier.
    /// </summary>
    public NCATT ATT{get{
                        if(CombatOwner != null)
                            return CombatOwner.QueryATT(Combat);
                        return Combat.ATT;}}

    private int _hitcount;
    protected override void Awake(){
        base.Awake();
        mRigi = gameObject.GetComponent<Rigidbody>();
        if(mRigi == null)
            mRigi = gameObject.AddComponent<Rigidbody>();
        if(mRigi!=null){
            mRigi.isKinematic = true;

        }
    }
    void OnEnable(){
        _hitcount = HitDeadCount;
    }
    void OnTriggerEnter(Collider collider){
        NCBody _where = collider.gameObject.GetComponent<NCBody>();
        if(_where == null)
            return;
        if(!CanCombatWith(_where))
            return;
        NCDenf _denf = _where.DENF;
        MCHurt _hurt = new MCHurt(ATT,_denf);
        if(QueryCombat(_hurt,_where.CombatOwner))
            _where.QueryCombat(_hurt,CombatOwner);

        // The count drops on every hostile contact, even when the hit was refused. It keeps
        // falling past zero, so every later contact deactivates HitDeadOwner again.
        if((_hitcount -= 1) <= 0){
            if(HitDeadOwner != null)
                HitDeadOwner.gameObject.SetActive(false);
        }
    }
    public override bool QueryCombat (MCHurt _hurt, ICombatOwner _who)
    {
        if(CombatOwner != null)
            return CombatOwner.QueryHitSome(_hurt,_who);
        return  base.QueryCombat(_hurt,_who);
    }
}
