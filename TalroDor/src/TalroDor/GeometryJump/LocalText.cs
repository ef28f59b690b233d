/*
 * Sets a UI Text on the same object to DataManager.language[key] in Awake and again whenever
 * SettingGroup raises OnLocallized.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace TalroDor.GeometryJump
{
        public class LocalText : MonoBehaviour
        {
            public string key;

            void Awake()
            {
                SettingGroup.OnLocallized += Locallize;

                Locallize();
            }

            void OnEnable()
            {
                SettingGroup.OnLocallized += Locallize;
            }

            void OnDisable()
            {
                SettingGroup.OnLocallized -= Locallize;
            }

            /// <summary>
            /// Removing the handler on destroy keeps the static event from calling a destroyed
            /// label.
            /// </summary>
            void OnDestroy()
            {
                SettingGroup.OnLocallized -= Locallize;
        }
            void Locallize()
            {
            GetComponent<Text>().text = DataManager.language[key];
            }
        }
}
