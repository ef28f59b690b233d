/*
 * Data row for one rank, holding gift IDs for the level, combat-power and kill rankings.
 */
using UnityEngine;
					
[System.Serializable]
public class ILeaderBoardGiftInfo : IFRoot
{
	public int ID;			 //ID
	public int Rank;			 //排名
	public int RankingGiftID;			 //获取等级排序奖励
	public int CombatPointGiftID;			 //获取战斗力排名奖励
	public int KillingCountGiftID;			 //获取击杀数排名奖励
}	
