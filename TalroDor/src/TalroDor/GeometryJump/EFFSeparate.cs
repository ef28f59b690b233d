using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary> The burst where the split pickup is taken (SeparateLogic moves it there first). </summary>
    public class EFFSeparate : MonoBehaviour
    {
        public static EFFSeparate instance;

        void Awake()
        {
            instance = this;
        }

        public void DoSeparate()
        {
            GetComponent<ParticleSystem>().Play();
        }
    }
}
