using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary> Plays the window and button sounds while the sound setting is on. </summary>
    public class SoundManager : MonoBehaviorHelper
    {
        public AudioSource winFX;
        public AudioSource btnFX;

        public void PlayWinFX()
        {
            if (dataManager.GetSoundState()) winFX.Play();
        }

        public void PlayBtnFX()
        {
            if (dataManager.GetSoundState()) btnFX.Play();
        }
    }
}
