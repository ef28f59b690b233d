/*
 * Steps linearly from F to T over D seconds, advanced by the elapsed time given to each Lerp call.
 */
using UnityEngine;


public class NMLerper{
    public float F,T,D;
    protected float p;
    public NMLerper(){
        Reset(0,0,0);
    }
    public NMLerper(float from,float to,float duration){
        Reset(from,to,duration);
    }
    public void Reset(float from,float to,float duration){
        F = from;
        T = to;
        // Durations below 0.01 are raised to 0.01, so the division in Lerp never uses zero.
        D = Mathf.Max(0.01f,duration);
        p = 0;
    }
    public float Lerp(float _dt){
        if(p >= 1.0f)
            return T;
        // For example, D 2 and _dt 0.5 advance p by 0.25.
        p +=(_dt/D);
        p = Mathf.Clamp01(p);
        return F+(T-F)*p;
    }
}
