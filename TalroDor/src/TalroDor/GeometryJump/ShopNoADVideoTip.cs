/*
 * When this object's button is clicked while not interactable, spawns a tip dialog under the
 * canvas and shows a one-button message built from language table entries.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TalroDor.GeometryJump
{
    public class ShopNoADVideoTip : MonoBehaviorHelper, IPointerClickHandler
    {
        public Transform tipDialog;
        public void OnPointerClick(PointerEventData eventData)
        {
            Button btn = this.gameObject.GetComponent<Button>();
            if (!btn.interactable)
            {
                Transform dialogTF = GameObject.Instantiate(tipDialog);
                // Passing false keeps the prefab's local layout instead of preserving its world
                // position.
                dialogTF.SetParent(canvasManager.transform, false);

                dialogTF.GetComponent<TipDialog>().ShowNoCancle(DataManager.language["TIPS"], DataManager.language["ADVideoPerpare"]
                    , DataManager.language["OK"] );
            }
        }
    }
}
