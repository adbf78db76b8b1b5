// Stand-in for the Unity engine: objects, game objects, components and transforms of a scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int siguiente_id;
        int id = ++siguiente_id;
        internal bool destruido;
        string nombre;

        public virtual string name { get => nombre; set => nombre = value; }
        public int GetInstanceID() => id;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool a_nulo = ReferenceEquals(a, null) || a.destruido;
            bool b_nulo = ReferenceEquals(b, null) || b.destruido;
            if (a_nulo || b_nulo) return a_nulo && b_nulo;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destruido);
        public override int GetHashCode() => id;
        /// <summary>
        /// Only the name is returned, whereas Unity adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        internal Object Copia_superficial()
        {
            Object c = (Object)MemberwiseClone();
            c.id = ++siguiente_id;
            c.destruido = false;
            return c;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return go.Clonar();
            if (original is Component c) return c.gameObject.Clonar().GetComponent(c.GetType());
            return original.Copia_superficial();
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Anfitrion.Destruir_despues(obj, t);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        bool activo = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string nombre)
        {
            name = nombre;
            Agregar(new Transform());
            Anfitrion.Entrar_escena(this);
        }
        GameObject(bool sin_escena) { }

        public Transform transform => (Transform)componentes[0];
        public GameObject gameObject => this;
        public bool activeSelf => activo;
        public bool activeInHierarchy => activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined just compares unequal in this stub, unlike Unity, which
        /// reports an error.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool valor)
        {
            if (activo == valor) return;
            // Unlike Unity, no OnEnable or OnDisable message is sent to the scripts when the state
            // changes.
            activo = valor;
            // Deactivating stops the coroutines of every script that leaves the active hierarchy.
            if (!valor)
                foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true))
                    mb.StopAllCoroutines();
        }

        /// <summary>
        /// Adding a component here only attaches it, whereas Unity would call its Awake and
        /// OnEnable at once.
        /// </summary>
        T Agregar<T>(T c) where T : Component
        {
            c.go = this;
            componentes.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => Agregar(new T());
        public Component AddComponent(Type tipo) => Agregar((Component)Activator.CreateInstance(tipo));

        public T GetComponent<T>()
        {
            foreach (Component c in componentes)
                if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type tipo)
        {
            foreach (Component c in componentes)
                if (tipo.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool inactivos = false)
        {
            T[] todos = GetComponentsInChildren<T>(inactivos);
            return todos.Length > 0 ? todos[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool inactivos = false)
        {
            var lista = new List<T>();
            Reunir(transform, lista, inactivos);
            return lista.ToArray();
        }

        static void Reunir<T>(Transform t, List<T> lista, bool inactivos)
        {
            if (!inactivos && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.componentes)
                if (c is T x) lista.Add(x);
            foreach (Transform h in t.hijos)
                Reunir(h, lista, inactivos);
        }

        /// <summary>
        /// Inactive parents are searched too, unlike Unity's default, which skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T x = t.gameObject.GetComponent<T>();
                if (x != null) return x;
            }
            return default;
        }

        public static GameObject Find(string nombre)
        {
            string[] partes = nombre.Trim('/').Split('/');
            foreach (GameObject go in Anfitrion.escena)
            {
                if (!go.activeInHierarchy || go.name != partes[0]) continue;
                if (partes.Length == 1) return go;
                if (go.transform.parent != null) continue;
                Transform t = go.transform.Find(string.Join("/", partes, 1, partes.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string t)
        {
            foreach (GameObject go in Anfitrion.escena)
                if (go.tag == t && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string t)
        {
            var lista = new List<GameObject>();
            foreach (GameObject go in Anfitrion.escena)
                if (go.tag == t && go.activeInHierarchy) lista.Add(go);
            return lista.ToArray();
        }

        /// Copies the whole tree with its components; references inside the tree point at the copies.
        internal GameObject Clonar()
        {
            var mapa = new Dictionary<Object, Object>();
            GameObject copia = Clonar_arbol(this, null, mapa);
            copia.name = name + "(Clone)";
            foreach (Object o in mapa.Values)
                if (o is MonoBehaviour mb) Rehacer_referencias(mb, mapa);
            return copia;
        }

        static GameObject Clonar_arbol(GameObject original, Transform padre, Dictionary<Object, Object> mapa)
        {
            var go = new GameObject(true) { name = original.name, tag = original.tag, activo = original.activo };
            mapa[original] = go;
            foreach (Component c in original.componentes)
            {
                // Components are copied field by field, private and non-serialized fields
                // included, whereas Unity copies only serialized fields.
                Component k = c is Transform t ? t.Copia_transform() : c.Copia();
                go.Agregar(k);
                mapa[c] = k;
            }
            go.transform.padre = padre;
            padre?.hijos.Add(go.transform);
            Anfitrion.Entrar_escena(go);
            foreach (Transform h in original.transform.hijos)
                Clonar_arbol(h.gameObject, go.transform, mapa);
            return go;
        }

        /// <summary>
        /// Only fields that hold an Object directly are remapped; references inside arrays or lists
        /// still point at the original tree, unlike Unity.
        /// </summary>
        static void Rehacer_referencias(MonoBehaviour mb, Dictionary<Object, Object> mapa)
        {
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(mb) is Object o && mapa.TryGetValue(o, out Object nuevo))
                        f.SetValue(mb, nuevo);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool inactivos = false) => go.GetComponentInChildren<T>(inactivos);
        public T[] GetComponentsInChildren<T>(bool inactivos = false) => go.GetComponentsInChildren<T>(inactivos);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        /// The copy that Instantiate makes; engine state that belongs to one object starts anew.
        internal virtual Component Copia() => (Component)Copia_superficial();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool Activo => enabled && !destruido && go.activeInHierarchy;
    }

    public class Transform : Component
    {
        internal Transform padre;
        internal readonly List<Transform> hijos = new List<Transform>();
        Vector3 pos_local;
        Quaternion rot_local = Quaternion.identity;
        Vector3 escala_local = Vector3.one;

        internal Transform Copia_transform() => new Transform { pos_local = pos_local, rot_local = rot_local, escala_local = escala_local };

        public Transform parent { get => padre; set => SetParent(value, true); }
        public Transform root => padre == null ? this : padre.root;

        /// <summary>
        /// Only world position and rotation are kept here; world scale is not, unlike Unity's
        /// SetParent.
        /// </summary>
        public void SetParent(Transform nuevo, bool mantener_mundo = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            padre?.hijos.Remove(this);
            padre = nuevo;
            nuevo?.hijos.Add(this);
            if (mantener_mundo)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 localPosition { get => pos_local; set => pos_local = value; }
        public Quaternion localRotation { get => rot_local; set => rot_local = value; }
        public Vector3 localScale { get => escala_local; set => escala_local = value; }

        public Vector3 position
        {
            get => padre == null ? pos_local : padre.TransformPoint(pos_local);
            set => pos_local = padre == null ? value : padre.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => padre == null ? rot_local : padre.rotation * rot_local;
            set => rot_local = padre == null ? value : Quaternion.Inverse(padre.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = pos_local + rot_local * Vector3.Scale(escala_local, p);
            return padre == null ? local : padre.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (padre != null) p = padre.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(rot_local) * (p - pos_local);
            return new Vector3(v.x / escala_local.x, v.y / escala_local.y, v.z / escala_local.z);
        }

        /// Finds a child by name or by a path such as "Canvas/Barra_vida"; inactive children too.
        public Transform Find(string camino)
        {
            Transform t = this;
            foreach (string parte in camino.Split('/'))
            {
                Transform hallado = null;
                foreach (Transform h in t.hijos)
                    if (h.name == parte) { hallado = h; break; }
                if (hallado == null) return null;
                t = hallado;
            }
            return t;
        }

        public void LookAt(Transform objetivo) => LookAt(objetivo.position, Vector3.up);
        public void LookAt(Vector3 objetivo) => LookAt(objetivo, Vector3.up);
        public void LookAt(Vector3 objetivo, Vector3 arriba)
        {
            Vector3 dir = objetivo - position;
            if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, arriba);
        }

        public void Rotate(float ex, float ey, float ez) => Rotate(new Vector3(ex, ey, ez));
        public void Rotate(Vector3 euler) => rot_local = rot_local * Quaternion.Euler(euler);

        public void Translate(Vector3 desplazamiento) => position += rotation * desplazamiento;
    }
}
