// Stand-in for UnityEngine's cameras, renderers, materials, meshes, particle systems, GUIText,
// GUITexture and Gizmos: they keep their state (colours, offsets, what is playing) and draw nothing.
// Camera projects with a plain perspective of its transform.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material() { }
        public Material(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
    }

    public class Renderer : Component
    {
        Material instanceMaterial;
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        /// <summary>The renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get => instanceMaterial ?? (instanceMaterial = new Material(sharedMaterial));
            set => instanceMaterial = sharedMaterial = value;
        }
        public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public int vertexCount;
    }

    /// <summary>Holds a mesh; a scene's meshes are found by FindObjectOfType(typeof(Mesh)) through it.</summary>
    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class ParticleSystem : Component, EngineLoop.ITicking
    {
        /// <summary>
        /// Starts stopped, whereas a Unity particle system with its default playOnAwake starts
        /// playing on its own.
        /// </summary>
        float playedFor = -1;
        public float duration = 1f;
        public float startLifetime = 1f;
        public bool loop;
        public bool isPlaying => playedFor >= 0 && (loop || playedFor < duration + startLifetime);
        public void Play() => playedFor = 0;
        public void Stop() => playedFor = -1;
        void EngineLoop.ITicking.Tick(float dt)
        {
            if (playedFor >= 0) playedFor += dt;
        }
    }

    public class GUIElement : Behaviour
    {
        public Color color = Color.white;
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Material material = new Material();
    }

    public class GUITexture : GUIElement
    {
        public Rect pixelInset;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float depth;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main =>
            FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        float Focal => Screen.height * 0.5f / (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = new Vector3(position.x - Screen.width * 0.5f, position.y - Screen.height * 0.5f, Focal);
            // The ray starts at the camera position, whereas Unity's starts on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * local);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * position.z / Focal, (position.y - Screen.height * 0.5f) * position.z / Focal, position.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = local.z == 0 ? 0 : Focal / local.z;
            return new Vector3(Screen.width * 0.5f + local.x * scale, Screen.height * 0.5f + local.y * scale, local.z);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Draws nothing, whereas Unity draws gizmo lines and icons in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }
}
