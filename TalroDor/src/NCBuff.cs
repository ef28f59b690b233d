/*
 * Adds its Buff text to the parent NCProperty as a bonus group on Start. After Life seconds it
 * removes that group and destroys its own GameObject.
 */
using UnityEngine;



public class NCBuff : MonoBehaviour {
    public string Buff;
    public float Life;
    protected NCProperty Owner;

    [Header("runtime")]
    public int BuffID;
    void Start(){
        Owner = GetComponentInParent<NCProperty>();
        // Without a parent NCProperty, no bonus is added and Over is never scheduled.
        if(Owner == null)
            return;
        BuffID = Owner.Add(Buff);
        Invoke("Over",Life);
    }
    protected void Over(){
        if(Owner != null && BuffID > 0)
            Owner.Remove(BuffID);
        GameObject.Destroy(gameObject);
    }
}
