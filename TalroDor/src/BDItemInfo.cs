/*
 * Describes one item as read from a table row, with string type and identity fields that Normalize
 * turns into the itemType and itemIdentity enums. Type checks treat itemType as bit flags and
 * itemIdentity as a single value. These checks choose the icon folder, the display strings and
 * what UseItem does. The icon sprite is loaded from Resources under the BDepot singleton's folders
 * and is cached after the first successful load.
 */
using UnityEngine;
using NL;

/// <summary>
/// 此物品信息类作用于整个物品系统，商店中可以购买的物品信息、背包部分物品的信息、
/// 装备穿戴、还有领取物品邮件反馈信息等。
/// </summary>
[System.Serializable]
public class BDItemInfo:IFRoot
{
    public string id;
    public string name;
    public string desc;
    public string type;
    public string icon;
    public string uidentity;
    public string uselevel;
    public int rmbprice;
    public int price;
    public int sell;
    public int overlay;
    public int uselimit;


    /// <summary>
    /// Needs BDepot.s_Instance to exist; built as the folder, a slash, then the icon name.
    /// </summary>
    public string CurrenceIconPath {
        get {
            return string.Format("{0}/{1}", BDepot.s_Instance.Path_Icon_Currence, icon);
        }
    }
    /// <summary>
    /// Same as CurrenceIconPath, but under the ability icon folder; it also needs
    /// BDepot.s_Instance.
    /// </summary>
    public string AbilityIconPath
    {
        get
        {
            return string.Format("{0}/{1}", BDepot.s_Instance.Path_Icon_Ability, icon);
        }
    }

    public BDItemType itemType;
    public BDItemIdentity itemIdentity;

    private Sprite mIconMod;
    public Sprite IconMod {
        get {
            // A type that matches neither currency nor ability leaves mIconMod null, so every
            // access repeats the check and returns null.
            if (mIconMod == null)
            {
                if (Typeof(BDItemType.itCurrence))
                {
                    mIconMod = Resources.Load<Sprite>(CurrenceIconPath);
                }
                else if (Typeof(BDItemType.itAbility))
                {
                    mIconMod = Resources.Load<Sprite>(AbilityIconPath);
                }
            }
            return mIconMod;
        }
    }

    /// <summary>
    /// An empty type or uidentity maps to the None value; other text goes through StringToIT and
    /// StringToII, where unknown words also map to None.
    /// </summary>
    public override void Normalize()
    {
        base.Normalize();
        if (string.IsNullOrEmpty(type))
        {
            itemType = BDItemType.itNone;
        }
        else
        {
            itemType = StringToIT(type);
        }
        if (string.IsNullOrEmpty(uidentity))
        {
            itemIdentity = BDItemIdentity.iiNone;
        }
        else
        {
            itemIdentity = StringToII(uidentity);
        }

    }
    /// <summary>
    /// 判断给出的条件是否在此物品具有包含的条件
    /// </summary>
    public bool Typeof(BDItemType _type)
    {
        int _A = (int)itemType;
        int _B = (int)_type;
        // True when every bit of _type is set in itemType, so a combined type matches each of its
        // parts.
        return (_A & _B) == _B;
    }
    public bool Typeof(BDItemIdentity _type)
    {
        int _A = (int)itemIdentity;
        int _B = (int)_type;
        // Identity is compared exactly, with no flag test.
        return _A == _B;
    }

    /// <summary>
    /// 此物品的作用
    /// </summary>
    public string GetItemEffectToString()
    {
        if (this.Typeof(BDItemType.itCurrence))
        {
            return "货币";
        }
        else if (this.Typeof(BDItemType.itAbility))
        {
            return "道具";
        }
        else
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// 此物品适用的玩家身份
    /// </summary>
    public string GetItemUseIdentityToString()
    {
        // Checks run in order and the first match wins; any identity not listed, including all,
        // gives the all-identities label.
        if (this.Typeof(BDItemIdentity.iiPersonal))
        {
            return "个人";
        }
        else if (this.Typeof(BDItemIdentity.iiColonel))
        {
            return "团长";
        }
        else if (this.Typeof(BDItemIdentity.iiMember))
        {
            return "团员";
        }
        else
        {
            return "所有";
        }
    }
    /// <summary>
    /// 将字符串转换为item在游戏系统中定义的类型
    /// </summary>
    public static BDItemType StringToIT(string _type)
    {
        // Matching ignores case, e.g. 'Coin' and 'COIN' both give itCoin; an unlisted word gives
        // itNone.
        switch (_type.ToLower())
        {
            case "none":
                return BDItemType.itNone;
            case "all":
                return BDItemType.itALL;
            case "currence":
                return BDItemType.itCurrence;
            case "diamond":
                return BDItemType.itDiamond;
            case "coin":
                return BDItemType.itCoin;
            case "card":
                return BDItemType.itCard;
            case "ability":
                return BDItemType.itAbility;
            case "effect":
                return BDItemType.itEffect;
            case "funcational":
                return BDItemType.itFuncational;
        }
        return BDItemType.itNone;  
    }
    /// <summary>
    /// 将字符串转换为item在游戏系统中定义的身份类型
    /// </summary>
    public static BDItemIdentity StringToII(string _type)
    {
        switch (_type.ToLower())
        {
            case "none":
                return BDItemIdentity.iiNone;
            case "all":
                return BDItemIdentity.iiALL;
            case "personal":
                return BDItemIdentity.iiPersonal;
            case "colonel":
                return BDItemIdentity.iiColonel;
            case "member":
                return BDItemIdentity.iiMember;
        }
        return BDItemIdentity.iiNone;
    }

    /// <summary>
    /// 使用物品
    /// </summary>
    public void UseItem()
    {
        // Unlike Typeof, this switch compares itemType exactly, so an item whose type combines
        // several flags matches neither case and does nothing.
        switch (this.itemType)
        {
            case BDItemType.itEffect:
                Debug.Log("使用了特效类物品");
                break;
            case BDItemType.itFuncational:
                Debug.Log("使用了功能类物品");
                break;
        }

    }
}
