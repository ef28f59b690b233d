using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// Hands out pooled copies of its prefabs by index, through the scene's BPoolMan; a copy comes
    /// back to the pool when it is deactivated.
    /// </summary>
    public class PoolManager : MonoBehaviour
    {
        public static PoolManager instance;

        public GameObject[] prefabs;

        void Awake()
        {
            instance = this;
        }

        public GameObject Get(int _index)
        {
            return BPoolMan.POOL["PoolManager"].Create(prefabs[_index]);
        }
    }
}
