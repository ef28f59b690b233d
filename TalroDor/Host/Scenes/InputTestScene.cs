using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TalroDor.Host
{
    /// <summary>
    /// The input samples: a main camera, the object with InputTest (keys W, S, R, G,
    /// line and circle strokes, a press, a long touch, a shake) and the UI object with testUi (a press).
    /// The screen shows where each sample object is and how big: a Text per object stands in for the view.
    /// </summary>
    public class InputTestScene : IHostScene
    {
        public string Name => "InputTest";

        public void Build()
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographic = true;
            new GameObject("EventSystem").AddComponent<EventSystem>();
            View(new GameObject("InputTest").AddComponent<InputTest>().transform);
            View(new GameObject("testUi").AddComponent<testUi>().transform);
        }

        static void View(Transform target)
        {
            GameObject view = new GameObject(target.name + " (view)");
            view.AddComponent<Text>();
            view.AddComponent<TransformView>().Target = target;
        }

        public bool Command(string line)
        {
            return false;
        }
    }

    /// <summary>Writes its target's position and scale into the Text beside it each frame.</summary>
    public class TransformView : MonoBehaviour
    {
        public Transform Target;

        void LateUpdate()
        {
            Vector3 p = Target.position;
            GetComponent<Text>().text = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "at ({0:0.00}, {1:0.00}, {2:0.00}) scale {3:0.00}", p.x, p.y, p.z, Target.localScale.x);
        }
    }
}
