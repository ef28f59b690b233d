// Stand-in for Unity's audio: AudioSource keeps its clip, volume and playing state (until the clip's length has
// passed); nothing is heard.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Host side: a clip of the given name and length in seconds.
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool isPlaying { get; private set; }

        float startedAt;

        public void Play() { isPlaying = m_Clip != null; startedAt = Time.realtimeSinceStartup; }

        // Called by the engine loop: a clip stops at its end (unscaled clock).
        void Update()
        {
            if (isPlaying && m_Clip != null && Time.realtimeSinceStartup - startedAt >= m_Clip.length) isPlaying = false;
        }
    }
}
