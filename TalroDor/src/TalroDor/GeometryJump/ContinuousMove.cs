using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// The chaser: moves right at a steady speed during a run, starting startBehind units behind
    /// the player; reaching the player ends the run. Ice slows it for a while.
    /// </summary>
    public class ContinuousMove : MonoBehaviorHelper
    {
        public float speed = 1.5f;
        public float slowSpeed = 0.5f;
        public float slowDuration = 5f;
        public float startBehind = 6f;

        public bool isSlowDown;

        void Start()
        {
            SetBack();
        }

        /// <summary> Puts the chaser startBehind units behind the player. </summary>
        public void SetBack()
        {
            Vector3 p = playerManager.transform.position;
            transform.position = new Vector3(p.x - startBehind, p.y, p.z);
        }

        void Update()
        {
            if (!gameManager.isGaming) return;
            float s = isSlowDown ? slowSpeed : speed;
            transform.position = transform.position + Vector3.right * s * Time.deltaTime;
            if (transform.position.x >= playerManager.transform.position.x)
            {
                playerManager.LaunchGameOver();
            }
        }

        public void IceBoss()
        {
            isSlowDown = true;
            Invoke("EndSlowDown", slowDuration);
        }

        void EndSlowDown()
        {
            isSlowDown = false;
        }
    }
}
