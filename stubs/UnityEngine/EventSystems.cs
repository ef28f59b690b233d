// Stand-in for Unity's UnityEngine.EventSystems: no raycasting; the host sends pointer down/click to a named object,
// delivered like ExecuteEvents does (to the first object up the parent chain that has a handler).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class PointerEventData { }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public class PhysicsRaycaster : UIBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_current;
        // The last enabled EventSystem, null when the scene has none (as in Unity).
        public static EventSystem current => s_current != null ? s_current : null;

        void OnEnable() { s_current = this; }
        void OnDisable() { if (s_current == this) s_current = null; }

        // No raycasting: the pointer is never over a UI object.
        public bool IsPointerOverGameObject() => false;

        // ---- host side ----
        public static bool SendPointerDown(GameObject go) =>
            Send<IPointerDownHandler>(go, (h, e) => h.OnPointerDown(e));

        // Also presses a UnityEngine.UI.Button on the object (Button handles the click itself).
        public static bool SendPointerClick(GameObject go) =>
            Send<IPointerClickHandler>(go, (h, e) => h.OnPointerClick(e));

        static bool Send<T>(GameObject go, System.Action<T, PointerEventData> call) where T : class, IEventSystemHandler
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var handlers = new List<T>();
                foreach (var c in t.gameObject.GetComponents<Component>())
                    if (c is T h && (!(c is Behaviour b) || b.enabled)) handlers.Add(h);
                if (handlers.Count == 0) continue;
                var data = new PointerEventData();
                foreach (var h in handlers) call(h, data);
                return true;
            }
            return false;
        }
    }
}
