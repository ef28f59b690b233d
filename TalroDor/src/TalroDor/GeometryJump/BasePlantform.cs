using UnityEngine;
using DG.Tweening;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// A platform slot the player can land on. PlayerManager calls DoSpecialEFF on landing and
    /// frees the player for the next jump when the platform calls back.
    /// </summary>
    public class BasePlantform : MonoBehaviorHelper
    {
        public delegate void callback();

        /// <summary> Laid by GameManager.DoNoGap to bridge a gap. </summary>
        public bool isNoGap;
        /// <summary> True while the platform is going away; it can't be landed on then. </summary>
        public bool isMoving;

        /// <summary>
        /// The platform drops 3 below its place in 0.3 s, then hides and goes back, ready to be
        /// laid again.
        /// </summary>
        public virtual void DoMove()
        {
            if (isMoving)
            {
                return;
            }
            isMoving = true;
            Vector3 home = transform.position;
            transform.DOMove(home + Vector3.down * 3f, 0.3f).OnComplete(() => {
                gameObject.SetActive(false);
                transform.position = home;
                isMoving = false;
            });
        }

        /// <summary> A plain platform only calls back. </summary>
        public virtual void DoSpecialEFF(callback _callback)
        {
            _callback();
        }
    }
}
