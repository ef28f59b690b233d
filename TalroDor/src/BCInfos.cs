using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;


	#region 加载全局静态数据类

	/// <summary>
	/// Base for rows loaded through BCInfo. Subclasses need a public parameterless constructor to
	/// satisfy new().
	/// </summary>
	[Serializable]
	public class IFRoot
	{		
		public	IFRoot(){
		}

		/// <summary>
		/// 将对象以NLSerialer进行序列化，便于跟踪监控相关字段。
		/// </summary>
		/// <returns>The string.</returns>  
		public	override	string	ToString()
		{
			// Dumps the fields separated by tabs, for tracking values in logs.
			return	NL.NLSerialer.Serial(this).ToString('\t');
		}	

		/// <summary>
		/// 数据校正填充
		/// </summary>
		public	virtual	void	Normalize()
		{
		}


		/// <summary>
		/// 默认值填充。
		/// 对于int.minValue则将其填充到0，或者默认值。
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="v">V.</param>
		public	static	int	DefaultValue(int v)
		{
			// int.MinValue marks an unset field and becomes 0. Every other value passes through.
			return	v <= int.MinValue ? 0 : v; 
		}

		public	static	float	DefaultValue(float v)
		{
			// Same rule for float: only float.MinValue becomes 0.
			return	v <= float.MinValue ? 0 : v; 
		}

		/// <summary>
		/// Clones the T component found on _mod's root and returns null if either one is missing.
		/// </summary>
		public T Create<T>(GameObject _mod) where T : MonoBehaviour
		{
			if (_mod == null)
				return null;

			T source = _mod.GetComponent<T>();
			if (source == null)
				return null;

			return GameObject.Instantiate<T>(source);
		}

	}


	/// <summary>
	/// 关卡配置
	/// </summary>
	[Serializable]
	public	class	IFHeroLevelInfo : IFRoot
	{
		public	string	ID;		// 唯一标识
		public	string	name;	// 关卡名称
		public	string	level;
		public	string	heroid;
		public	string	coinNeed;
		public	string	diamNeed;
		public	string	debrisNeed;
		
	}
	
	/// <summary>
	/// 主角
	/// </summary>
	[Serializable]
	public	class	IFUnit : IFRoot
	{
		public	string	id;
		public	string	name;
		
		/// <summary>
		/// 描述
		/// </summary>
		public	string	desc;
		
		public	string	res;		// 模型资源
		public	string	icon;
		
		public	float	att;		// 攻击力
		public	float	hp;			// 血量
		public	float	ep;			// 能量
		
		/// <summary>
		/// 回能
		/// </summary>
		public	float	epadd;		// 回能
		
		/// <summary>
		/// 身体碰撞所造成伤害
		/// </summary>
		public	float	bodyhurt;	// 身体碰撞所造成伤害
		
		
		/// <summary>
		/// 撞飞所造成伤害
		/// 会造成撞飞的敌人
		/// </summary>
		public	float	collisionhurt;	//	会造成撞飞的敌人
		
		public	float	denf;			// 防御力
		public	float	lim;			// 暴击
		public	float	speed;
		public	float	turnspeed;
		public	float	facespeed;
		public	float	smart;

	}


	/// <summary>
	/// BEHV Plane 飞机对象数据结构
	/// </summary>
	[Serializable]
	public	class	IFPlane : IFUnit
	{
////		武器外形
		public	string	ap1;		//	武器1	—	数量
		public	string	ap2;		//	武器2	—	数量
		public	string	ap3;		//	武器3	—

		public	string	ap4;		//	武器4	— List(x, x1_x2_x3_x4, xxx_xxxx) 　B_SLOT_妙用：最多可以有4个父节点　1至4.

		/// <summary>
		/// 飞机爆炸的时候，分别炸出的对象个数
		/// </summary>
		public	string	cp1;
		public	string	cp2;
	}

	/// <summary>
	/// BOSS附加属性
	/// </summary>
	[Serializable]
	public	class	IFBoss : IFRoot
	{

		/// <summary>
		/// Derives from IFRoot rather than IFUnit, so it carries no combat stats of its own.
		/// </summary>
		public	string	nexthp;		
		public	string	nextid;		
	}


	/// <summary>
	/// Hero 英雄属性
	/// </summary>
	[Serializable]
	public	class	IFHero : IFUnit
	{
		/// <summary>
		/// Declares the same weapon slots as IFPlane, because both derive from IFUnit separately.
		/// </summary>
		public	string	equipID;
//		武器外形
		public	string	ap1;		//	武器1	—	数量
		public	string	ap2;		//	武器2	—	数量
		public	string	ap3;		//	武器3	—
		
		public	string	ap4;		//	武器4	— List(x, x1_x2_x3_x4, xxx_xxxx) 　B_SLOT_妙用：最多可以有4个父节点　1至4.
	}

	/// <summary>
	/// 装备强化属性IFEquipGrade.
	/// </summary>
	[Serializable]
	public class IFEquipGrade : IFRoot
	{
		public string level;
		public string gold;
		public string material01;
		public string amount01;
		public string material02;
		public string amount02;
		public string material03;
		public string amount03;
		public string enhanceLimit;
	}

	/// <summary>
	/// 装备属性IFEquipLevel.
	/// </summary>
	[Serializable]
	public class IFEquipLevel : IFRoot
	{
		public string equipID;
		public string name;
		public string Intensivecontent;
		public string enchantlevel;
		public string enchantcost;
		public string atkanimation;
		public string atkinterval;
	}

	/// <summary>
	/// 武将技能IFSKILL
	/// </summary>
	[Serializable]
	public	class	IFSkill : IFRoot
	{
		public	string	ID;
		public	string	name;
		public	string	describe;
		public	string	rescources;
	}

	/// <summary>
	/// 掉落物
	/// </summary>
	[Serializable]
	public	class	IFDrop : IFRoot{
		
		// 关卡ID
		public	string	levelID;	// 1	/	一一对应
		public	string	firstdrop;
		public	string	completedrop;	// 2	/	随机区间，可控制	X-Y 和 X%-Y%
		public	string	normaldrop;		// 3	/	随机区间，可控制	X-Y 和 X%-Y%
	}

	/// <summary>
	/// 宝箱
	/// </summary>
	[Serializable]
	public	class	IFBox : IFRoot
	{
		public	string	ID;
		public	string	DropID;
		public	string	name;
		public	string	icon;
		public	string	overlay;
		public	string	propdescribe;
	}

	/// <summary>
	/// VIP 机制
	/// </summary>
	[Serializable]
	public	class	IFVipMsg : IFRoot
	{
		/// <summary>
		/// Numeric fields here are typed values, unlike the string fields of most other records.
		/// </summary>
		public	int		ID	= 0 ;
		public	int		VipLv	=	0;
		public	int		NeedExp		=	0;
		public	string	VipDesc;
		public	int		VipGiftId;
		public	string	Res;
		public	string	Spend;
	}

	/// <summary>
	/// 兑换规则
	/// </summary>
	[Serializable]
	public	class	IFExchangeOrder : IFRoot
	{
		public	int	ID	= 0;		// 种类ID
		public	int	Viplv;
		public	int	Diamond;
		public	int	Gold;
		public	int	Fuel;
	}

	/// <summary>
	/// IFMarkGoods  货物加工方式、道具
	/// </summary>
	[Serializable]
	public	class	IFMarkGoods : IFRoot
	{
		public	string	IdentityID;
		public	int		GoodsType;		// 种类
		public	int		GoodsId;
		public	string	GoodsName;
		public	int		Cost;
		public	int		ExchangeValue;
		public	string	Res;
	}


	/// <summary>
	/// 成就系统
	/// </summary>
	[Serializable]
	public	class	IFAchievement : IFRoot
	{
		
		public	int ID;					
		public	string Name;				
		public	int Type;				
		public	string Desc;
		public	int Next;
		public	int ConditionValue;		
		public	string Res;
		public	int GiftID;				
		public	int CollectionType;	
	}

/// <summary>
/// 常规任务系统
/// </summary>
[Serializable]
public	class	IFDaily : IFRoot
{
	
	public	int		ID;
	public	string	Name;
	public	int		Type;
	public	string	Desc;
	public	int		ConditionValue;	// 条件
	public	int		Grade;	// 等级
	public	string	Res;
	public	int		GiftID;
	
	public	int		CollectionType;

}


		[Serializable]
		public class IFGift : IFRoot
		{	
			public int ID;			
			public int GiftID;		
			public string ItemGroup;	
			public string Odds;		
		}

	#endregion
