/*
 * Keeps item counts keyed by item ID, with methods to add, set, subtract and compare them and to
 * convert the group to and from an id=count; string. Each ID holds one BDItem, so adding an ID
 * that is already present adds to its count instead of adding a new entry. Subtraction never takes
 * a count below zero and never removes an entry, so IDs at zero still show in Count, AsArry and
 * ToString. ToString and CreateFromStr use the same id=count; format.
 */
using UnityEngine;
using System.Collections.Generic;

public class BDItemGroup
{
    /// <summary>
    /// 添加物品后标记为新
    /// </summary>
    public bool NewItem = false;
    /// <summary>
    /// 仓库中的物品
    /// </summary>
    protected Dictionary<int, BDItem> mItems = new Dictionary<int, BDItem>();
    public BDItemGroup()
    {

    }


    /// <summary>
    /// 清理物品
    /// </summary>
    public void Clear()
    {
        mItems.Clear();
    }
    /// <summary>
    /// 设置物品 ， 这将会清理已经存在的物品数量
    /// </summary>
    public void SetItem(int _id, int _count)
    {
        if (mItems.ContainsKey(_id))
        {
            mItems[_id].count = _count;
        }
        else
        {
            BDItem _info = new BDItem(_id, _count);
            mItems.Add(_id, _info);
        }
    }

    /// <summary>
    /// 添加物品
    /// </summary>
    public void AddItem(int _id, int _count)
    {
        // Every AddItem overload sets NewItem; nothing in this class clears it.
        NewItem = true;
        if (mItems.ContainsKey(_id))
        {
            mItems[_id].count += _count;
        }
        else
        {
            BDItem _info = new BDItem(_id, _count);
            mItems.Add(_id, _info);
        }
    }

    /// <summary>
    /// 添加物品
    /// </summary>
    public void AddItem(BDItem _added)
    {
        NewItem = true;
        if (mItems.ContainsKey(_added.itemid))
        {
            mItems[_added.itemid].count += _added.count;
        }
        else
        {
            // A new BDItem is created rather than storing _added, so later changes to the caller's
            // object do not alter this group.
            BDItem _info = new BDItem(_added.itemid, _added.count);
            mItems.Add(_added.itemid, _info);
        }
    }
	
	public void AddItem(BDItemGroup _IG)
    {
        NewItem = true;
        foreach (BDItem _Item in _IG.AsArry)
        {
            this.AddItem(_Item);
        }
    }

    /// <summary>
    /// 添加道具，但是总数不会超过极限，这种做法与共用CD的做法一致
    /// </summary>
    public BDItemGroup AddItem(BDItemGroup _IG,int _Max)
    {
        NewItem = true;
        // _space is the room left; Max 10, holding 7, incoming 2+5 gives: take 2, then 1 of the 5,
        // leaving 4 in _IG.
        int _space = _Max - this.ALLCount;
        if (_space <= 0)
        {
            // With no room left nothing moves, and _IG comes back unchanged.
            return _IG;
        }

        BDItem[] _OTHER = _IG.AsArry;
        for (int i = 0; i < _OTHER.Length; i++)
        {
            // _OTHER holds the same BDItem objects as _IG, so ReduceItem(_OTHER[i]) sets that
            // object's count to zero; _space must be reduced before that call.
            if (_space >= _OTHER[i].count)
            {
                this.AddItem(_OTHER[i]);
                _space -= _OTHER[i].count;
                _IG.ReduceItem(_OTHER[i]);
            }
            else
            {
                // Only part of this entry fits; the rest stays in _IG, which is returned as the
                // leftover.
                this.AddItem(_OTHER[i].itemid, _space);
                _IG.ReduceItem(_OTHER[i].itemid, _space);
                _space = 0;
            }
            if (_space <= 0)
            {
                break;
            }
        }

        return _IG;
    }

