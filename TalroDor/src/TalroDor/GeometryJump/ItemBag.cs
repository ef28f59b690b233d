/*
 * One bag row. Init fills the icon, the name and description text, and the count from the id and
 * count that BagManager sets beforehand. A click consumes one unit through dataManager and then
 * triggers the item's skill. Nothing else happens if the reduction fails.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// 背包物件
    /// </summary>
    public class ItemBag : MonoBehaviorHelper
    {
        #region Public Field
        /// <summary> 道具id </summary>
        public int id;
        /// <summary> 道具数量 </summary>
        public int count;
        /// <summary> 使用标记 </summary>
        public bool used;
        /// <summary> 道具图 </summary>
        public Image iconImage;
        /// <summary> 道具名、道具描述 </summary>
        public Text introduceText;
        /// <summary> 道具数量 </summary>
        public Text countText;
        /// <summary> 使用按钮 </summary>
        public Button useBtn;
        #endregion

        #region Public Func
        /// <summary> 初始化 </summary>
        public void Init()
        {
            // The sprite path is built from the id, so id 5 loads "Sprites/PlayerItem/item5".
            iconImage.sprite = Resources.Load<Sprite>("Sprites/PlayerItem/item" + id);
            introduceText.text = dataManager.GetItemInfoByID(id).Name + ":\n" + dataManager.GetItemInfoByID(id).Desc;
            countText.text = "x" + count.ToString();
            // Item id 102 starts with its use button disabled, so its row can only be viewed.
            if (id == 102)
            {
                useBtn.interactable = false;
            }
        }
        /// <summary> 使用按钮点击 </summary>
        public void OnUseBtnClicked()
        {
            // When ReduceBag returns false, the row, the button and the skill are all left
            // untouched.
            bool reduced = dataManager.ReduceBag(id,1);
            if (reduced == false)
            {
                return;
            }
            count--;
            countText.text = "x" + count.ToString();
            // The button disables after one use, so each row is used at most once until the bag is
            // rebuilt, and used records this.
            useBtn.interactable = false;
            used = true;
            itemSkillManager.UseById(id);
            soundManager.PlayBtnFX();
        }
        #endregion
    }
}
