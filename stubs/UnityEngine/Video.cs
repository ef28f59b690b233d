// Stand-in for Unity's VideoPlayer: no decoding; Prepare completes on the next frame, and a played clip reaches
// its end after `length` seconds (host-settable, default 3) of the unscaled clock.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        [SerializeField] bool m_IsLooping;
        [SerializeField] double m_Length = 3;

        // Host-settable clip length in seconds.
        public double length { get => m_Length; set => m_Length = value; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }

        bool preparing;
        float startedAt;

        public void Prepare() { if (!isPrepared) preparing = true; }

        public void Play()
        {
            if (isPlaying) return;
            isPrepared = true; preparing = false;
            isPlaying = true;
            startedAt = Time.realtimeSinceStartup;
        }

        // Called by the engine loop each frame, like any Behaviour's Update.
        void Update()
        {
            if (preparing)
            {
                preparing = false; isPrepared = true;
                prepareCompleted?.Invoke(this);
            }
            if (isPlaying && Time.realtimeSinceStartup - startedAt >= m_Length)
            {
                if (m_IsLooping) startedAt += (float)m_Length; else isPlaying = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
