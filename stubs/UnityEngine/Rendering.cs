// Stand-in for Unity's rendering types (plain state, nothing is drawn): Camera, Renderer, SpriteRenderer, Sprite,
// Material, Texture2D, ParticleSystem.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // The first enabled Camera on an active object tagged "MainCamera", else the first enabled Camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var go in Engine.objects)
                    if (!go.destroyed && go.activeInHierarchy)
                        foreach (var c in go.components)
                            if (c is Camera cam && cam.on)
                            {
                                if (go.tag == "MainCamera") return cam;
                                first ??= cam;
                            }
                return first;
            }
        }

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        // Orthographic mapping through Screen.width/height around the camera's position (camera rotation ignored).
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographicSize * 2, w = h * aspect;
            var p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width - 0.5f) * w, p.y + (position.y / Screen.height - 0.5f) * h, p.z + position.z);
        }
    }

    public class Renderer : Component
    {
        Material mat;
        public int sortingOrder { get; set; }
        public Material material => mat ??= new Material();
        // Centred on the object; size = the drawn size (1 x 1 x 1 here, a sprite's bounds for a SpriteRenderer) times the scale.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, size = LocalSize;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
            }
        }
        internal virtual Vector3 LocalSize => Vector3.one;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        internal override Vector3 LocalSize => sprite is null ? Vector3.one : sprite.bounds.size;
    }

    // A blank placeholder of 1 x 1 units.
    public sealed class Sprite : Object
    {
        public Bounds bounds { get; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public sealed class Texture2D : Object { }

    public sealed class ParticleSystem : Component
    {
        public void Play() { }
    }
}
