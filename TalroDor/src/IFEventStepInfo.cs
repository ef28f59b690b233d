using UnityEngine;

public class IFEventStepInfo : IFRoot
{
    /// <summary>
    /// One row per dialogue step of an event, ordered by StepID.
    /// </summary>
    public int ID;//ID
    public int EventType;//事件类别 1活动 2主线 3支线 4其他 5教学
    public int EventID;//事件ID
    public int StepID;//步骤ID
    public string Conversations;//对话
}
