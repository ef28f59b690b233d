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
            GameObject cam = new GameObject("Main Camera");
            cam.AddComponent<Camera>();
            LogToLogo logo = new GameObject("Logo").AddComponent<LogToLogo>();
            logo.bgColor = Color.white;
        }

        public bool Command(string line)
        {
            return false;
        }
    }
}
