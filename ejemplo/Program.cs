// The example that does Unity's part: it builds a level's scene, runs its frames and feeds the pointer.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// dotnet run --project ejemplo -- Nivel_1, then a command a line on standard input:
/// esperar S | pulsar X Y | mover X Y | soltar | estado (píxeles de pantalla, y hacia arriba).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string nivel = args.Length > 0 ? args[0] : "Nivel_1";
        Escena.Construir(nivel);
        // Las cámaras aún están en su lugar de juego: el vuelo de apertura empieza en el primer frame.
        Console.Write(Escena.Texto_celdas());
        Anfitrion.Frame();
        Vaciar();
        float x = 0, y = 0;
        bool pulsado = false;
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) continue;
            switch (p[0])
            {
                case "esperar":
                    Anfitrion.Correr(Num(p, 1));
                    break;
                case "pulsar":
                case "mover":
                    x = Num(p, 1);
                    y = Num(p, 2);
                    pulsado = pulsado || p[0] == "pulsar";
                    Anfitrion.Puntero(x, y, pulsado);
                    Anfitrion.Frame();
                    break;
                case "soltar":
                    pulsado = false;
                    Anfitrion.Puntero(x, y, false);
                    Anfitrion.Frame();
                    break;
                case "estado":
                    Console.Write(Escena.Estado());
                    break;
                default:
                    Console.WriteLine("? esperar S | pulsar X Y | mover X Y | soltar | estado");
                    break;
            }
            Vaciar();
        }
        return 0;
    }

    static float Num(string[] p, int i) =>
        p.Length > i && float.TryParse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;

    // Lo que el juego imprimió (print, Debug.Log y las excepciones de sus guiones).
    static void Vaciar()
    {
        foreach (string s in Anfitrion.Impresos) Console.WriteLine("> " + s);
        Anfitrion.Impresos.Clear();
    }
}
