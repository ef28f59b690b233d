using UnityEngine;

public class IFYdmmInfo : IFRoot
{
    /// <summary>
    /// Maps a billing point ID to its pay code.
    /// </summary>
    public int ID;//计费点ID
    public string Name;//计费物品名称
    public string PayCode;//计费点
}
