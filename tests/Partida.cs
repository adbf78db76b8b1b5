// Helpers of the tests: a level's scene from the example, played through the pointer.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Partida
{
    /// Builds the level's scene with its own preferences file and runs its opening (flight included).
    public static Nivel Empezar(string nivel, float segundos = 11f)
    {
        Escena.Construir(nivel);
        Anfitrion.Archivo_preferencias = Path.Combine(Path.GetTempPath(), "pruebas_" + nivel + ".txt");
        File.Delete(Anfitrion.Archivo_preferencias);
        Anfitrion.Correr(segundos);
        return Logica<Nivel>();
    }

    public static T Logica<T>() => GameObject.FindGameObjectWithTag("Logica").GetComponent<T>();
    public static MonoBehaviour Campo(int n) => Escena.Campos()[n];
    public static GameObject Celda(int campo, int i, int j) => Escena.Celdas(Campo(campo))[i, j];
    public static T Unidad<T>(int campo, int i, int j) where T : Component => Celda(campo, i, j)?.GetComponent<T>();

    /// Drags button `boton` onto cell [i, j] of a player's field.
    public static void Colocar(int boton, int campo, int i, int j) => Escena.Arrastrar(boton, Escena.Celda_pantalla(Campo(campo), i, j));
    public static void Tocar(int campo, int i, int j) => Escena.Tocar(Escena.Celda_pantalla(Campo(campo), i, j));

    /// The player's money, set as Jugador.Start sets it.
    public static void Dinero(int dinero) =>
        typeof(Player).GetMethod("Set_dinero", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Logica<Jugador>(), new object[] { dinero });

    /// An AI unit on cell [x, z] of the AI's first field, put there as the level scripts do.
    public static T Enemigo<T>(string modelo, int x, int z) where T : Component
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Modelos/" + modelo) as GameObject);
        ((Superficie_enemigo)Campo(2)).Colocar_objeto(go, z, x);
        return go.GetComponent<T>();
    }

    /// An AI attack on the player's first field, as Superficie.Buscar_punto_ia fills it.
    public static Datos_ataque Datos(Vector3 punto, int cc, int cx)
    {
        var campo = (Superficie)Campo(0);
        var datos = new Datos_ataque();
        datos.Cargar_datos(true, punto, campo.Get_id(), cc, cx, campo);
        return datos;
    }

    /// Frames until the condition holds, for at most `segundos`.
    public static bool Hasta(Func<bool> condicion, float segundos)
    {
        for (float t = 0; t < segundos && !condicion(); t += Anfitrion.Paso) Anfitrion.Frame();
        return condicion();
    }

    /// Nivel_cero with the player's totem placed on [0, 0] of the first field: the level has begun.
    public static Nivel Empezada()
    {
        Nivel nivel = Empezar("Nivel_cero", 0.02f);
        Colocar(6, 0, 0, 0);
        return nivel;
    }

    /// As Empezada, with the AI stopped: it buys and attacks nothing.
    public static Nivel Empezada_sin_ia()
    {
        Nivel nivel = Empezada();
        Logica<IA>().Detener_logica();
        return nivel;
    }
}
