/*
 * Singleton registry that maps tag strings to BPool children and creates a pool under this object
 * the first time a tag is requested.
 */
using UnityEngine;
using System.Collections.Generic;


public class BPoolMan : MonoBehaviour
{
	public	static	BPoolMan	POOL;

	public Dictionary<string, BPool>	Pools = new Dictionary<string, BPool>();  

	void Awake()
	{
		POOL	= this; 
	}

	public BPool this[string tag]
	{
		get
		{
			if (Pools.ContainsKey(tag) && Pools[tag]!=null) {
				return	Pools[tag]; 
			}
		
			return	CreatePool(tag); 
		}
	}
	
	protected	BPool	CreatePool(string tag)
	{	
		if (Pools.ContainsKey(tag) && Pools[tag]!=null) {
			return Pools[tag]; 
		}

		GameObject pp	= new GameObject("POOL_" + tag);  
		pp.transform.parent	= transform;
		
		BPool pool	= pp.AddComponent<BPool>(); 
		pool.PoolTag = tag; 

		// A tag whose stored pool is null or destroyed is overwritten rather than added, which
		// avoids a duplicate-key exception.
		if (Pools.ContainsKey(tag)) {
			Pools[tag] = pool; 
		} else {
			Pools.Add(tag, pool); 
		}
		
		return pool;
	}
}
