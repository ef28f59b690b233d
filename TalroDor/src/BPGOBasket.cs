/*
 * Pool for one prefab. GetOne reuses a deactivated instance or clones Mod. The BPListener on each
 * clone reports deactivation back through OneDead, and a timed coroutine destroys surplus dead
 * instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BPGOBasket : MonoBehaviour
{
	public GameObject   Mod;
	public List<GameObject>		mLives = new List<GameObject>();
	public List<GameObject>		mDeads = new List<GameObject>();

	public GameObject	GetOne(ref bool _new)
	{
		GameObject cache = null;

		// Reuse begins only when more than five instances are dead, so up to five stay parked. A
		// destroyed entry is dropped and a fresh clone is made.
		if (mDeads.Count > 5) {

			_new	=	false;
			cache	=	mDeads[0]; 

			if (cache!=null) {
				mLives.Add(cache); 
				mDeads.RemoveAt(0); 
				cache.SetActive(true);
				return cache;
			} else {
				mDeads.RemoveAt(0);
			}

		}

		_new	=	true;
		cache = Instantiate(Mod);
		cache.AddComponent<BPListener>().Owner = this; 
		
		if (!cache.gameObject.activeSelf) {
			cache.SetActive(true);
		}
		
		mLives.Add(cache); 
		return	cache;
		
	}
	
	public void	OneDead(GameObject _ob)
	{
		if (mLives.Contains(_ob)) {
			mDeads.Add(_ob); mLives.Remove(_ob); 
		}
	}

	/// <summary>
	/// 定时清空死亡池，以避免长期积累。
	/// </summary>
	/// <returns>The runner.</returns>
	public	float	CostodyDuration = 10f;
	void	Start()	{	StartCoroutine(CostodayRunner());	}
	IEnumerator	CostodayRunner()
	{
		while (true) {

			yield return new WaitForSeconds(CostodyDuration);

            // Trims the dead list down to 20 entries, oldest first.
            while (mDeads.Count > 20) {
			    Destroy(mDeads[0]); 
				mDeads.RemoveAt(0);
			}

		}

	}



}

public class BPListener : MonoBehaviour
{
	public BPGOBasket	Owner;	// belong to, or will take to

	void	OnDisable()
	{
		if (Owner!=null) {
			Owner.OneDead(gameObject); 
		}
	}
	
}
