/*
 * Transform extensions for reparenting, copying another transform's world pose, and stretching a
 * RectTransform to fill its parent.
 */
using UnityEngine;


public	static	class	CCTransform
{


	public	static	void	SetParent(this	Transform	target, Transform _parent, Vector3 _offset)
	{
		// Rotation and scale are reset after reparenting, so the child's placement comes only from
		// _offset.
		target.parent 			= _parent; 
		target.localPosition 	= _offset; 
		target.localRotation 	= Quaternion.identity; 
		target.localScale 		= Vector3.one; 
	}


	/// <summary>
	/// 修复UI中对象继承对象的关系问题。
	/// </summary>
	/// <returns>The as.</returns>
	/// <param name="target">Target.</param>
	/// <param name="_aswho">As who.</param>
	public	static	void	SetAs(this	Transform	target, Transform _aswho)
	{
		target.position	=	_aswho.position; 
		target.rotation	=	_aswho.rotation; 
	}


//	填充矩形框的边距
	public	static	void	Clear(this	RectTransform target)
	{
		// Anchors at 0 and 1 with a zero sizeDelta make the rect exactly cover its parent.
		target.anchorMin		=	Vector2.zero; 
		target.anchorMax		=	Vector2.one;
		
		target.sizeDelta		=	Vector2.zero; 
		target.anchoredPosition	=	Vector2.zero;
		
		target.localScale		=	Vector3.one;
	}
	
}
