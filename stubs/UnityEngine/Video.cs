// Stand-in for Unity's VideoPlayer: no decoding; Prepare completes on the next frame, and a played clip reaches
// its end after 3 seconds of the unscaled clock.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        // The clip's length in seconds.
        const double Length = 3;

        bool isPrepared, isPlaying, preparing;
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
            if (isPlaying && Time.realtimeSinceStartup - startedAt >= Length)
            {
                isPlaying = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
