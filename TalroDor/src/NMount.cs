/*
 * Holds named mount transforms and returns them by NMountType or by name; enum lookups use the
 * enum's name as the key, so both indexers reach the same entries.
 */
using UnityEngine;

/// <summary>
/// 挂点组件，包含所有挂点
/// </summary>
[AddComponentMenu("NFrame/NMount/NMount")]
public class NMount : MonoBehaviour {
    [HideInInspector]
    [SerializeField]
    public NLDictinary Mounts = new NLDictinary();

    public Transform this[NMountType _type]
    {
        get
        {
            if (Mounts.Has(_type.ToString()))
            {
                return (Transform)Mounts[_type.ToString()];
            }
            return null;
        }
    }

    public Transform this[string _mountname]
    {
        get
        {
            if (Mounts.Has(_mountname))
            {
                return (Transform)Mounts[_mountname];
            }
            return null;
        }
    }

    public void AddMountItem(NMountType _Type, GameObject _Obj)
    {
        // Mount and Item are set right after AddComponent, before the new NMItem's Start reads
        // them.
        NMItem _Item = gameObject.AddComponent<NMItem>();
        _Item.Mount = _Type;
        _Item.Item = _Obj;
    }
}
