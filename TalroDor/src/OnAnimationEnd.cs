/*
 * Logs a fixed debug message whenever OnanimationEnd is called.
 */
using UnityEngine;

public class OnAnimationEnd : MonoBehaviour
{
	public void OnanimationEnd()
	{
		Debug.Log("jump end");
	}
}
