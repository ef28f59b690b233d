// Stand-in for Unity's audio: AudioSource keeps its clip and volume, AudioClip its length; the clip and its length
// come in serialized fields, as a scene load fills them. Nothing is heard: Play does nothing.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField] float m_Length;

        AudioClip() { }

        // In seconds.
        public float length => m_Length;
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1;

        public AudioClip clip => m_Clip;
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

        public void Play() { }
    }
}
