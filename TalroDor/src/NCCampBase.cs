/*
 * Defines camps and the shared base for combat colliders. NCamp decides whether two camps are
 * friends. NCBase finds its combat owner through an IOwerRequest on itself or a parent, forces its
 * collider into trigger mode, and gives subclasses the rule for whether two colliders may fight.
 */
using UnityEngine;


public static class NCamp {
    public enum CampType{
        ctNaan,
        ctSand,
        ctEnemy = 3
    }
    public static bool CampFriend(CampType p1, CampType p2){
        // Only ctSand and ctEnemy can be friends, and only with the same camp. So (ctNaan, ctNaan)
        // gives false.
        return (p1==CampType.ctSand || p1 == CampType.ctEnemy) && p1 == p2;
    }
    public static bool CampFriend(ICombatOwner _u1,ICombatOwner _u2){
        // Null on either side means not friends.
        if(_u1 == null || _u2 == null)
            return false;
        return CampFriend(_u1.OwerCamp,_u2.OwerCamp);
    }

}

[RequireComponent(typeof(Collider))]
public class NCBase : MonoBehaviour {
    protected IOwerRequest mOwerRequest;
    protected Collider mCollider;
    /// <summary>
    /// Looked up on every access, so it follows whatever owner the IOwerRequest reports at that
    /// moment.
    /// </summary>
    public ICombatOwner CombatOwner{
        get{
            if(mOwerRequest != null)
                return mOwerRequest.GetOwer();
            return null;
        }
    }
    public NCamp.CampType OwnerCamp{
        get{
            if(CombatOwner!=null)
                return CombatOwner.OwerCamp;
            return NCamp.CampType.ctNaan;
        }
    }
    protected virtual void Awake(){
        mCollider = GetComponent<Collider>();
        if(mCollider!=null)
            mCollider.isTrigger = true;
        mOwerRequest = GetComponentInParent<IOwerRequest>();
    }
    public bool Opened{
        set{
            if(mCollider!=null)
                mCollider.enabled = value;
        }
        get{
            if(mCollider!=null)
                return mCollider.enabled;
            return false;
        }
    }
    /// <summary>
    /// Colliders of the same owner never fight, and neither do friendly camps. Two ownerless
    /// colliders default to ctNaan, so they may fight.
    /// </summary>
    protected  bool CanCombatWith(NCBase _other){
        if(CombatOwner != null && CombatOwner == _other.CombatOwner)
           return false;

        if(NCamp.CampFriend(_other.OwnerCamp,OwnerCamp))
            return false;

        return true;
    }
    public virtual bool QueryCombat(MCHurt _hurt,ICombatOwner _who){
        return true;
    }
}
