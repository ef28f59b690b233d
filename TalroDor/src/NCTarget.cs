/*
 * An aim that is either a fixed position or a combat owner. Pos follows a live owner and caches
 * its position, so once the owner is lost or dead the last seen position is returned.
 */
using UnityEngine;


public class NCTarget{
    public NCTargetType TT;
    private ICombatOwner mOB;
    private Vector3 mPos;
    public NCTarget(){
        Set(Vector3.zero);
    }
    public NCTarget(ICombatOwner ob){
        Set(ob);
    }
    public NCTarget(Vector3 pos){
        Set(pos);
    }
    public Vector3 Pos{
        get{
            if(TT == NCTargetType.ttPosition)
                return mPos;
            // In target mode with no owner yet seen, this returns the cached position, which
            // starts as zero.
            if(mOB == null)
                return mPos;
            if(!mOB.OwerLived)
                return mPos;
            mPos = mOB.transform.position;
            return mPos;
        }
    }
    public bool AviableForOB{get{
            return mOB !=null && mOB.OwerLived;
        }}
    public ICombatOwner OB{get{
            if(AviableForOB)
                return mOB;
            return null;
        }}
    public void Set(ICombatOwner _ob){
        TT = NCTargetType.ttTarget;
        mOB = _ob;
    }
    public void Set(Vector3 _pos){
        TT = NCTargetType.ttPosition;
        mPos = _pos;
    }
    public Transform GetMount(NMountType _mt){
        if(TT == NCTargetType.ttTarget && AviableForOB){
            IMountOwner _mo = mOB as IMountOwner;
            // Returns a mount only when the live target also implements IMountOwner.
            return _mo.GetMount(_mt);
        }
        // Otherwise, every call creates a new empty GameObject under NSpriteRoot.ROOT at the
        // cached position.
        GameObject go = new GameObject("__mount__");
        go.transform.parent = NSpriteRoot.ROOT.transform;
        go.transform.position = mPos;
        go.transform.rotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go.transform;
    }


}
