namespace TalroDor.GeometryJump
{
    /// <summary>
    /// 每日任务: one row of the daily-target table (Resources/DailyTarget), kept in
    /// DataManager.targetInfos: do type count times (in one run for a "Once" type, over the day
    /// for a "Day" type).
    /// </summary>
    [System.Serializable]
    public class TargetItem : IFRoot
    {
        public int id;
        public RJ_DailyTarget type;
        public int count;
    }
}
