using UnityEngine;
					
[System.Serializable]
public class IFOutlineData : IFRoot
{
	/// <summary>
	/// Row fields are filled from table columns; the names match the column headers.
	/// </summary>
	public int ID;			 //副本ID
	public int OutlineMapID;			 //副本攻略所属副本ID
	public int OutlineMapLevel;			 //副本攻略该副本中的关卡ID
	public int NextLevel;			 //落色开启后下一关ID
	public int UnlockType;			 //落色条件类型
	public int UnlockCondition;			 //落色条件参数
	public int UnlockFightID;			 //落色至目标关卡
	public int FightingTime;			 //出征时间
	/// <summary>
	/// Kept as a string, unlike the other numeric fields.
	/// </summary>
	public string VipSubTimeCoefficient;			 //出征时间系数 
	public int FinishFightCostPerMinute;			 //快速完成每分钟消耗
	public int FightingCost;			 //出征消耗 
	public int GiftID;			 //战斗掉落奖励ID
}	
