using UnityEngine;
using DG.Tweening;
using NL;

namespace TalroDor.GeometryJump
{
    [SerializeField]
    public class LocalLanguage : IFRoot
    {
        public string key;
        public string ch;
        public string en;
    }

    /// <summary>
    /// Fills both language tables per row; a reloaded scene reads the table again over them.
    /// </summary>
    public class LocalLanguageReader : BCInfo<LocalLanguage>
    { 
        protected override void OnSerial(NLIni _ini, LocalLanguage t)
        {
            DataManager.languageCH[t.key] = t.ch;
            DataManager.languageEN[t.key] = t.en;
        }
    }
}
