/*
 * Shows and hides the bag window by tweening its vertical scale. Showing builds one row per item
 * with a positive count, or shows the empty tip when the total count is zero. Closing tears the
 * rows down only after the shrink tween finishes, then deactivates the object. The private empty
 * flag carries which branch CreatBagView took over to KillBagView, so the two must run in that
 * order.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// 背包窗
    /// </summary>
    public class BagManager:MonoBehaviorHelper
    {
        /// <summary> 背包窗 </summary>
        public Transform winBag;
        /// <summary> 背包条目容器 </summary>
        public Transform scrollView;
        /// <summary> 背包条目容器 </summary>
        public Transform content;
        /// <summary> 空提示 </summary>
        public Transform emptyTip;
        /// <summary> 条目预制体 </summary>
        public Transform itemBag;

        /// <summary> 空标识 </summary>
        private bool empty;
        
        #region 公有函数
        /// <summary> 显示 </summary>
        public void Show()
        {
            // Rows are built before the scale-up starts, so the window opens already filled.
            CreatBagView();
            winBag.transform.DOScaleY(1, 0.3f).SetEase(Ease.InOutElastic);
            soundManager.PlayWinFX();
        }
        /// <summary> 关闭 </summary>
        public void Close()
        {
            // Teardown and deactivation wait for OnComplete, so the rows stay visible while the
            // window shrinks.
            winBag.transform.DOScaleY(0, 0.3f).SetEase(Ease.InOutElastic).OnComplete(() => {
                KillBagView();
                this.gameObject.SetActive(false);
            });
            soundManager.PlayWinFX();
        }
        /// <summary> 创建背包界面 </summary>
        private void CreatBagView()
        {
            // The total count alone picks the list or the empty tip, and individual entries are
            // filtered again below.
            int count = dataManager.GetAllItemCount();
            if (count > 0)
            {
                scrollView.gameObject.SetActive(true);
                emptyTip.gameObject.SetActive(false);
                // This records which branch ran, so KillBagView knows whether to restore
                // visibility or destroy rows.
                empty = false;
                BDItem[] items = dataManager.GetBagItems();
                for (int i = 0,max=items.Length; i < max; i++)
                {
                    // Entries with zero or negative counts get no row.
                    if (items[i].count <= 0)
                    {
                        continue;
                    }
                    else if(items[i].count > 0)
                    {
                        Transform item = Instantiate(itemBag);
                        // Passing false keeps the prefab's local layout instead of its world
                        // position, which the content container needs.
                        item.SetParent(content,false);
                        ItemBag ib = item.GetComponent<ItemBag>();
                        ib.id = items[i].itemid;
                        ib.count = items[i].count;
                        ib.used = false;
                        // Init reads id and count, so it must run after they are assigned.
                        ib.Init();
                    }
                }
            }
            else
            {
                scrollView.gameObject.SetActive(false);
                emptyTip.gameObject.SetActive(true);
                empty = true;
            }
        }
        /// <summary> 移除背包界面 </summary>
        private void KillBagView()
        {
            // The empty case only resets the scroll view to shown and the tip to hidden, ready for
            // the next Show.
            if (empty)
            {
                scrollView.gameObject.SetActive(true);
                emptyTip.gameObject.SetActive(false);
            }
            else
            {
                // Every ItemBag under content is destroyed, so rows do not pile up across
                // openings.
                ItemBag[] items = content.GetComponentsInChildren<ItemBag>();
                for (int i = 0; i < items.Length; i++)
                {
                    Destroy(items[i].gameObject);
                }
            }
        }
        #endregion
    }
}
