// Stand-in for the Unity engine: the host's side. It holds the scene and runs its frames as Unity does;
// a host (the example, the tests) makes the scene, registers assets, moves the pointer and steps frames.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Anfitrion
    {
        public struct Dibujo
        {
            public Rect rect;
            public string texto;
            public Texture textura;
            public Color color;
        }

        class Invocacion
        {
            public MonoBehaviour duenio;
            public string nombre;
            public double cuando;
            public float intervalo;
        }

        /// <summary>
        /// Every frame advances time by this fixed step and runs FixedUpdate exactly once. In
        /// Unity, the number of FixedUpdate calls per frame varies with real elapsed time.
        /// </summary>
        public const float Paso = 0.02f;
        internal static readonly List<GameObject> escena = new List<GameObject>();
        internal static readonly Dictionary<string, Object> recursos = new Dictionary<string, Object>();
        internal static readonly List<Coroutine> rutinas = new List<Coroutine>();
        static readonly List<Invocacion> invocaciones = new List<Invocacion>();
        static readonly List<(Object obj, double cuando)> por_destruir = new List<(Object, double)>();
        static readonly Dictionary<(int, int), (Collider, Collider)> contactos = new Dictionary<(int, int), (Collider, Collider)>();
        internal static long cuadro;
        internal static double tiempo;

        public static string Escena_pedida;
        public static readonly List<string> Impresos = new List<string>();
        public static readonly List<Dibujo> Dibujos = new List<Dibujo>();
        /// Exceptions thrown by scripts; as in Unity, the frame goes on.
        public static readonly List<Exception> Errores = new List<Exception>();
        public static string Archivo_preferencias = Path.Combine(Path.GetTempPath(), "PlayerPrefs.txt");

        public static void Reiniciar()
        {
            foreach (GameObject go in escena.ToArray()) Destruir_ya(go);
            foreach (Object o in recursos.Values) if (o is GameObject go) Destruir_ya(go);
            escena.Clear();
            recursos.Clear();
            rutinas.Clear();
            invocaciones.Clear();
            por_destruir.Clear();
            contactos.Clear();
            cuadro = 0;
            tiempo = 0;
            Escena_pedida = null;
            Impresos.Clear();
            Dibujos.Clear();
            Errores.Clear();
            Screen.width = 1400;
            Screen.height = 800;
            Input.pulsado = Input.antes = Input.pedido = false;
            Input.posicion = Vector3.zero;
            GUI.color = Color.white;
            Random.InitState(0);
            PlayerPrefs.Olvidar();
        }

        /// An asset for Resources.Load; a GameObject registered leaves the scene with its children (a prefab).
        public static void Registrar(string ruta, Object recurso)
        {
            recursos[ruta] = recurso;
            if (recurso is GameObject go) Salir_escena(go);
        }

        /// The pointer for the next frames, in screen pixels with y upward.
        public static void Puntero(float x, float y, bool pulsado)
        {
            Input.posicion = new Vector3(x, y, 0);
            Input.pedido = pulsado;
        }

        public static void Correr(float segundos)
        {
            for (long n = (long)Math.Round(segundos / Paso); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            cuadro++;
            tiempo = cuadro * (double)Paso;
            Input.antes = Input.pulsado;
            Input.pulsado = Input.pedido;

            // Start runs once before a behaviour's first update, also for what another Start made.
            for (bool hubo = true; hubo;)
            {
                hubo = false;
                foreach (MonoBehaviour mb in Guiones())
                    if (!mb.iniciado && mb.Activo)
                    {
                        mb.iniciado = true;
                        hubo = true;
                        Enviar(mb, "Start");
                    }
            }
            Mensaje("FixedUpdate");
            Fisica();
            Mensaje("Update");
            Invocar();
            foreach (Coroutine c in rutinas.ToArray())
                if (!c.terminada && c.duenio.destruido) c.terminada = true;
                else if (!c.terminada && c.Lista()) Ejecutar(() => c.Avanzar());
            rutinas.RemoveAll(c => c.terminada);
            foreach (GameObject go in escena.ToArray())
                if (go.activeInHierarchy && go.GetComponent<Animation>() is Animation a && a.enabled) a.Avanzar(Paso);
            Mensaje("LateUpdate");
            Dibujos.Clear();
            Mensaje("OnGUI");
            foreach (var d in por_destruir.ToArray())
                if (d.cuando <= tiempo + 1e-6)
                {
                    por_destruir.Remove(d);
                    Destruir_ya(d.obj);
                }
        }

        static List<MonoBehaviour> Guiones()
        {
            var lista = new List<MonoBehaviour>();
            foreach (GameObject go in escena.ToArray())
                foreach (Component c in go.componentes.ToArray())
                    if (c is MonoBehaviour mb) lista.Add(mb);
            return lista;
        }

        static void Mensaje(string nombre)
        {
            foreach (MonoBehaviour mb in Guiones())
                if (mb.iniciado && mb.Activo && mb.Tiene(nombre)) Enviar(mb, nombre);
        }

        internal static void Enviar(MonoBehaviour mb, string nombre, params object[] argumentos) => Ejecutar(() => mb.Llamar(nombre, argumentos));

        static void Ejecutar(Action accion)
        {
            try { accion(); }
            catch (Exception e)
            {
                Errores.Add(e);
                Impresos.Add(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        /// OnTriggerEnter and OnTriggerExit for the scripts of both objects when two colliders of
        /// different objects start or stop overlapping.
        static void Fisica()
        {
            var activos = new List<(Collider col, Bounds caja)>();
            foreach (GameObject go in escena)
                foreach (Component c in go.componentes)
                    if (c is Collider col && col.Activo) activos.Add((col, col.bounds));
            var ahora = new Dictionary<(int, int), (Collider, Collider)>();
            for (int i = 0; i < activos.Count; i++)
                for (int j = i + 1; j < activos.Count; j++)
                {
                    Collider a = activos[i].col, b = activos[j].col;
                    // Overlap is tested on the world boxes of any two enabled colliders, with no
                    // trigger flag or Rigidbody needed. Unity tests their real shapes, and it
                    // sends trigger messages only when one collider is a trigger and a Rigidbody
                    // is involved.
                    if (a.transform.root == b.transform.root || !activos[i].caja.Toca(activos[j].caja)) continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    ahora[ia < ib ? (ia, ib) : (ib, ia)] = (a, b);
                }
            foreach (var par in contactos)
                if (!ahora.ContainsKey(par.Key) && par.Value.Item1.Activo && par.Value.Item2.Activo)
                    Avisar(par.Value.Item1, par.Value.Item2, "OnTriggerExit");
            var previos = new Dictionary<(int, int), (Collider, Collider)>(contactos);
            contactos.Clear();
            foreach (var par in ahora)
            {
                contactos[par.Key] = par.Value;
                if (!previos.ContainsKey(par.Key)) Avisar(par.Value.Item1, par.Value.Item2, "OnTriggerEnter");
            }
        }

        /// Unity gives no order between the two objects of a contact; here the newer one hears first.
        static void Avisar(Collider a, Collider b, string mensaje)
        {
            if (a.GetInstanceID() < b.GetInstanceID()) (a, b) = (b, a);
            foreach (Component c in a.gameObject.componentes.ToArray())
                if (c is MonoBehaviour mb && !mb.destruido && mb.Tiene(mensaje)) Enviar(mb, mensaje, b);
            foreach (Component c in b.gameObject.componentes.ToArray())
                if (c is MonoBehaviour mb && !mb.destruido && mb.Tiene(mensaje)) Enviar(mb, mensaje, a);
        }

        internal static void Programar(MonoBehaviour mb, string nombre, float demora, float intervalo) =>
            invocaciones.Add(new Invocacion { duenio = mb, nombre = nombre, cuando = tiempo + demora, intervalo = intervalo });

        static void Invocar()
        {
            foreach (Invocacion i in invocaciones.ToArray())
            {
                if (i.duenio.destruido) { invocaciones.Remove(i); continue; }
                if (i.cuando > tiempo + 1e-6) continue;
                if (i.intervalo < 0) invocaciones.Remove(i);
                else i.cuando += i.intervalo;
                Enviar(i.duenio, i.nombre);
            }
        }

        internal static void Entrar_escena(GameObject go) => escena.Add(go);

        static void Salir_escena(GameObject go)
        {
            escena.Remove(go);
            foreach (Transform h in go.transform.hijos) Salir_escena(h.gameObject);
        }

        internal static void Destruir_despues(Object obj, float t) => por_destruir.Add((obj, tiempo + t));

        internal static void Destruir_ya(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destruido) return;
            if (obj is GameObject go)
            {
                foreach (Transform h in go.transform.hijos.ToArray()) Destruir_ya(h.gameObject);
                go.transform.padre?.hijos.Remove(go.transform);
                foreach (Component c in go.componentes)
                {
                    c.destruido = true;
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
                escena.Remove(go);
                go.destruido = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.componentes.Remove(c);
                c.destruido = true;
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            else obj.destruido = true;
        }
    }
}
