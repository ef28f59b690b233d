using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// The player: a left touch jumps one step, a right touch two. Landing on a platform scores,
    /// counts and lets the platform act; landing on none ends the run. The camera follows.
    /// </summary>
    public class PlayerManager : MonoBehaviorHelper
    {
        public GameOverGroupManager gameOverGroup;
        public float jumpTime = 0.3f;
        public float jumpHeight = 1.2f;
        public float bigJumpHeight = 2.5f;
        /// <summary> Camera x is kept this far ahead of the player. </summary>
        public float camOffset = 4f;

        bool jumping;
        bool paused;
        float fromX, toX, baseY, height, time, elapsed;

        void Start()
        {
            baseY = transform.position.y;
        }

        void OnEnable()
        {
            InputTouch.OnTouchLeft += OnTouchLeft;
            InputTouch.OnTouchRight += OnTouchRight;
        }

        void OnDisable()
        {
            InputTouch.OnTouchLeft -= OnTouchLeft;
            InputTouch.OnTouchRight -= OnTouchRight;
        }

        void OnTouchLeft() { OnTouch(1); }
        void OnTouchRight() { OnTouch(2); }

        void OnTouch(int _steps)
        {
            if (paused)
            {
                // The touch that ends the guide's pause only ends it.
                paused = false;
                Time.timeScale = 1f;
                canvasManager.HideGuide();
                return;
            }
            if (jumping) return;
            Jump(_steps * gameManager.smallSpace, jumpTime, jumpHeight);
        }

        /// <summary> Holds play (time stands) until the next touch. </summary>
        public void GamePause()
        {
            paused = true;
            Time.timeScale = 0f;
        }

        /// <summary> Jumps _distance forward in _time, higher than a step. </summary>
        public void DoBigJump(float _distance, int _numJumps, float _time)
        {
            Jump(_distance, _time, bigJumpHeight);
        }

        void Jump(float _distance, float _time, float _height)
        {
            jumping = true;
            fromX = transform.position.x;
            toX = fromX + _distance;
            time = _time;
            height = _height;
            elapsed = 0f;
        }

        void Update()
        {
            if (!jumping) return;
            elapsed += Time.deltaTime;
            float k = Mathf.Clamp01(elapsed / time);
            float arc = Mathf.Sin(Mathf.PI * k) * height;
            transform.position = new Vector3(Mathf.Lerp(fromX, toX, k), baseY + arc, transform.position.z);
            if (k >= 1f) Land();
        }

        void LateUpdate()
        {
            Vector3 c = cam.transform.position;
            cam.transform.position = new Vector3(transform.position.x + camOffset, c.y, c.z);
        }

        void Land()
        {
            BasePlantform p = gameManager.PlatformAt(transform.position.x);
            if (p == null)
            {
                LaunchGameOver();
                return;
            }
            dataManager.AddPoint(1);
            dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtJumpDay);
            dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtJumpOnce);
            // The platform frees the player for the next jump; a SpeedUp jumps on instead.
            p.DoSpecialEFF(() => { jumping = false; });
            PlatformLogic normal = p as PlatformLogic;
            if (normal != null) normal.FadeOut();
        }

        /// <summary> Ends the run once: counts the death and starts the game-over countdown. </summary>
        public void LaunchGameOver()
        {
            if (!gameManager.isGaming) return;
            gameManager.isGaming = false;
            jumping = false;
            dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtDeathDay);
            dataManager.UpdateDailyTargetProcessFromBuffer();
            gameOverGroup.gameObject.SetActive(true);
            gameOverGroup.StartTimeDown();
        }
    }
}
