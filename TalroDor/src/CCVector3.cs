/*
 * Signed angle extension: the angle is positive when Cross(from, target).z is above 0, and
 * _inclock flips the sign.
 */
using UnityEngine;

	public	static	class	CCVector3
	{

	public static float Angle (this Vector3 target, Vector3 from, bool _inclock)
	{
		float ret	=	Vector3.Angle (from, target); 
		
		Vector3 cross = Vector3.Cross (from, target); 
		
		if (cross.z > 0) {
			ret	*=	_inclock?-1 :1; 
		} else {
			ret	*=	_inclock?1 :-1; 
		}
		
		return	ret; 
	}
	
	}
