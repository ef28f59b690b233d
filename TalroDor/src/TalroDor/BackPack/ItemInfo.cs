using TalroDor.GeometryJump;

namespace TalroDor.BackPack
{
    /// <summary>
    /// 道具信息: one row of the item table (Resources/ItemInfo), kept in DataManager.itemInfos by
    /// id. Name and Desc follow the language DataManager.language points at.
    /// </summary>
    [System.Serializable]
    public class ItemInfo : IFRoot
    {
        public int id;
        public string nameCH;
        public string descCH;
        public string nameEN;
        public string descEN;

        /// <summary> 道具名 </summary>
        public string Name
        {
            get { return DataManager.language == DataManager.languageCH ? nameCH : nameEN; }
        }

        /// <summary> 道具描述 </summary>
        public string Desc
        {
            get { return DataManager.language == DataManager.languageCH ? descCH : descEN; }
        }
    }
}
