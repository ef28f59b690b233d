/*
 * Item catalogue built on BCInfo<BDItemInfo> and exposed through the static s_Instance, which
 * BDItem and BDItemInfo use for lookups and icon folders. It also maps quality levels to colours
 * and frames, requests item data from the server, and runs item use with an optional callback.
 */
using UnityEngine;
using NL.Web;
using NL;
public class BDepot : BCInfo<BDItemInfo>
{
    public static BDepot s_Instance;

    [Header("物品品质颜色")]
    public Color[] ItemQualityColor;

    [Header("物品品质边框")]
    public Sprite[] ItemQualityFrame;
    
    UnityEngine.Events.UnityAction CallBack_UseItem;

    [Header("资源加载路径")]
    public string Path_Icon_Currence = "Data/Item/Currence/Icon";
    public string Path_Icon_Ability = "Data/Item/Ability/Icon";
    public string Path_Icon_Store = "Data/Item/Store/Icon";

    protected override void Awake()
    {
        // Assigned before base.Awake, so the instance is reachable while the base class starts up.
        s_Instance = this;
        base.Awake();
    }
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 从服务器请求道具信息
    /// </summary>
    public void RequestProp()
    {
        if (ICWebCenter.CENTER != null)
        {
            ICWebCenter.Request(new ICWebRequester("RequestProp", new ICWebCallBack(CallBack_RequestProp),
                this.gameObject, new string[0]));
        }
    }
    void CallBack_RequestProp(string _url, NWResult _resule)
    {
        //解码
        string Result_Decoded = NWBase64.Base64Decrypt(_resule.Result);
        // The Base64-decoded Result is fed to Load as table text.
        Load(Result_Decoded);

        string Result_Str = _resule.ResultText;

        NLIni allValues = new NLIni(Result_Str, '\n');
        BDItemInfo Prop_Info = NLSerialer.DeSerial<BDItemInfo>(allValues);

        BDItemGroup depot = BDItemGroup.CreateFromStr((string)allValues["bag"],';');
    }


    /// <summary>
    /// 获取物品品质颜色
    /// </summary>
    public Color GetItemColorByQuality(int _Q)
    {
        if (_Q < 0)
        {
            return Color.white;
        }
        if (ItemQualityColor.Length <= 0)
        {
            return Color.white;
        }

        // Out-of-range qualities fall back to entry 0, e.g. with 3 colours _Q = 5 gives
        // ItemQualityColor[0]; negative qualities give white.
        _Q = _Q >= ItemQualityColor.Length ? 0 : _Q;
        return ItemQualityColor[_Q];
    }

    /// <summary>
    /// 获取物品品质边框
    /// </summary>
    public Sprite GetItemFreamByQuality(int _Q)
    {
        if (ItemQualityFrame.Length <= 0)
        {
            return null;
        }
        // Unlike the colour lookup, a negative quality here falls back to frame 0 instead of a
        // default value.
        if (_Q < 0 || _Q >= ItemQualityFrame.Length)
        {
            return ItemQualityFrame[0];
        }
        return ItemQualityFrame[_Q];
    }

    /// <summary>
    /// 根据物品ID，从物品库获物品信息
    /// </summary>
    public BDItemInfo GetItemInfoById(string _id)
    {
        return this[_id];
    }

    public void UseItem(string _id,UnityEngine.Events.UnityAction _callBack = null)
    {
        CallBack_UseItem = _callBack;
        // Looks up the info for _id through the base class indexer, runs its UseItem, then runs
        // the callback.
        GetItemInfoById(_id).UseItem();
        if (CallBack_UseItem != null)
            CallBack_UseItem();
    }
}
