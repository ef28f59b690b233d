using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// The reward burst: once given a target it flies there, covering speed × deltaTime of the remaining
    /// way each frame, and stops on arrival.
    /// </summary>
    public class EFFCarrotReward : MonoBehaviour
    {
        public float speed = 5f;
        Transform target;

        public void SetTargetPosition(Transform _target)
        {
            target = _target;
        }

        void Update()
        {
            if (target == null) return;
            transform.position = Vector3.Lerp(transform.position, target.position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, target.position) < 0.01f)
            {
                transform.position = target.position;
                target = null;
            }
        }
    }
}
