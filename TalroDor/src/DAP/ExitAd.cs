namespace DAP
{
    /// <summary>
    /// The exit ad placement. Only IExitAdBridge names it, and nothing creates one.
    /// </summary>
    public class ExitAd
    {
    }
}
