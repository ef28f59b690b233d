/*
 * Passes IMountOwner mount lookups to an NMount's enum indexer; Mount must be assigned first.
 */
using UnityEngine;

public class NMountOwner : IMountOwner
{
    public NMount Mount;
    public NMountOwner()
    { }

    public Transform GetMount(NMountType _mt)
    {
        return Mount[_mt];
    }
}
