using UnityEngine;
					
[System.Serializable]
public class IShopItemData : IFRoot
{
	/// <summary>
	/// One row per shop entry; the field names match the table columns.
	/// </summary>
	public int ID;			 //物品id
	public int ShopType;			 //出售类型
	public int ItemID;			 //出售物品ID
	public int CurrencyType;			 //支付货币类型
	public int UnitPrice;			 //单价
}	