    /// <summary>
    /// 减少物品
    /// </summary>
    public bool ReduceItem(int _ID, int _Count)
    {
        if (mItems.ContainsKey(_ID))
        {
            // A request larger than the held count fails without changing anything; a missing ID
            // also returns false.
            if (mItems[_ID].count >= _Count)
            {
                mItems[_ID].count -= _Count;
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// The results of the single-item reductions are ignored, so items that cannot be fully
    /// subtracted stay as they were while the others are reduced.
    /// </summary>
    public void ReduceItem(BDItemGroup _IG)
    {
        foreach (BDItem _Item in _IG.AsArry)
        {
            this.ReduceItem(_Item);
        }
    }

    /// <summary>
    /// 减少物品
    /// </summary>
    public bool ReduceItem(BDItem _Item)
    {
        if (mItems.ContainsKey(_Item.itemid))
        {
            if (mItems[_Item.itemid].count >= _Item.count)
            {
                mItems[_Item.itemid].count -= _Item.count;
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断当前的仓库可否兑换目标仓库
    /// </summary>
    public bool CanBuy(BDItemGroup _IG)
    {
        // Every item in _IG must be present here with at least its count; an ID missing here fails
        // even when _IG asks for 0 of it.
        foreach (BDItem _Item in _IG.AsArry)
        {
            if (this.mItems.ContainsKey(_Item.itemid))
            {
                if (this.mItems[_Item.itemid].count >= _Item.count)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 获取物品
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public BDItem GetItemByID(int _id)
    {
       if (mItems.ContainsKey(_id))
       {
           return mItems[_id];
       }
       return null;
    }

    /// <summary>
    /// 判断是否具有此物品（不关心数量）
    /// </summary>
    public bool HasItem(int _id)
    {
        BDItem _info = GetItemByID(_id);
        return _info != null;
    }

    /// <summary>
    /// 根据ID获取物品
    /// </summary>
    public BDItem this[int _id]
    {
        get
        {
            return GetItemByID(_id);
        }
    }

	/// <summary>
    /// 存储物品的种类,不关心数量
	/// </summary>
    public int Count
	{
		get {
			return mItems.Count;
		}
	}

    /// <summary>
    /// 物品的总数量
    /// </summary>
    public int ALLCount
    {
        get
        {
            int _count = 0;
            // Sums the counts across all IDs, e.g. {3:5, 4:2} gives 7, while Count gives 2.
            foreach (BDItem _item in mItems.Values)
            {
                _count += _item.count;
            }
            return _count;
        }
    }


    /// <summary>
    /// 获取物品数量
    /// </summary>
    public int GetItemCount(int _id)
    {
        BDItem _info = GetItemByID(_id);
        if (_info != null)
        {
            return _info.count;
        }
        return 0;
    }

    /// <summary>
    /// 获取物品数组
    /// </summary>
    public BDItem[] AsArry
    {
        get
        {
            // Returns a new array on each call, so callers can change the group while looping over
            // it; the BDItem objects inside are still shared with the group.
            BDItem[] _array = new BDItem[Count];
            mItems.Values.CopyTo(_array,0);
            return _array;
        }
    }
	
	/// <summary>
    /// 将物品组转换为字符串，格式为 id=count;
	/// </summary>
    public override string ToString()
    {
        string _sem = string.Empty;
        foreach (BDItem _Item in mItems.Values)
        {
            _sem += string.Format("{0}={1};", _Item.itemid, _Item.count);
        }
        return _sem;
    }

    public static BDItemGroup CreateFromStr(string _itemlist, char _split = ';')
    {
        BDItemGroup _IG = new BDItemGroup();
        if (string.IsNullOrEmpty(_itemlist))
        {
            return _IG;
        }

        string[] _sems = _itemlist.Split(_split);
        for (int i = 0; i < _sems.Length; i++)
        {
            int _id = 0;
            int _count = 0;
            int _index = _sems[i].IndexOf('=');
            // Entries without '=' or with nothing before it are skipped; '3=5;;4=x' yields item 3
            // with 5 and item 4 with 0, since a failed count parse leaves 0.
            if (_index > 0)
            {
                string _key = _sems[i].Substring(0, _index);
                string _val = _sems[i].Substring(_index + 1, _sems[i].Length - _index - 1);
                int.TryParse(_key, out _id);
                int.TryParse(_val, out _count);
            }

            // Repeated IDs add up through AddItem, e.g. '3=1;3=2' gives 3 of item 3.
            if (_id > 0)
            {
                _IG.AddItem(_id, _count);
            }
        }
        return _IG;
    }
}
