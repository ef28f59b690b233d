/*
 * Turns input into events. During a game, the Began phase of the first touch on the left or right
 * half of the screen raises OnTouchScreen and then OnTouchLeft or OnTouchRight. Outside a game,
 * touches are ignored and Escape opens or closes a quit dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace TalroDor.GeometryJump
{
    public class InputTouch : MonoBehaviorHelper
    {
        private GameManager GM;

        public Transform tipDialog;
        private bool quiting;
        private Transform quitTF;

        public delegate void TouchLeft();
        public delegate void TouchRight();
        public delegate void TouchScreen();
        public static event TouchLeft OnTouchLeft;
        public static event TouchRight OnTouchRight;
        public static event TouchScreen OnTouchScreen;

        void Awake() { GM = gameManager; }
        void Update()
        {
            // In the menu, the quiting flag pairs each Escape press with opening or closing the
            // same dialog instance.
            if (!GM.isGaming)
            {
                if (Input.GetKeyDown(KeyCode.Escape) && !quiting)
                {
                    quiting = true;
                    quitTF = Instantiate(tipDialog);
                    quitTF.SetParent(canvasManager.transform, false);
                    // Confirming the dialog quits the application, and it is parented under the
                    // canvas without keeping world position.
                    quitTF.GetComponent<TipDialog>().Show(DataManager.language["Quit"], DataManager.language["WantToQuit"], delegate ()
                    { 
                        Application.Quit();
                    }, null, Ease.InOutElastic);
                }
                else if (Input.GetKeyDown(KeyCode.Escape) && quiting)
                {
                    quiting = false;
                    quitTF.GetComponent<TipDialog>().OnCloseBtnClicked();
                    quitTF = null;
                }
                return;
            }
            // Only touch 0 is read, and only in its Began phase, so moved or held touches do
            // nothing.
            if (Input.touchCount > 0)
            {
                Touch _t = Input.GetTouch(0);
                switch (_t.phase)
                {
                    case TouchPhase.Began:
                        {
                            // A touch exactly at the midpoint counts as right; on a 1080-wide
                            // screen, x 540 goes right.
                            if (_t.position.x < (Screen.width / 2f))
                            {
                                _OnTouchLeft();
                                return;
                            }
                            else
                            {
                                _OnTouchRight();
                                return;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// The null checks skip events with no subscribers, and OnTouchScreen fires before the side
        /// event.
        /// </summary>
        void _OnTouchLeft() { if (OnTouchScreen != null) { OnTouchScreen(); } if (OnTouchLeft != null) { OnTouchLeft(); } }
        void _OnTouchRight() { if (OnTouchScreen != null) { OnTouchScreen(); } if (OnTouchRight != null) { OnTouchRight(); } }
    }
}
