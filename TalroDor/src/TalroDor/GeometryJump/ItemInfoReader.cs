using NL;
using TalroDor.BackPack;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// Fills DataManager.itemInfos by id from the item table; a reloaded scene reads the table
    /// again over it.
    /// </summary>
    public class ItemInfoReader : BCInfo<ItemInfo>
    {
        protected override void OnSerial(NLIni _ini, ItemInfo t)
        {
            DataManager.itemInfos[t.id] = t;
        }
    }
}
