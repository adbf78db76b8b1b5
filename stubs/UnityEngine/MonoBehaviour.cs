// Stand-in for the Unity engine: scripts, their message methods, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float segundos;
        public WaitForSeconds(float segundos) { this.segundos = segundos; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour duenio;
        internal IEnumerator rutina;
        internal string nombre;
        internal bool terminada;
        internal double reanudar;
        internal long cuadro_espera;

        /// Runs the routine up to its next yield and notes what it waits for.
        internal void Avanzar()
        {
            if (terminada) return;
            bool sigue;
            try { sigue = rutina.MoveNext(); }
            catch { terminada = true; throw; }
            if (!sigue) { terminada = true; return; }
            // Only WaitForSeconds makes the routine wait for time here; any other yielded value, a
            // Coroutine included, waits one frame, whereas Unity would wait for that coroutine to
            // end.
            object espera = rutina.Current;
            reanudar = 0;
            cuadro_espera = Anfitrion.cuadro + 1;
            if (espera is WaitForSeconds w) reanudar = Anfitrion.tiempo + w.segundos;
        }

        internal bool Lista() =>
            Anfitrion.cuadro >= cuadro_espera && Anfitrion.tiempo >= reanudar - 1e-6;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;
        internal List<Coroutine> rutinas = new List<Coroutine>();

        internal override Component Copia()
        {
            var c = (MonoBehaviour)base.Copia();
            c.iniciado = false;
            c.rutinas = new List<Coroutine>();
            return c;
        }

        public static void print(object mensaje) => Debug.Log(mensaje);

        static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        /// A message method is looked up on the script's own class first, then its bases, private ones included.
        internal static MethodInfo Metodo(Type tipo, string nombre)
        {
            if (metodos.TryGetValue((tipo, nombre), out MethodInfo m)) return m;
            for (Type t = tipo; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == nombre) { m = x; break; }
            return metodos[(tipo, nombre)] = m;
        }

        internal bool Tiene(string mensaje) => Metodo(GetType(), mensaje) != null;

        internal object Llamar(string nombre, params object[] argumentos)
        {
            MethodInfo m = Metodo(GetType(), nombre);
            if (m == null) return null;
            try { return m.Invoke(this, m.GetParameters().Length == 0 ? null : argumentos); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public Coroutine StartCoroutine(IEnumerator rutina) => Empezar(rutina, null);

        public Coroutine StartCoroutine(string nombre) => Empezar((IEnumerator)Llamar(nombre), nombre);

        Coroutine Empezar(IEnumerator rutina, string nombre)
        {
            var c = new Coroutine { duenio = this, rutina = rutina, nombre = nombre };
            rutinas.Add(c);
            Anfitrion.rutinas.Add(c);
            // The first step runs at once, as in Unity.
            c.Avanzar();
            return c;
        }

        /// Only the coroutines started by this name stop.
        public void StopCoroutine(string nombre)
        {
            foreach (Coroutine c in rutinas)
                if (c.nombre == nombre) c.terminada = true;
        }

        public void StopCoroutine(Coroutine c)
        {
            if (c != null) c.terminada = true;
        }

        public void StopCoroutine(IEnumerator rutina)
        {
            foreach (Coroutine c in rutinas)
                if (ReferenceEquals(c.rutina, rutina)) c.terminada = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in rutinas) c.terminada = true;
            rutinas.Clear();
        }

        public void Invoke(string nombre, float demora) => Anfitrion.Programar(this, nombre, demora, -1f);
        public void InvokeRepeating(string nombre, float demora, float intervalo) => Anfitrion.Programar(this, nombre, demora, intervalo);
    }
}
