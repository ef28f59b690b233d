/*
 * Declares what a combat participant exposes: camp, alive flag, owner, host object and transform,
 * a target request and result, attack and defence queries, and two hit queries taking an MCHurt
 * and another owner.
 */
using UnityEngine;


public interface ICombatOwner
{
	NCamp.CampType OwerCamp { get;}

	bool OwerLived { get;  }

    //拥有者
	ICombatOwner Owner { get;  }

	//自己的宿主对象
	GameObject gameObject { get;  }

	//自己的坐标
	Transform transform { get;  }


	//请求目标
	void QueryTarget(NCTargetMode _tm,NCTargetType _tt);
	//目标对象
	GameObject TargetGO { get;  }

	float CombatSkin {  get;  }

	//返回属性 可能会进行计算
	NCATT QueryATT(NCAttData _attinfo );

	//返回防御力 可能会进行计算
	NCDenf QueryDenf();

	bool QueryHitSome(MCHurt _hurt,ICombatOwner _who);
	bool QueryHitedFrom(MCHurt _hurt, ICombatOwner _who);
}
