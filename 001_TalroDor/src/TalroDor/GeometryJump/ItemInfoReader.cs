using NL;
using TalroDor.BackPack;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// Fills DataManager.itemInfos from the item table; a clean read starts it afresh, so a
    /// reloaded scene may read the table again.
    /// </summary>
    public class ItemInfoReader : BCInfo<ItemInfo>
    {
        protected override void BeforeRead(bool _clean)
        {
            base.BeforeRead(_clean);
            if (_clean) DataManager.itemInfos.Clear();
        }

        protected override void OnSerial(NLIni _ini, ItemInfo t)
        {
            DataManager.itemInfos.Add(t.id, t);
        }
    }
}
