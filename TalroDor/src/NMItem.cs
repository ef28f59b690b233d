/*
 * Keeps a GameObject on one mount point of the sibling NMount. Awake fetches the NMount, and Start
 * resolves the mount transform once and activates the item. After that, LateUpdate copies the
 * mount's position and rotation onto the item every frame.
 */
using UnityEngine;

/// <summary>
/// 标志这个组件用于挂载道具
/// </summary>
[RequireComponent(typeof(NMount))]
[AddComponentMenu("NFrame/NMount/NMItem")]
public class NMItem : MonoBehaviour {
    public NMountType Mount;
    public GameObject Item;
    protected Transform MountedTransform;
    protected NMount Owner;
	void Awake () {
        Owner = GetComponent<NMount>();
	}
	// Use this for initialization
	void Start () {
		if(Owner == null)
		{
			return;
		}
		MountedTransform = Owner[Mount];
        Repos();
        if (Item != null && !Item.activeInHierarchy)
        {
            Item.SetActive(true);
        }
	}

    void LateUpdate()
    {
        Repos();
    }

    /// <summary>
    /// 设置挂载物体的位置，方向
    /// </summary>
    void Repos()
    {
		if (MountedTransform == null || Item == null) 
		{
			return;
		}
        Item.transform.position = MountedTransform.position;
        Item.transform.rotation = MountedTransform.rotation;
    }
}
