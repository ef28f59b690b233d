using UnityEngine;

namespace TalroDor.Host
{
    /// <summary>
    /// The first scene: the maker's logo (LogToLogo), which then loads "GeometryJump".
    /// </summary>
    public class LogoScene : IHostScene
    {
        public string Name => "Logo";

        public void Build()
        {
            new GameObject("Logo").AddComponent<LogToLogo>();
        }

        public bool Command(string line)
        {
            return false;
        }
    }
}
