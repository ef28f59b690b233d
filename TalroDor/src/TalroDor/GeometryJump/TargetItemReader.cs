using NL;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// Fills DataManager.targetInfos from the daily-target table; a clean read starts it afresh,
    /// so a reloaded scene may read the table again.
    /// </summary>
    public class TargetItemReader : BCInfo<TargetItem>
    {
        protected override void BeforeRead(bool _clean)
        {
            base.BeforeRead(_clean);
            if (_clean) DataManager.targetInfos.Clear();
        }

        protected override void OnSerial(NLIni _ini, TargetItem t)
        {
            DataManager.targetInfos.Add(t);
        }
    }
}
