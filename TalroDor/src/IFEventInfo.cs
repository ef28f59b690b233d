using UnityEngine;

public class IFEventInfo : IFRoot
{
    /// <summary>
    /// One row per event; NextEventID links to the event that follows.
    /// </summary>
    public int ID;//事件ID
    public int EventType;//事件类别 1活动 2主线 3支线 4其他 5教学
    public int EventActiveType;//事件被触发类型 1连续剧集 2连续单击
    public string Desc;//描述
    public string SoundRes;//音频资源
    public string CharacterRes;//角色资源
    public int NextEventID;//下一个事件ID
}
