// Stand-in for the Unity engine: colliders, rendering, sound, light, cameras and animation components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual Vector3 Centro => Vector3.zero;
        internal virtual Vector3 Tamano => Vector3.zero;

        /// The world box around the collider's box, through its transform.
        public Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 esquina = Centro + Vector3.Scale(Tamano / 2f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    Vector3 p = transform.TransformPoint(esquina);
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) / 2f, max - min);
            }
        }

        internal bool Activo => enabled && !destruido && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Centro => center;
        internal override Vector3 Tamano => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Centro => center;
        internal override Vector3 Tamano => Vector3.one * (2f * radius);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Centro => center;
        internal override Vector3 Tamano => new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius);
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray rayo, float distancia = float.PositiveInfinity)
        {
            var golpes = new List<RaycastHit>();
            foreach (GameObject go in Anfitrion.escena.ToArray())
                foreach (Component c in go.componentes)
                    if (c is Collider col && col.Activo && Corta(rayo, col.bounds, out float d) && d <= distancia)
                        golpes.Add(new RaycastHit { point = rayo.GetPoint(d), distance = d, collider = col });
            // Hits are sorted by distance here, whereas Unity's RaycastAll gives them in no
            // guaranteed order. Each hit is also found on the collider's world box, not its real
            // shape.
            golpes.Sort((a, b) => a.distance.CompareTo(b.distance));
            return golpes.ToArray();
        }

        /// Slab test; a box that holds the ray's origin is not hit.
        static bool Corta(Ray r, Bounds b, out float d)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, dir = { r.direction.x, r.direction.y, r.direction.z };
            float[] mn = { b.min.x, b.min.y, b.min.z }, mx = { b.max.x, b.max.y, b.max.z };
            d = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-9f)
                {
                    if (o[i] < mn[i] || o[i] > mx[i]) return false;
                    continue;
                }
                float t1 = (mn[i] - o[i]) / dir[i], t2 = (mx[i] - o[i]) / dir[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            d = tmin;
            return tmax >= tmin && tmin >= 0;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int ancho, int alto) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> valores = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> desplazamientos = new Dictionary<string, Vector2>();
        public Color color = Color.white;
        public Vector2 mainTextureScale = Vector2.one;
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

        public Material() { }
        public Material(Material m)
        {
            valores = new Dictionary<string, float>(m.valores);
            desplazamientos = new Dictionary<string, Vector2>(m.desplazamientos);
            color = m.color;
            mainTextureScale = m.mainTextureScale;
            name = m.name;
        }

        public void SetFloat(string nombre, float v) => valores[nombre] = v;
        public float GetFloat(string nombre) => valores.TryGetValue(nombre, out float v) ? v : 0f;
        public void SetTextureOffset(string nombre, Vector2 v) => desplazamientos[nombre] = v;
        public Vector2 GetTextureOffset(string nombre) => desplazamientos.TryGetValue(nombre, out Vector2 v) ? v : Vector2.zero;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        Material propio;

        /// Each renderer gets its own copy of its material on first read.
        public Material material
        {
            get => propio ??= new Material(sharedMaterial);
            set => propio = value;
        }

        internal override Component Copia()
        {
            var r = (Renderer)base.Copia();
            r.propio = null;
            return r;
        }
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string nombre, float largo = 1f) { name = nombre; length = largo; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double inicio = double.NegativeInfinity;
        /// <summary>
        /// Play only records the start time and makes no sound, unlike Unity. isPlaying then stays
        /// true for exactly the clip's length, as if the clip never looped.
        /// </summary>
        public void Play() { inicio = Anfitrion.tiempo; }
        public bool isPlaying => clip != null && Anfitrion.tiempo < inicio + clip.length;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Anfitrion.escena)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public float aspect => pixelRect.width / pixelRect.height;
        float Tangente => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        /// A perspective ray from the camera through a screen pixel (y upward).
        public Ray ScreenPointToRay(Vector3 pantalla)
        {
            Rect p = pixelRect;
            float nx = (pantalla.x - p.x) / p.width * 2f - 1f, ny = (pantalla.y - p.y) / p.height * 2f - 1f;
            Vector3 dir = new Vector3(nx * Tangente * aspect, ny * Tangente, 1f);
            // The ray starts at the camera's position, whereas Unity's ScreenPointToRay starts it
            // on the near clip plane.
            return new Ray(transform.position, transform.rotation * dir);
        }

        public Vector3 WorldToScreenPoint(Vector3 mundo)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (mundo - transform.position);
            Rect p = pixelRect;
            float nx = v.x / (v.z * Tangente * aspect), ny = v.y / (v.z * Tangente);
            return new Vector3(p.x + (nx + 1f) / 2f * p.width, p.y + (ny + 1f) / 2f * p.height, v.z);
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> eventos = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evento) => eventos.Add(evento);
    }

    public class AnimationState
    {
        public string name;
        public int layer;
        public float speed = 1f;
        public float time;
        public float length = 1f;
        public bool enabled;
        internal AnimationClip clip;
    }

    /// Plays named clips for their length and sends their events; no bone is moved.
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> estados = new Dictionary<string, AnimationState>();

        internal override Component Copia()
        {
            var a = (Animation)base.Copia();
            a.estados = new Dictionary<string, AnimationState>();
            foreach (var e in estados)
                a.estados[e.Key] = new AnimationState { name = e.Value.name, layer = e.Value.layer, speed = e.Value.speed, length = e.Value.length, clip = e.Value.clip };
            return a;
        }

        public AnimationState this[string nombre]
        {
            get
            {
                if (!estados.TryGetValue(nombre, out AnimationState e))
                    estados[nombre] = e = new AnimationState { name = nombre };
                return e;
            }
        }

        public void AddClip(AnimationClip clip, string nombre) => this[nombre].clip = clip;

        /// Stops the clips of the same layer; a clip already playing is not rewound.
        public bool Play(string nombre)
        {
            AnimationState e = this[nombre];
            foreach (AnimationState o in estados.Values)
                if (o != e && o.layer == e.layer && o.enabled) { o.enabled = false; o.time = 0; }
            e.enabled = true;
            // Any name gets a state, and true is returned even when no clip was added. Unity
            // returns false when the animation cannot be played.
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState e in estados.Values) { e.enabled = false; e.time = 0; }
        }

        public bool IsPlaying(string nombre) => estados.TryGetValue(nombre, out AnimationState e) && e.enabled;
        public bool isPlaying
        {
            get
            {
                foreach (AnimationState e in estados.Values)
                    if (e.enabled) return true;
                return false;
            }
        }

        /// An event is sent to the object's scripts when the playing clip's time passes it.
        internal void Avanzar(float dt)
        {
            foreach (AnimationState e in new List<AnimationState>(estados.Values))
            {
                if (!e.enabled) continue;
                float antes = e.time;
                e.time += dt * e.speed;
                if (e.clip != null)
                    foreach (AnimationEvent ev in e.clip.eventos)
                        if (antes <= ev.time && ev.time < e.time)
                            foreach (Component c in gameObject.componentes.ToArray())
                                if (c is MonoBehaviour mb && mb.Tiene(ev.functionName)) Anfitrion.Enviar(mb, ev.functionName);
                // Every state stops and rewinds once it passes its length, as if each clip played
                // once. That length stays 1 unless it is set, whereas in Unity a state's length
                // comes from its clip.
                if (e.time > e.length || e.time < 0) { e.enabled = false; e.time = 0; }
            }
        }
    }
}
