/*
 * Launches when RequestCommand receives exactly the Command string; null or empty requests are
 * ignored.
 */
using UnityEngine;

public class NSCommandLaunch : NSLaunch
{
    public string Command;
    public void RequestCommand(string _command)
    {
        if (string.IsNullOrEmpty(_command))
        { return; }
        if (_command.Equals(Command))
        {
            Launch();
        }
    }
}
