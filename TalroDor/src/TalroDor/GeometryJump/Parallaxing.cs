/*
 * Shifts this layer sideways each frame against the camera's movement, eased by smoothing. When
 * looping, it also recycles its child sprites into an endless strip. Start records the camera
 * position and collects the renderer children sorted left to right. Update sends the leftmost part
 * past the rightmost once that part is behind the camera and off-screen.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

namespace TalroDor.GeometryJump
{
	public class Parallaxing : MonoBehaviorHelper
	{
		public Vector2 speed = new Vector2(10f, 10f);

		public Vector2 direction = new Vector2(-1f, 0f);

		public bool isLooping;

		private List<Transform> backgroundPart = null;

		private Vector3 previousCamPos;

		public float smoothing = 1f; 

		private void Start()
		{
			previousCamPos = cam.transform.position;
			if (isLooping)
			{
				backgroundPart = new List<Transform>();
				for (int i = 0; i < this.transform.childCount; i++)
				{
					Transform child = this.transform.GetChild(i);
					if (child.GetComponent<Renderer>() != null)
					{
						backgroundPart.Add(child);
					}
				}

				// Update relies on this order: the first element is the leftmost part and the last
				// is the rightmost.
				backgroundPart = backgroundPart.OrderBy(t => t.position.x).ToList();
			}
		}

		private void Update()
		{
			// If the camera moves right by 0.01, _deltaX is -1, so the layer targets one unit to
			// the left. Lerp covers only smoothing*deltaTime of that gap per frame.
			float _deltaX = (previousCamPos.x - cam.transform.position.x) * 100f;
			float _newX = transform.position.x + _deltaX;
			Vector3 _newPos = new Vector3(_newX,transform.position.y,transform.position.z);
			transform.position = Vector3.Lerp(transform.position,_newPos,smoothing * Time.deltaTime);

			if (isLooping)
			{
				Transform _firstPart = backgroundPart.FirstOrDefault();
				if (_firstPart != null)
				{
					if (_firstPart.position.x < cam.transform.position.x)
					{
						if (!_firstPart.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
						{
							float _cameraHeight = 2f * cam.orthographicSize;
							Transform _lastPart = backgroundPart.LastOrDefault();
							Vector3 _lastPosition = _lastPart.transform.position;
							Vector3 _lastSize = (_lastPart.GetComponent<Renderer>().bounds.max - _lastPart.GetComponent<Renderer>().bounds.min);
							// The part goes one full width past the last part's position, with its
							// y set to the bottom edge of the orthographic view.
							_firstPart.position = new Vector3(_lastPosition.x + _lastSize.x,cam.transform.position.y - (_cameraHeight / 2f),_firstPart.position.z);
							backgroundPart.Remove(_firstPart);
							// Moving it to the end keeps the list ordered left to right for the
							// next check.
							backgroundPart.Add(_firstPart);
						}
					}
				}
			}

			// Stored last so the next frame measures only its own camera movement.
			previousCamPos = cam.transform.position;
		}
	}
}
