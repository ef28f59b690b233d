/*
 * Effect subclass that adds nothing to NSEFF; NSEFF_OwnerMaterial builds on it.
 */
using UnityEngine;

public class NSEFF_Owner : NSEFF
{
    public NSEFF_Owner() : base()
    {

    }
}
