using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// 设置: music, sound and language, kept in PlayerPrefs. Music and sound start on, the
    /// language starts as English; true means Chinese, as DataManager.InitPrefs reads it.
    /// </summary>
    public class SettingGroup
    {
        const string MUSIC_KEY = "Music";
        const string SOUND_KEY = "Sound";
        const string LANGUAGE_KEY = "Language";

        public delegate void Locallized();
        /// <summary> Raised after the language changed; LocalTexts read their texts again. </summary>
        public static event Locallized OnLocallized;

        public bool GetMusicState()
        {
            return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
        }

        public void SetMusicState(bool _state)
        {
            PlayerPrefs.SetInt(MUSIC_KEY, _state ? 1 : 0);
            PlayerPrefs.Save();
        }

        public bool GetSoundState()
        {
            return PlayerPrefs.GetInt(SOUND_KEY, 1) == 1;
        }

        public void SetSoundState(bool _state)
        {
            PlayerPrefs.SetInt(SOUND_KEY, _state ? 1 : 0);
            PlayerPrefs.Save();
        }

        public bool GetLanguage()
        {
            return PlayerPrefs.GetInt(LANGUAGE_KEY, 0) == 1;
        }

        /// <summary>
        /// Saves the choice, points DataManager.language at that table and tells the texts.
        /// </summary>
        public void SetLanguage(bool _language)
        {
            PlayerPrefs.SetInt(LANGUAGE_KEY, _language ? 1 : 0);
            PlayerPrefs.Save();
            DataManager.language = _language ? DataManager.languageCH : DataManager.languageEN;
            if (OnLocallized != null) OnLocallized();
        }
    }
}
