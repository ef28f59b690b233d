namespace TalroDor.Host
{
    /// <summary>
    /// One scene the host can load: builds the scene's objects in code, as the engine would load
    /// them, and answers the typed lines that only this scene knows.
    /// </summary>
    public interface IHostScene
    {
        /// <summary>The scene's name, as typed on the command line and loaded by SceneManager.</summary>
        string Name { get; }

        /// <summary>Creates the scene's objects (called by the engine when the scene loads).</summary>
        void Build();

        /// <summary>Handles a typed line the common commands don't; false when it is unknown.</summary>
        bool Command(string line);
    }
}
