/*
 * Carries one web call's function name, parameters, callback and owning GameObject. The
 * parameterized constructor gives each request a fresh id from a counter shared by all requests.
 */
using UnityEngine;


public class ICWebRequester {
    public int WRID;
    public string Function;
    public string[] Params;
    public ICWebCallBack OnLoaded;
    public GameObject Owner;
    public string FullURL;
    static int REQUESTNO = 9000;
    public ICWebRequester(){}
    public ICWebRequester(string _function,ICWebCallBack _onloaded,GameObject _owner,params string[] _params){
        // The static counter starts at 9000 and is pre-incremented, so the first request gets
        // 9001. The parameterless constructor leaves WRID at 0.
        WRID = ++REQUESTNO;
        Function = _function;
        OnLoaded = _onloaded;
        Owner    = _owner;
        Params   = _params;
    }
    /// <summary>
    /// With no callback there is nothing to deliver, so this returns true. Otherwise an owner that
    /// is destroyed or inactive stops the request.
    /// </summary>
    public bool NeedToContinue{
        get{
            if(OnLoaded == null)
                return true;
            if(Owner == null || !Owner.activeInHierarchy)
                return false;
            return true;
        }
    }
    public override string ToString ()
    {
        return string.Format ("WebRequester:{0}:\t{1}", WRID, Function);
    }
}
