/*
 * Any 2D trigger entering this object disables it and resets its position to the origin.
 */
using UnityEngine;

namespace TalroDor.GeometryJump
{
	public class ObstacleDestroyer : MonoBehaviour {
		void OnTriggerEnter2D(Collider2D other)
		{
			gameObject.SetActive (false);
			transform.position = Vector3.zero;
		}
	}
}
