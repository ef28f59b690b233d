using UnityEngine;

public class IFFightManualInfo : IFRoot
{
    /// <summary>
    /// One row per guide entry; the title and description are text shown to the player.
    /// </summary>
    public int ID;//攻略ID
    public string ManualTitle;//攻略标题
    public string ManualDesc;//攻略描述
}
