/*
 * Stores names paired with Unity objects in two parallel serialized lists. Each lookup scans Keys
 * for the name and uses the same index into Values. Entries are removed at once with Remove, or
 * marked with SignToDelete and removed together later by FlushDelete.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class NLDictinary
{
    [HideInInspector]
    [SerializeField]
    List<string> Keys = new List<string>();
    [HideInInspector]
    [SerializeField]
    List<UnityEngine.Object> Values = new List<UnityEngine.Object>();
    [HideInInspector]
    public List<int> DeltedSingn = new List<int>();
    public NLDictinary()
    {

    }

	public List<string> Names { get { return Keys; } }
	public List<UnityEngine.Object> Items { get { return Values; } }
    public int Count { get { return Keys.Count; } }
    /// <summary>
    /// Reading a missing name gives null, the same as a stored null. Writing a missing name goes
    /// through Add, so a null or empty name is silently dropped.
    /// </summary>
    public UnityEngine.Object this[string _name]
    {
        get
        {
            int _i = IndexOf(_name);
            if (_i >= 0)
            {
                return Values[_i];
            }
            else
            {
                return null;
            }
        }
        set
        {
            int _i = IndexOf(_name);
            if (_i >= 0)
            {
                Values[_i] = value;
            }
            else
            {
                Add(_name, value);
            }
        }
    }
    public UnityEngine.Object[] GetArray()
    {
        UnityEngine.Object[] _ub = new UnityEngine.Object[Values.Count];
        Values.CopyTo(_ub);
        return _ub;
    }
    public int IndexOf(string _name)
    {
        return Keys.IndexOf(_name);
    }
    public bool Has(string _name)
    {
        return Keys.Contains(_name);
    }
    public bool HasValue(UnityEngine.Object _t)
    {
        return Values.Contains(_t);
    }
    /// <summary>
    /// Null or empty names and names already present are ignored, so an existing value changes only
    /// through the indexer.
    /// </summary>
    public void Add(string _name, UnityEngine.Object _item)
    {
        if (String.IsNullOrEmpty(_name))
        { return; }
        if (Keys.Contains(_name))
        { return; }
        Keys.Add(_name);
        Values.Add(_item);
    }
    public void Remove(string _name)
    {
        int _i = IndexOf(_name);
        if (_i >= 0)
        {
            Keys.RemoveAt(_i);
            Values.RemoveAt(_i);
        }
    }
    /// <summary>
    /// Only records the index, once however often the name is marked. Nothing is removed until
    /// FlushDelete runs.
    /// </summary>
    public void SignToDelete(string _name)
    {
        int _i = IndexOf(_name);
        if (_i >= 0 && !DeltedSingn.Contains(_i))
        {
            DeltedSingn.Add(_i);
        }
    }
    public void FlushDelete()
    {
        // Removing the highest index first keeps the lower recorded indices on their entries:
        // marks {1, 3} remove 3, then 1. The indices are those from marking time, so Keys must not
        // change in between.
        DeltedSingn.Sort((a, b) => b.CompareTo(a));
        foreach (int _i in DeltedSingn)
        {
            Keys.RemoveAt(_i);
            Values.RemoveAt(_i);
        }
        DeltedSingn.Clear();
    }
}
