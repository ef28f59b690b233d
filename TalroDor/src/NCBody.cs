/*
 * Hurtbox side of combat: a trigger collider that answers defence and incoming-hit queries by
 * forwarding them to its combat owner.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class NCBody : NCBase
{
    public NCDenf DENF{
        get{
           if(CombatOwner!=null)
                return CombatOwner.QueryDenf();
            // Without an owner, a zero defence is used.
            return new NCDenf();
           }
    }
    protected override void Awake ()
    {
        base.Awake ();
    }

    public override bool QueryCombat (MCHurt _hurt, ICombatOwner _who)
    {
        // Without an owner, every hit is accepted.
        if(CombatOwner != null)
            return CombatOwner.QueryHitedFrom(_hurt,_who);
            return true;
    }





}
