/*
 * Models each stat as a point plus a fractional factor (NCAnnex). NCAnnexs holds a set of these
 * keyed by type, parsed from text such as "att=10;crt=5,0.1". NCProperty combines a base set with
 * removable bonus groups: Add stores a group under a new id, and Add and Remove each call Refresh.
 * Refresh re-sums every group into mAdd and raises the change event. Reading a stat applies Value
 * to base plus bonus, and types above etExtend become derived values by fixed formulas.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NL;

[Serializable]
public struct NCAnnex{
    public float Point;
    public float Factor;
    public NCAnnex(float p,float f){
        Point = p;
        Factor = f;
    }
    public float Value{get{
            // Scales the point by one plus the factor, so point 100 with factor 0.2 gives 120.
            return Point * (1 + Factor);
        }}
    public override string ToString ()
    {
        return string.Format ("{0},{1}",Point,Factor);
    }
    /// <summary>
    /// Reads "point,factor", with missing or bad parts becoming 0. For example, "50" gives (50,0).
    /// </summary>
    public static implicit operator NCAnnex(string annex){
        string[] sp = annex.Split(new char[]{','});
        float pp = 0,ff = 0;
        if(sp.Length > 0){
            float.TryParse(sp[0],out pp);}
        if(sp.Length > 1){
            float.TryParse(sp[1],out ff);}
        return new NCAnnex( pp,ff);
    }
    public static implicit operator NCAnnex(float p){
        return new NCAnnex( p,0);
        }
    /// <summary>
    /// Converting to float yields Value, not Point.
    /// </summary>
    public static implicit operator float(NCAnnex AX){
            return AX.Value;
        }
    public static NCAnnex Enmpty{get{return new NCAnnex();}}
    /// <summary>
    /// Points and factors add separately, so factors stack additively. For example, (100,0.2) +
    /// (20,0.3) gives (120,0.5), whose value is 180.
    /// </summary>
    public static NCAnnex operator+ (NCAnnex A,NCAnnex B)
    {
        NCAnnex _final = new NCAnnex();
        _final.Point = A.Point + B.Point;
        _final.Factor = A.Factor + B.Factor;
        return _final;
    }
    public static NCAnnex NewPoint(float p){
        NCAnnex _a = new NCAnnex();
        _a.Point = p;
        _a.Factor =0;
        return _a;
    }
    public static NCAnnex NewFactor(float f){
        NCAnnex _a = new NCAnnex();
        _a.Point = 0;
        _a.Factor = f;
        return _a;
    }

    /// <summary>
    /// Matching ignores case, and unknown names map to atNULL.
    /// </summary>
    public static NCAnnexType StrToAT(string _s){
        switch(_s.ToLower()){
            case "ms": return NCAnnexType.ms;
            case "hs": return NCAnnexType.hs;
            case "hp": return NCAnnexType.hp;
            case "rehp": return NCAnnexType.rehp;
            case "ep": return NCAnnexType.ep;
            case "rep": return NCAnnexType.rep;

            case "att": return NCAnnexType.att;
            case "crt": return NCAnnexType.crt;
            case "cmt": return NCAnnexType.cmt;
            case "hrh": return NCAnnexType.hrh;
            case "denf": return NCAnnexType.denf;
            case "dodg": return NCAnnexType.dodg;
            case "brier": return NCAnnexType.brier;
            case "mf": return NCAnnexType.mf;
            case "lhp": return NCAnnexType.lhp;


        }
        return NCAnnexType.atNULL;
    }
}
[Serializable]
public class NCAnnexs{
    private Dictionary<NCAnnexType,NCAnnex> mAnnexs = new Dictionary<NCAnnexType,NCAnnex>() ;
    /// <summary>
    /// All NCProperty ids come from this one static counter, starting above 16711680. That keeps
    /// them positive, which the BuffID &gt; 0 check in NCBuff depends on.
    /// </summary>
    public static int mNowNewID = 16711680;
    public static int NEWID{
        get{
            return ++mNowNewID;
        }
    }
    public NCAnnexs(){

    }
    public NCAnnexs(NCAnnexType t,float p,float f){
        this[t] = new NCAnnex(p,f);
    }
    public NCAnnexs(string axstr){
        if(string.IsNullOrEmpty(axstr))
            return;
        axstr = axstr.Replace("\"",string.Empty);
        string[] strs = axstr.Split(new char[]{';'});
        foreach(string _sub in strs){
            nill _tt, _axx;
            NLString.LeftAndRight(_sub,"=",out _tt,out _axx);
            NCAnnexType _axt = NCAnnexType.atNULL;
            int r = 0;
            // A numeric key is cast straight to the enum, so text written by ToString reads back.
            if(int.TryParse(_tt.AsString,out r))
                _axt = (NCAnnexType)r;
            else
                _axt = NCAnnex.StrToAT(_tt.AsString);

            // Only types ordered after atNULL are kept. A repeated type is summed, so
            // "att=10;att=5,0.1" gives att (15,0.1).
            if(_axt > NCAnnexType.atNULL)
            {
                NCAnnex _ax = (NCAnnex)_axx.AsString;
                if(mAnnexs.ContainsKey(_axt))
                    mAnnexs[_axt] = mAnnexs[_axt] + _ax;
                else
                    mAnnexs.Add(_axt,_ax);
            }
        }
    }
    public override string ToString(){
        NLIni ini = new NLIni();
        foreach(NCAnnexType t in mAnnexs.Keys)
            ini[((int)t).ToString()] = mAnnexs[t].ToString();
        return ini.ToString(';');

    }
    /// <summary>
    /// Reading an absent type returns a zero annex without storing it. Writing adds or replaces.
    /// </summary>
    public NCAnnex this[NCAnnexType t]{
        get{
            if(mAnnexs.ContainsKey(t))
                return mAnnexs[t];
            return NCAnnex.Enmpty;
        }
        set{
            if(mAnnexs.ContainsKey(t))
                mAnnexs[t] = value;
            else
                mAnnexs.Add(t,value);
        }
    }
    public void Clear() {
            if(mAnnexs!=null)
        mAnnexs.Clear();
        else
            mAnnexs = new Dictionary<NCAnnexType, NCAnnex>();
    }
    public void Clear(NCAnnexType t)
    {
        if(mAnnexs.ContainsKey(t))
            mAnnexs.Remove(t);
    }
    public static NCAnnexs operator+ (NCAnnexs A,NCAnnexs B){
        NCAnnexs AX=new NCAnnexs();
        // Visits every enum value, so the result has an entry for each type, zero where neither
        // side had one.
        foreach (NCAnnexType _type in Enum.GetValues(typeof(NCAnnexType)))
            AX[_type] = A[_type] + B[_type];
        return AX;
    }
}

public class NCProperty : MonoBehaviour
{
    protected MCPropertyEvent mEvent;
    protected NCAnnexs Base = new NCAnnexs();
    protected Dictionary<int,NCAnnexs> Group = new Dictionary<int,NCAnnexs>() ;
    /// <summary>
    /// Holds the sum of all groups as of the last Refresh.
    /// </summary>
    protected NCAnnexs mAdd = new NCAnnexs();
    public void SetEvent(MCPropertyEvent _event){
        mEvent = _event;
    }
    public void Clear (){
        // A new base, not Base.Clear(): the old one may be a set its caller shares.
        Base = new NCAnnexs();
        mAdd.Clear();
        Group.Clear();
    }
    public void Init(NCAnnexs _base){
        Clear();
        // The given set becomes Base itself, so later changes made through the caller's reference
        // show up here.
        Base = _base;
    }
    public void Init(string _s){
        Clear();
        Base = new NCAnnexs(_s);
    }
    /// <summary>
    /// Types above etExtend are derived values; all others are base plus buff bonuses.
    /// </summary>
    public float this[NCAnnexType T]{
        get{
            if(T > NCAnnexType.etExtend){
                return GetExtend(T);
            }
            float _result = (Base[T] + mAdd[T]).Value;
            // For example, a point of -1000 with no factor reads as 0.
            if(_result < -999)
                _result = 0;
            return _result;
            }
    }
    float GetExtend(NCAnnexType T)
    {
        float _final = 0;
        switch(T){
            case NCAnnexType.MS:
                _final = this[NCAnnexType.ms];
                // ms 30 gives 3, and any result is held between 0.2 and 10.
                return Mathf.Clamp(0.1f*_final,0.2f,10);
            case NCAnnexType.CYC:{
                // With hs 0, the input is 100 and the result is 5 - 500/150 ≈ 1.67. Raising hs
                // pushes the result toward 0.
                _final = this[NCAnnexType.hs] + 100;
                _final= 5.0f - 5.0f*_final/(50.0f+_final);
                return _final;
            }
            case NCAnnexType.HP:
                _final = this[NCAnnexType.hp];
                return _final;
            case NCAnnexType.REHP:
                _final = this[NCAnnexType.rehp];
                return _final;
            case NCAnnexType.EP:
                _final = this[NCAnnexType.ep];
                return _final;
            case NCAnnexType.REP:
                _final = this[NCAnnexType.rep];
                return _final;
            case NCAnnexType.ATT:
                _final = this[NCAnnexType.att];
                return _final;
            case NCAnnexType.CRT:
                _final = Mathf.Max(0,this[NCAnnexType.crt]);
                // crt 500 gives 0.01 + 0.5 = 0.51. Negative crt is floored to 0 first, so the
                // minimum is 0.01.
                _final = 0.01f + _final/(500.0f + _final);
                return _final;
            case NCAnnexType.CMT:
                _final = this[NCAnnexType.cmt] + 0.5f;
                return _final;
            case NCAnnexType.HRH:
                _final = this[NCAnnexType.hrh];
                // hrh 500 gives 0.15.
                _final = 0.3f* _final/(500.0f + _final);
                return _final;
            case NCAnnexType.DD:
                _final = this[NCAnnexType.denf];
                // Same curve as NCDenf.DD, so 2000 gives 0.5.
                _final = 0.05f+0.9f*_final/(2000.0f+_final);
                return _final;
            case NCAnnexType.DG:
                _final = this[NCAnnexType.dodg];
                // dodg 1000 gives 0.42.
                _final = 0.02f+0.8f*_final/(1000.0f+_final);
                return _final;
            case NCAnnexType.BR:
                _final = this[NCAnnexType.brier];
                // brier 1000 gives 2.5.
                _final = 5.0f*_final/(1000.0f+_final);
                return _final;
        }
        return 0;
    }
    public NCATT GenrateATT(){
        // Uses the att stat with a zero crit multiplier.
        return new NCATT(GetExtend(NCAnnexType.ATT),0);
    }
    public NCDenf GenrateDenf(){
        return new NCDenf();
    }
    public  void Refresh(){
        // Rebuilding from empty means a removed group leaves no trace. Each += replaces mAdd with
        // a new set built by operator+.
        mAdd.Clear();
        foreach( NCAnnexs _a in Group.Values)
            mAdd+=_a;
        if(mEvent != null)
            mEvent();
    }
    public int Add(NCAnnexs P){
        int _id = NCAnnexs.NEWID;
        Group.Add(_id,P);
        Refresh();
        return _id;
    }
    public int Add(NCAnnexType t,float point ,float factor){
        NCAnnexs _a = new NCAnnexs();
        _a[t] = new NCAnnex(point,factor);
        return Add(_a);
    }
    public int Add(string _buff)
    {
        NCAnnexs _a = new NCAnnexs(_buff);
        return Add(_a);
    }
    public void Remove(int ID)
    {
        if(Group.ContainsKey(ID))
        {
            Group.Remove(ID);
            Refresh();
        }
    }
    public void Remove(NCAnnexType t)
    {
        // Affects only the cached sum. The next Refresh restores the type from the groups.
        mAdd.Clear(t);
    }

    public override string ToString ()
    {
        // Shows only the base set, not the bonuses.
        return Base.ToString();
    }
}
