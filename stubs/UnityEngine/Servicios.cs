// Stand-in for the Unity engine: GUI, screen, pointer, time, resources, saved preferences, scenes and logs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public RectOffset padding = new RectOffset();
        public GUIStyleState normal = new GUIStyleState();
    }

    /// Nothing is drawn: each call is kept in Anfitrion.Dibujos for the host to read.
    public static class GUI
    {
        public static Color color = Color.white;
        public static void DrawTexture(Rect r, Texture textura) =>
            Anfitrion.Dibujos.Add(new Anfitrion.Dibujo { rect = r, textura = textura, color = color });
        public static void Label(Rect r, string texto) => Label(r, texto, null);
        /// <summary>
        /// The style's font size and padding are ignored; only its text colour is kept.
        /// </summary>
        public static void Label(Rect r, string texto, GUIStyle estilo) =>
            Anfitrion.Dibujos.Add(new Anfitrion.Dibujo { rect = r, texto = texto, color = estilo == null ? color : estilo.normal.textColor });
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1400 by 800 here, whereas Unity reports the real window.
        /// </summary>
        public static int width { get; internal set; } = 1400;
        public static int height { get; internal set; } = 800;
    }

    public static class Input
    {
        internal static bool pulsado, antes, pedido;
        internal static Vector3 posicion;
        public static Vector3 mousePosition => posicion;
        /// <summary>
        /// Only the left button (0) is tracked; any other button always reads as up.
        /// </summary>
        public static bool GetMouseButton(int boton) => boton == 0 && pulsado;
        public static bool GetMouseButtonDown(int boton) => boton == 0 && pulsado && !antes;
        public static bool GetMouseButtonUp(int boton) => boton == 0 && !pulsado && antes;
    }

    public class Time
    {
        public static float deltaTime => Anfitrion.Paso;
        public static float time => (float)Anfitrion.tiempo;
    }

    public static class Resources
    {
        public static Object Load(string camino) => Load(camino, typeof(Object));
        public static Object Load(string camino, Type tipo) =>
            Anfitrion.recursos.TryGetValue(camino, out Object o) && tipo.IsInstanceOfType(o) ? o : null;
    }

    /// Kept in a plain text file, a "key<TAB>value" line each.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> valores;
        static string cargado;

        static Dictionary<string, string> Valores()
        {
            if (valores != null && cargado == Anfitrion.Archivo_preferencias) return valores;
            valores = new Dictionary<string, string>();
            cargado = Anfitrion.Archivo_preferencias;
            if (File.Exists(cargado))
                foreach (string linea in File.ReadAllLines(cargado))
                {
                    int tab = linea.IndexOf('\t');
                    if (tab > 0) valores[linea.Substring(0, tab)] = linea.Substring(tab + 1);
                }
            return valores;
        }

        internal static void Olvidar() { valores = null; }
        public static bool HasKey(string clave) => Valores().ContainsKey(clave);
        public static int GetInt(string clave, int defecto = 0) => Valores().TryGetValue(clave, out string v) && int.TryParse(v, out int i) ? i : defecto;
        public static void SetInt(string clave, int valor) => Valores()[clave] = valor.ToString(CultureInfo.InvariantCulture);
        public static void DeleteAll() => Valores().Clear();
        public static void Save()
        {
            var lineas = new List<string>();
            foreach (var kv in Valores()) lineas.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(Anfitrion.Archivo_preferencias, lineas);
        }
    }

    public enum SystemLanguage { English, Spanish }

    public static class Application
    {
        /// Spanish for a Spanish culture on the machine, English otherwise.
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English;
    }

    public static class Debug
    {
        public static void Log(object mensaje) => Anfitrion.Impresos.Add(mensaje?.ToString() ?? "Null");
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// Records the scene asked for and ends the current one at the end of the frame.
        public static void LoadScene(string escena, LoadSceneMode modo = LoadSceneMode.Single)
        {
            Anfitrion.Escena_pedida = escena;
            if (modo == LoadSceneMode.Single)
                foreach (GameObject go in Anfitrion.escena)
                    if (go.transform.parent == null) Object.Destroy(go);
        }
    }
}
