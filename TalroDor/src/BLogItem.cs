/*
 * Writes each assigned string into UILog, doing nothing while UILog is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class BLogItem : MonoBehaviour {
    public Text UILog;
    public string Log {
        set {
            if (UILog != null) UILog.text = value;
        }
    }
}
