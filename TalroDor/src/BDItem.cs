/*
 * Pairs an item ID with a count and looks up its BDItemInfo through the BDepot singleton by the ID
 * as a string, returning null when no depot instance exists.
 */
using UnityEngine;

/// <summary>
/// 物品
/// </summary>
[System.Serializable]
public class BDItem:IFRoot
{
    /// <summary>
    /// 物品ID
    /// </summary>
    public int itemid;
    /// <summary>
    /// 物品数量
    /// </summary>
    public int count;

    public BDItem(int _id, int _count)
    {
        this.itemid = _id;
        this.count = _count;
    }

    public BDItemInfo Info
    {
        get
        {
            if (BDepot.s_Instance != null)
            {
                return BDepot.s_Instance.GetItemInfoById(itemid.ToString());
            }
            return null;
        }
    }
}
