/*
 * Plain combat data: attack settings, an attack with a crit multiplier, a defence, and MCHurt,
 * which turns attack and defence into damage.
 */
using System;
using UnityEngine;


[Serializable] 
public class NCAttData{
    [Header("攻击力相关")]
    public NCATTMode CM;
    public float Point;
    public bool ForceCRT;
    [Header("Buff相关")]
    public string BuffInfo;
    public float  BuffFactor;
    public NCATT ATT{get{return new NCATT(Point,0);}}

}





[Serializable] 
public class NCATT{
    public float att;
    public float cmt;
    public NCATT(){}
    public NCATT(float _att, float _cmt)
    {
        att = _att;
        cmt = _cmt;
    }
    public float ATT{get{ return att * (1.0f + cmt); }}
}
[Serializable]
public class NCDenf{
    public float denf;
    public NCDenf(){
        denf = 0.0f;
    }
    public float DD{
        get{
            // Reduction grows with denf: 0 gives 0.05, 2000 gives 0.5, and it stays below 0.95.
            float _dd = 0.05f + 0.9f * denf / (2000.0f + denf);
            return _dd;
       }
    }
}
public  class MCHurt{
    public float HP;
    public bool IsCrt;
    public float HRH;
    public MCHurt(NCATT _att,NCDenf _denf){
        // For example, ATT 100 against denf 0 gives 95, then a random factor of 0.9 to 1.1 makes
        // it 85.5 to 104.5.
        HP = _att.ATT * (1-_denf.DD) * UnityEngine.Random.Range(0.9f,1.1f);
        // Any positive cmt marks the hit as critical.
        IsCrt = _att.cmt > 0;
    }
    public override string ToString()
    {
        if(!IsCrt)
            return HP.ToString();
        return HP.ToString();
    }
}
