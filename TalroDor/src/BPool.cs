using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Groups baskets by prefab. Each prefab gets its own "PoolOf_" child object under this pool.
/// </summary>
public class BPool : MonoBehaviour
{
	public	string			PoolTag = "Unit"; 
	public	float			CostodyDuration = 20f; 
	public	Dictionary<GameObject, BPGOBasket>	mBaskets = new Dictionary<GameObject, BPGOBasket>();

	/// <summary>
	/// Get T type instance in a POOL
	/// </summary>
	/// <returns>The create.</returns>
	/// <param name="_mod">Mod.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public	T	Create<T>(T _mod) where T : MonoBehaviour
	{
		// _new tells whether the copy was freshly instantiated or reused. Callers that don't need
		// it pass a throwaway.
		bool	dummy = false; 
		return	Create<T>(_mod, ref dummy); 
	}

	/// <summary>
	/// Get T type instance in a POOL
	/// </summary>
	/// <returns>The create.</returns>
	/// <param name="_mod">Mod.</param>
	/// <param name="_new">If set to <c>true</c> _new.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public	T	Create<T>(T _mod, ref bool _new)  where T : MonoBehaviour
	{
		if (_mod==null) {
			return null; 
		}

		// The prefab must carry T on its root object, because the component is looked up on the
		// returned copy.
		GameObject ob	= Create(_mod.gameObject, ref _new); 
		return ob.GetComponent<T>(); 
	}

	public	GameObject	Create(GameObject _mod)
	{
		bool	dummy = false; 
		return	Create(_mod, ref dummy); 
	}
	
	public	GameObject	Create(GameObject _mod, ref bool _new)
	{
		
		BPGOBasket	cacher	= null;
		// Baskets are keyed by the prefab object itself, so two prefabs with the same name still
		// get separate baskets.
		if (mBaskets.ContainsKey(_mod.gameObject)) {
			cacher	=	mBaskets[_mod.gameObject]; 
		} else {

			GameObject	go	= new GameObject("PoolOf_" + _mod.name); 
			go.transform.parent	= transform; 
			cacher				= go.AddComponent<BPGOBasket>(); 
			cacher.Mod			=	_mod.gameObject; 
			
			mBaskets.Add(_mod.gameObject, cacher); 
		}

		if (cacher!=null) {

			return	cacher.GetOne(ref _new); 
		}

		return	null; 

	}
	
}
