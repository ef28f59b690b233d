/*
 * Generic keyed table of rows deserialized from ini data. The base reader calls BeforeRead and
 * then OnReadRow for each row. Each valid row is normalized, handed to OnSerial, and stored both
 * by key and in insertion order for index lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class BCInfo<T> : BCInfoReader where T : IFRoot, new() 
{
	protected Dictionary<string, T> mList		=	new Dictionary<string, T>(); 
	protected List<string>			mKeyList	=	new List<string>(); 
	
	public	int		Count{
		get{
			return	mList.Count; 
		}
	}
	
	
	protected	override	void	BeforeRead(bool _clean)
	{
		if (_clean) {
			mList.Clear(); 
			mKeyList.Clear(); 
		}
	}
	
	protected	override	bool	OnReadRow(string _key, NL.NLIni _ini)
	{
		if (string.IsNullOrEmpty(_key))		return	false; 
		// Empty or repeated keys are rejected, so the first row read for a key wins.
		if (mList.ContainsKey(_key) || mKeyList.Contains(_key))	return	false; 
		
		var	_t	=	NL.NLSerialer.DeSerial<T>(_ini); 
		if (_t == null)		return	false;
		_t.Normalize(); 
		
		OnSerial(_ini, _t); 
		
		mList.Add(_key, _t); 
		mKeyList.Add(_key); 
		
		return	true; 
	}

	public	void	Add(string _key, T _t)
	{
		mList.Add(_key, _t); 
		mKeyList.Add(_key); 
	}
	
	protected	virtual	void	OnSerial(NL.NLIni _ini, T	t)
	{
	}
	
	public	T	this[string _key]
	{
		get{
			
			if (!string.IsNullOrEmpty(_key) && mList.ContainsKey(_key)) {
				return	mList[_key]; 
			}
			return	null; 
		}
	}
	
	public	T	this[int index]
	{
		get{
			
			string	_key	=	mKeyList[index]; 
			return	mList[_key]; 
		}
	}

	public	T[]	ToArray()
	{
		T[]	_ts	=	new T[Count]; 
		// The order follows the dictionary's values rather than mKeyList, so it may differ from
		// the order used by the int indexer.
		mList.Values.CopyTo(_ts, 0);
		return	_ts; 
	}

}
