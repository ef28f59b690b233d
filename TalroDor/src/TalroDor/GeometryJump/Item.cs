using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// A counted thing of the player (lives, diamonds), kept in PlayerPrefs under the ItemType's
    /// name, so DIAMOND is the key DataManager.diamond reads. The count never goes below 0.
    /// </summary>
    [System.Serializable]
    public class Item
    {
        ItemType type;
        /// <summary> 未保存时的数量 </summary>
        int defaultCount;

        public Item(ItemType _type, int _defaultCount)
        {
            type = _type;
            defaultCount = _defaultCount;
        }

        /// <summary>
        /// The saved count, or the default when never saved; a negative saved value reads 0.
        /// </summary>
        public int GetCount()
        {
            int _count = PlayerPrefs.GetInt(type.ToString(), defaultCount);
            return _count < 0 ? 0 : _count;
        }

        /// <summary>
        /// 数量＋n
        /// </summary>
        /// <returns>加减后的实际数量</returns>
        public int AddToCount(int _n)
        {
            int _count = GetCount() + _n;
            if (_count < 0)
            {
                _count = 0;
            }
            PlayerPrefs.SetInt(type.ToString(), _count);
            PlayerPrefs.Save();
            return _count;
        }
    }
}
