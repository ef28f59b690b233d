/*
 * Offers a rewarded video button with a limited stock of uses kept in PlayerPrefs under
 * ItemADCarrotJam, starting at 5 when unset. Update enables the button while a video is loaded and
 * runs the payout once the end callback has raised _OnReward. The payout adds 50 diamonds, plays
 * the reward effect toward targetTF, lowers and saves the stock, counts one daily ad view, redraws
 * the progress bar, and destroys the item when the stock reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DAP;
using System;

namespace TalroDor.GeometryJump
{
    public class ItemADCarrotaJam : MonoBehaviorHelper
    {
        public Image processFillImage;
        public Text processFillText;
        public Button ADBtn;
        public Transform effInitTF;
        public Transform targetEFF;
        public Transform targetTF;

        /// <summary>
        /// Divisor for the bar: with curNum 3 and tarNum 5 the fill is 0.6 and the label reads ( 3
        /// / 5 ).
        /// </summary>
        public int tarNum;
        int curNum;
		private bool _OnReward = false;

        public void Awake()
        {
            RefreshUI();
        }

        void Update()
        {
            // Re-evaluated every frame, so the button follows the video's loaded state.
            if (DAPCenter.VIDEO != null && DAPCenter.VIDEO.Loaded)
            {
                ADBtn.interactable = true;
            }
            else
            {
                ADBtn.interactable = false;
            }


			// The ad end callback only raises this flag. The payout then runs here, inside Unity's
			// Update, on a later frame, once: the flag drops first, even if the payout throws.
			if (_OnReward) {
				_OnReward = false;
				OnADEnd ();
			}

        }

        public void RefreshUI()
        {
            curNum = PlayerPrefs.GetInt("ItemADCarrotJam", 5);

            // Destroy takes effect at the end of the frame, so the bar below is still set.
            if (curNum <= 0)
            {
                Destroy(gameObject);
            }

            float process = (float)curNum / tarNum;
            RefreshProcessFill(process);
        }

        void RefreshProcessFill(float _process)
        {
            processFillImage.fillAmount = _process;
            processFillText.text = "( " + curNum + " / " + tarNum + " )";
        }

        public void OnADBtnClicked()
        {
            soundManager.PlayBtnFX();
            // Checked again at click time, since the button state may be a frame behind.
            if (DAPCenter.VIDEO != null && DAPCenter.VIDEO.Loaded)
            {
                DAPCenter.VIDEO
                .Play()
                .WaitForEnd(() =>
                {
					_OnReward = true;
					DAPLog.Add("Video award succeed", this);
                })
                .WaitForError(() =>
                {
                    // An error grants nothing, and the reward flag stays down.
                    DAPLog.Add("Video Error", this);
                });
            }
            else
            {
                DAPLog.Add("Video load fail", this);
            }
        }

        public void OnADEnd()
        {
            try
            {
                #region eff
                dataManager.AddDiamond(50);
                DAPLog.Add("AddDiamond", this);

                targetEFF.position = effInitTF.position;

                 //join to target-carrot
                targetEFF.GetComponent<EFFCarrotReward>().SetTargetPosition(targetTF);


                targetEFF.GetComponent<ParticleSystem>().Play();
                DAPLog.Add("EFFPlay", this);
                #endregion


                // An exception before this point leaves the stock unchanged and unsaved, though
                // the diamonds may already have been added.
                curNum--;
                DAPLog.Add("curNum--", this);

                //local data reset
                PlayerPrefs.SetInt("ItemADCarrotJam", curNum);
                DAPLog.Add("PlayerPrefs set", this);

                //daily-target reset
                dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtADVideoDay, 1);
                dataManager.UpdateDailyTargetProcessFromBuffer();
                DAPLog.Add("dataManager set", this);

                //UI Reset
                float process = (float)curNum / tarNum;
                RefreshProcessFill(process);
                DAPLog.Add("UI reset", this);


                if (curNum <= 0)
                {
                    Destroy(gameObject);
                }
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown; since Update cleared the flag first, this
                // payout is not retried.
                DAPLog.Add(e == null ? "NULLLLLLL" : e.Message, true, this);
                throw;
            }
        }

    }
}
