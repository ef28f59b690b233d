/*
 * Drives a float property on the owner's renderer material: OnLive sets it to To, and OnDead sets
 * it back to From. Reading Renderer.material gives that renderer its own material instance, so
 * other objects sharing the material stay unchanged.
 */
using UnityEngine;

public class NSEFF_OwnerMaterial : NSEFF_Owner
{
    public string ParamName;
    public float From;
    public float To;
    private float _OldValue;
    protected Material mMat;
    public NSEFF_OwnerMaterial()
        : base()
    {

    }

    protected override void OnLive()
    {
        base.OnLive();
        if (mOwer != null && mOwer.GetRender() != null)
        {
            mMat = mOwer.GetRender().material;
        }
        if (mMat == null)
        {
            return;
        }
        mMat.SetFloat(ParamName, To);
    }

    protected override void OnDead()
    {
        base.OnDead();
        // Fetched again here in case OnLive found no owner or renderer.
        if (mMat == null)
        {
            if (mOwer != null && mOwer.GetRender() != null)
            {
                mMat = mOwer.GetRender().material;
            }
        }
        if (mMat == null)
        {
            return;
        }
        mMat.SetFloat(ParamName, From);
    }
}
