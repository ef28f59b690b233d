using UnityEngine;

public class BPGO : MonoBehaviour
{
	Gyroscope	mGO;
	// Use this for initialization
	void Start ()
	{
		mGO	=	Input.gyro;
		if (	mGO	!=	null	) {
			mGO.enabled	=	SystemInfo.supportsGyroscope;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (mGO !=	null && mGO.enabled) {

			Vector3 g	=	mGO.gravity; 
			// Only the tilt direction counts. Gravity strength is always 1000, and a level device
			// gives zero gravity.
			Physics2D.gravity	=	new Vector2(g.x, g.y).normalized * 1000f; 
		}
	}

}
