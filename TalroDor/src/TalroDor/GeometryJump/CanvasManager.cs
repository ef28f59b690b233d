/*
 * Keeps the HUD's point, diamond and life texts in step with DataManager. OnEnable subscribes to
 * its static set events and OnDisable removes them. Start writes the current values once. Guides
 * are children of guides, shown one by name and hidden all together.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// The HUD: shows DataManager's score, diamond and life as they change, and the first-time
    /// guides (the children of guides, by name).
    /// </summary>
    public class CanvasManager : MonoBehaviorHelper
    {
        public Text pointText;
        public Text diamondText;
        public Text lifeText;
        public Transform guides;

        void OnEnable()
        {
            DataManager.OnSetPoint += OnSetPoint;
            DataManager.OnSetDiamond += OnSetDiamond;
            DataManager.OnSetLife += OnSetLife;
        }

        void OnDisable()
        {
            DataManager.OnSetPoint -= OnSetPoint;
            DataManager.OnSetDiamond -= OnSetDiamond;
            DataManager.OnSetLife -= OnSetLife;
        }

        /// <summary>
        /// The events fire only on a change, so the texts are filled here from the current values.
        /// </summary>
        void Start()
        {
            pointText.text = dataManager.GetPoint().ToString();
            diamondText.text = dataManager.GetDiamond().ToString();
            lifeText.text = dataManager.GetLife().ToString();
        }

        /// <summary>
        /// Only the first argument is shown; the second is ignored.
        /// </summary>
        void OnSetPoint(int _point, int _thisPoint) { pointText.text = _point.ToString(); }
        void OnSetDiamond(int _diamond, int _lastDiamond) { diamondText.text = _diamond.ToString(); }
        void OnSetLife(int _life) { lifeText.text = _life.ToString(); }

        /// <summary> "Dangerous", "Ice", "NoGap", "Separate" or "SpeedUp" </summary>
        public void ShowGuide(string _name)
        {
            // _name must name a child of guides; otherwise Find returns null and this throws.
            guides.Find(_name).gameObject.SetActive(true);
        }

        public void HideGuide()
        {
            // Hides every child, so the caller need not know which guide is showing.
            for (int i = 0; i < guides.childCount; i++)
            {
                guides.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
