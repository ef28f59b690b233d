/*
 * Lets a component ask for its combat owner, and IOwner joins the combat, mount and owner-request
 * contracts with target-mount and renderer lookups.
 */
using UnityEngine;

//请求Owner的接口
//对象组件可以请求拥有者
public interface IOwerRequest
{
	//返回自己的拥有者
	ICombatOwner GetOwer ();
}


//////////////////////////////////////////////////////////////////////////
///
///
/// <summary>
/// 表示这是一个战斗拥有着、。
/// 可以被战斗筛选器选中
/// </summary>
public interface IOwner:ICombatOwner,IMountOwner,IOwerRequest
{

	Transform GetTargetMount (NMountType _mt);

	Renderer GetRender();
}
