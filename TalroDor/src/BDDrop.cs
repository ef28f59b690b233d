/*
 * Holds a drop table parsed from an item list of id=count entries and a separate list of
 * percentages, and rolls it into a new BDItemGroup on each Drop call. Init runs from Start unless
 * it was already called, as AddDrop does. Init fills three arrays that share one index per entry.
 */
using UnityEngine;
using System.Collections.Generic;
using NL;

/// <summary>
/// 掉落，按物品列表与概率列表生成掉落物品组
/// </summary>
public class BDDrop : MonoBehaviour
{
    /// <summary>
    /// 掉落物品列表，格式为 id=count;
    /// </summary>
    public string ItemList;
    /// <summary>
    /// 掉落概率列表（百分比），以 ; 分隔
    /// </summary>
    public string FactorList;
    public bool Inited = false;

    /// <summary>
    /// Entry i has ID mItemIDs[i], base count mCounts[i] and chance mFactors[i]; mFactors can be
    /// shorter or longer than the others.
    /// </summary>
    protected int[] mItemIDs;
    protected int[] mCounts;
    protected int[] mFactors;

    void Start()
    {
        if (!Inited)
        {
            Init();
        }
    }

    public void Init()
    {
        DESDropString(ItemList, FactorList, out mItemIDs, out mCounts, out mFactors);
        Inited = true;
    }

    /// <summary>
    /// 计算一次掉落
    /// </summary>
    public BDItemGroup Drop()
    {
        BDItemGroup _group = new BDItemGroup();
        for (int i = 0; i < mItemIDs.Length; i++)
        {
            int _id = mItemIDs[i];
            if (_id <= 0)
            {
                continue;
            }

            float _factor = 1f;
            if (mFactors.Length > i)
            {
                // Percentages become fractions, e.g. 30 gives 0.3; an entry with no percentage
                // keeps 1.
                _factor = mFactors[i] / 100f;
            }

            int _count = 0;
            if (mCounts.Length > i)
            {
                _count = mCounts[i];
                // Scales the count by a random factor from 0.5 to 1.3 and truncates it: a base
                // count of 10 yields 5 to 13.
                _count = (int)(_count * Random.Range(0.5f, 1.3f));
            }

            if (_factor >= 1f)
            {
                // A chance of 100 percent or more is replaced by 99 before it is passed to
                // NLRandom.Bingo.
                _factor = 99f;
            }

            if (NLRandom.Bingo(_factor))
            {
                _group.AddItem(_id, _count);
            }
        }
        return _group;
    }

    /// <summary>
    /// 移除对象上所有的掉落
    /// </summary>
    public static void RemoveDrop(GameObject _obj)
    {
        if (_obj == null)
        {
            return;
        }

        BDDrop[] _drops = _obj.GetComponents<BDDrop>();
        if (_drops == null)
        {
            return;
        }

        foreach (BDDrop _drop in _drops)
        {
            Destroy(_drop);
        }
    }

    /// <summary>
    /// 为对象添加掉落
    /// </summary>
    public static BDDrop AddDrop(GameObject _obj, string _itemlist, string _factorlist)
    {
        if (_obj == null)
        {
            return null;
        }

        BDDrop _drop = _obj.AddComponent<BDDrop>();
        _drop.ItemList = _itemlist;
        _drop.FactorList = _factorlist;
        _drop.Init();
        return _drop;
    }

    /// <summary>
    /// 解析掉落字符串
    /// </summary>
    public static void DESDropString(string _itemlist, string _factorlist, out int[] _ID, out int[] _COUNT, out int[] _FACTOR)
    {
        if (string.IsNullOrEmpty(_itemlist))
        {
            _itemlist = string.Empty;
        }

        NLIni _ini = new NLIni(_itemlist, ';');
        KeyValuePair<string, nill>[] _pairs = _ini.AsArray;

        _ID = new int[_pairs.Length];
        _COUNT = new int[_pairs.Length];
        // Factors are parsed separately from the items, so their count need not match the item
        // count.
        _FACTOR = CCommon.StringTointList(_factorlist, ";", 0);

        for (int i = 0; i < _pairs.Length; i++)
        {
            int _id = 0;
            int _count = 0;
            // An ID that fails to parse stays 0, and Drop skips IDs of 0 or less.
            int.TryParse(_pairs[i].Key, out _id);
            _count = _pairs[i].Value.AsInt;
            _ID[i] = _id;
            _COUNT[i] = _count;
        }
    }
}
