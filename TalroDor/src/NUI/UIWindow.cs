using UnityEngine;

namespace NUI
{
    /// <summary>
    /// A UI window; the sender of the UIClosed delegate.
    /// </summary>
    public class UIWindow : MonoBehaviour
    {
    }
}
