/*
 * Runs a tip dialog whose winTipDialog panel grows on its Y scale to 1 over 0.3 seconds when one
 * of the Show methods fills in its texts and callbacks, and shrinks back to 0 before the whole
 * object is destroyed when a button is pressed. The Show call stores the callbacks and the ease
 * that the button handlers later use, so it should come before any button press.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using NUI;

namespace TalroDor.GeometryJump
{
    public class TipDialog : MonoBehaviour
    {
        public Transform winTipDialog;
        public Text titleText;
        public Text contentText;
        public Text okBtnText;
        public Text cancleBtnText;

        public delegate void OKCallBack();
        public delegate void CancleCallBack();

        public OKCallBack okAction;
        public CancleCallBack cancleAction;

        /// <summary>
        /// Used for both opening and closing; if no Show ran, it holds Ease's default value.
        /// </summary>
        Ease tweenType;

        public void Show(string _title, string _content, OKCallBack _okCallBack = null, CancleCallBack _cancleCallBack = null, Ease _tweenType = Ease.InOutElastic)
        {
            titleText.text = _title;
            contentText.text = _content;
            okAction = _okCallBack;
            cancleAction = _cancleCallBack;
            tweenType = _tweenType;
            winTipDialog.DOScaleY(1f, 0.3f).SetEase(tweenType);
        }

        /// <summary>
        /// Single-button form: hides the cancel button and centres OK by setting its local x to 0;
        /// cancleAction is left as it was.
        /// </summary>
        public void ShowNoCancle(string _title, string _content, string _okBtn, OKCallBack _okCallBack = null,  Ease _tweenType = Ease.InOutElastic)
        {
            titleText.text = _title;
            contentText.text = _content;
            okBtnText.text = _okBtn;
            okAction = _okCallBack;
            tweenType = _tweenType;
            cancleBtnText.transform.parent.gameObject.SetActive(false);
            Vector3 tar = okBtnText.transform.parent.localPosition;
            tar.x = 0;
            okBtnText.transform.parent.localPosition = tar;
            winTipDialog.DOScaleY(1f, 0.3f).SetEase(tweenType);
        }

        /// <summary>
        /// Unlike Show, sets both button labels; Show keeps the labels already on the prefab.
        /// </summary>
        public void ShowEX(string _title, string _content, string _okBtn, string _cancleBtn, OKCallBack _okCallBack, CancleCallBack _cancleCallBack, Ease _tweenType = Ease.InOutElastic)
        {
            titleText.text = _title;
            contentText.text = _content;
            okBtnText.text = _okBtn;
            cancleBtnText.text = _cancleBtn;
            okAction = _okCallBack;
            cancleAction = _cancleCallBack;
            tweenType = _tweenType;
            winTipDialog.DOScaleY(1f, 0.3f).SetEase(tweenType);
        }

        public void OnCloseBtnClicked()
        {
            // Closes without calling either stored callback.
            winTipDialog.DOScaleY(0f, 0.3f).SetEase(tweenType).OnComplete(() =>
            {
                Destroy(gameObject);
            }

            );
        }

        public void OnOKBtnClicked()
        {
            // The OK callback runs only after the shrink tween completes, then the dialog is
            // destroyed.
            winTipDialog.DOScaleY(0f, 0.3f).SetEase(tweenType).OnComplete(() =>
            {
                if (okAction != null)
                {
                    okAction();
                }
                Destroy(gameObject);
              
            }
            );
        }

        public void OnCancleBtnClicked(CancleCallBack _callBack)
        {
            winTipDialog.DOScaleY(0f, 0.3f).SetEase(tweenType).OnComplete(() =>
            {
                if (cancleAction != null)
                {
                    cancleAction();
                }
                Destroy(gameObject);
               
            }
            );
        }
    }

}
