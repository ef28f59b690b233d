/*
 * Runs the game-over panel. StartTimeDown shows the revive choices and counts down five seconds,
 * after which ShowEnd swaps them for the again and home buttons and the score. A revive comes from
 * an ad video or a revive angel item, and both paths call Relive, which hides the choices,
 * deactivates the panel and hands control to gameManager. The video's end callback only sets a
 * flag, which Update acts on during a later frame while the panel is active.
 */
using DAP;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.GeometryJump
{
    public class GameOverGroupManager : MonoBehaviorHelper
    {
        public Text tipsText;
        public Text timeDownText;
        public Text accountText;
        public Text scoreText;

        public Transform orTF;
        public Transform btnADVideoTF;
        public Transform btnAngleTF;
        public Transform btnHomeTF;
        public Transform btnAgainTF;

        /// <summary>
        /// These are fetched in Awake, so both buttons need a CanvasGroup, which ShowEnd fades in
        /// from alpha 0.
        /// </summary>
        private CanvasGroup btnAgainCanvasGroup;
        private CanvasGroup btnHomeCanvasGroup;

        private Vector3 btnADVideoInitPos;
        private Vector3 btnAngleInitPos;
        /// <summary>
        /// The timer counts down from time, 5 seconds, on each StartTimeDown.
        /// </summary>
        private float timer = 0f;
        private float time = 5f;
        /// <summary> Raised by the video's end callback; the run goes on in Update, as ItemADCarrotaJam pays. </summary>
        private bool _OnRelive = false;

        void Awake()
        {
            btnAgainCanvasGroup = btnAgainTF.gameObject.GetComponent<CanvasGroup>();
            btnHomeCanvasGroup = btnHomeTF.gameObject.GetComponent<CanvasGroup>();

            btnADVideoInitPos = btnADVideoTF.transform.localPosition;
            btnAngleInitPos = btnAngleTF.transform.localPosition;

        }

        public void StartTimeDown()
        {
            // Resetting the timer restarts the countdown from 5 on every fall.
            timer = time;
            // A revive hid the choices (ReliveLayout); each fall offers them again.
            foreach (Transform t in new[] { tipsText.transform, orTF, btnADVideoTF, btnAngleTF }) t.gameObject.SetActive(true);
            timeDownText.text = timer.ToString("0"); 
            // Ten yoyo loops of 0.5 s after a 0.5 s delay pulse the number for about as long as
            // the countdown lasts.
            timeDownText.transform.DOScale(1.2f, 0.5f).SetLoops(10, LoopType.Yoyo).SetDelay(0.5f);
            // The countdown is a coroutine, so StopAllCoroutines or deactivating the panel halts
            // it before ShowEnd runs.
            StartCoroutine(TimeDown());
        }

        IEnumerator TimeDown()
        {
            while (timer > 0)
            {
                timer -= Time.deltaTime;
                // Clamping keeps the last frame's overshoot from showing a negative, and "0"
                // rounds, so 4.6 shows as 5.
                timeDownText.text = Mathf.Max(timer, 0f).ToString("0"); 
                yield return null;
            }

            ShowEnd();
        }

        void Update()
        {
            if (_OnRelive)
            {
                _OnRelive = false;
                Relive();
            }
        }

        public void OnADVideoBtnClicked()
        {
            soundManager.PlayBtnFX();
            // Without a loaded video the countdown keeps running and only a log entry is made.
            if (DAPCenter.VIDEO != null && DAPCenter.VIDEO.Loaded)
            {
                // The countdown holds while the video plays, as the game stands under a full-screen ad.
                StopAllCoroutines();
                DAPCenter.VIDEO.Play().WaitForEnd(() => { _OnRelive = true; });
            }
            else
            {
                DAPLog.Add("Video load fail", this);
            }
        }

        /// <summary> Spends one revive angel (item 102) from the bag; with none there nothing happens. </summary>
        public void OnAngleBtnClicked()
        {
            soundManager.PlayBtnFX();
            // With no angel, the click is ignored and the countdown continues.
            if (!dataManager.HasItemAngle()) return;
            dataManager.ReduceBag(102);
            itemSkillManager.UseById(102);
            Relive();
        }

        /// <summary> Closes the panel, which stops its countdown, and lets the run go on with its score. </summary>
        void Relive()
        {
            ReliveLayout();
            // Deactivating the panel stops TimeDown, so ShowEnd is not reached after a revive.
            gameObject.SetActive(false);
            gameManager.Relive();
        }

        public void ReliveLayout()
        {
            tipsText.gameObject.SetActive(false);
            btnADVideoTF.gameObject.SetActive(false);
            btnAngleTF.gameObject.SetActive(false);
            orTF.gameObject.SetActive(false);
        }

        public void ShowEnd()
        {
            tipsText.gameObject.SetActive(false);
            orTF.gameObject.SetActive(false);
            btnADVideoTF.gameObject.SetActive(false);
            btnAngleTF.gameObject.SetActive(false);

            btnAgainCanvasGroup.alpha = 0f;
            btnHomeCanvasGroup.alpha = 0f;
            btnAgainTF.gameObject.SetActive(true);
            btnHomeTF.gameObject.SetActive(true);
            
            btnAgainCanvasGroup.DOFade(1f, 0.2f);
            btnHomeCanvasGroup.DOFade(1f, 0.2f);

            // The score is read from dataManager.SCORE at the moment the countdown ends.
            scoreText.text = dataManager.SCORE.GetPoint().ToString();
            accountText.gameObject.SetActive(true);
            scoreText.gameObject.SetActive(true);
            // Scaling to 1 with OutBack makes these texts overshoot slightly before settling.
            accountText.transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
            scoreText.transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
        }
    }
}
