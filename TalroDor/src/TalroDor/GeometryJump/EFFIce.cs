using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary> The burst where ice is picked up (IceLogic moves it there first). </summary>
    public class EFFIce : MonoBehaviour
    {
        public static EFFIce instance;

        void Awake()
        {
            instance = this;
        }

        public void DoIce()
        {
            GetComponent<ParticleSystem>().Play();
        }
    }
}
