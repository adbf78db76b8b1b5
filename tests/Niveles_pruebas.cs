using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class Niveles_pruebas
{
    // Opening cells from each level's Iniciar_objetos_enemigo and Llenar_espacios: "field:a,b piece",
    // a,b as the script passes them (Colocar_objeto(o, xcc, xcx) on the AI's fields 2, 3;
    // Colocar_vacio(x, c) on the player's 0, 1). T totem, M machine gun, C catapult, H cook,
    // N miner, R slingshot, S soldier, V blocked (Obj_vacio).
    const string L6 = "2:0,0T 2:1,0M 2:2,0C 2:3,0R 2:0,1H 2:1,2M 2:2,1H 2:3,2N";
    const string L9 = "2:0,0T 2:1,0M 2:2,0C 2:3,0T 2:2,2M 2:3,2C 2:3,3H";    // the totem takes [3,0] from the slingshot
    static readonly string[] Niveles =
    {
        "Nivel_cero",
        "Nivel_1 2:0,0T 2:1,0M 2:2,0C 2:3,0H 0:4,0V 0:4,1V 0:4,2V 0:1,0V 0:1,1V 0:1,2V 0:0,0V 0:0,1V 0:0,2V 0:0,3V",
        "Nivel_2 2:0,0T 2:1,0M 2:2,0C 2:3,0R 2:0,1V 2:0,2V 2:1,2V 2:7,2V 2:8,1V 2:8,2V",
        "Nivel_3 2:0,1T 2:0,0M 2:1,0M 2:0,2N",
        "Nivel_4 2:0,0T 3:0,1T 3:0,0M 1:0,2V 1:2,2V 1:0,0V 1:2,0V",
        "Nivel_5 2:0,0T 2:1,0M 2:2,0C 2:3,0R 2:3,2V 0:2,2V 0:0,3V 1:2,2V 1:0,3V",
        "Nivel_6 " + L6, "Nivel_7 " + L6, "Nivel_8 " + L6,
        "Nivel_82 " + L6 + " 1:0,2V 1:2,2V 1:0,0V 1:2,0V",
        "Nivel_9 " + L9, "Nivel_10 " + L9,
        "Nivel_11 2:0,0T 2:1,0M 2:0,1H 2:1,2M",
        "Nivel_12 2:0,0T 2:1,0M 2:2,0S 2:3,0R 2:0,1H 2:1,2M 2:2,1H 2:3,2T",
    };

    static readonly System.Type[] Piezas = { typeof(Totem_1), typeof(Metralleta), typeof(Catapulta), typeof(Chef), typeof(Minero), typeof(Resortera), typeof(Soldado), typeof(Objeto_vacio) };

    // The unit buttons that Interfaz draws down the left edge.
    static int Botones() => Anfitrion.Dibujos.Count(d => d.textura != null && d.rect.x == 0 && d.rect.width == Screen.height / 9);

    [Fact]
    public void Cada_nivel_empieza_con_su_campo_enemigo_y_su_vuelo()
    {
        Quaternion giro = Quaternion.LookRotation(Escena.Mira_camara - Escena.Pos_camara);
        foreach (string fila in Niveles)
        {
            string[] partes = fila.Split(' ');
            Nivel nivel = Partida.Empezar(partes[0], 0.1f);
            Assert.Equal(partes[0], nivel.GetType().Name);

            // field[i,j] of the objetos arrays, as the table says and as they are.
            var esperado = partes.Skip(1).Select(p => p[0] >= '2' ? p[0] + "[" + p[4] + "," + p[2] + "]" + p[5] : p[0] + "[" + p[2] + "," + p[4] + "]" + p[5]);
            var hay = new System.Collections.Generic.List<string>();
            for (int c = 0; c < 4; c++)
            {
                GameObject[,] celdas = Escena.Celdas(Partida.Campo(c));
                for (int i = 0; i < celdas.GetLength(0); i++)
                    for (int j = 0; j < celdas.GetLength(1); j++)
                    {
                        Objeto o = celdas[i, j]?.GetComponent<Objeto>();
                        if (o == null) continue;
                        hay.Add(c + "[" + i + "," + j + "]" + "TMCHNRSV"[System.Array.IndexOf(Piezas, o.GetType())]);
                        if (o is Objeto_vacio) continue;
                        // An AI unit, standing in its cell (the scripts shift some models by up to 0.2).
                        Vector3 d = o.transform.position - Escena.Centro_celda(Partida.Campo(c), i, j);
                        Assert.True(o.Get_bando() && new Vector3(d.x, 0, d.z).magnitude < 0.25f, fila + ": " + hay.Last());
                    }
            }
            Assert.Equal(partes[0] + ": " + string.Join(" ", esperado.OrderBy(x => x)), partes[0] + ": " + string.Join(" ", hay.OrderBy(x => x)));

            // The flight leaves the start pose and comes back to it; then the buttons show.
            Transform camara = Camera.main.transform;
            if (partes[0] != "Nivel_cero")
            {
                Assert.True(Vector3.Distance(camara.position, Escena.Pos_camara) > 5, partes[0]);
                Assert.Equal(0, Botones());
            }
            Anfitrion.Correr(11f);
            Assert.True(Vector3.Distance(camara.position, Escena.Pos_camara) < 0.2f, partes[0]);
            Assert.True(Quaternion.Angle(camara.rotation, giro) < 0.1f, partes[0]);
            Assert.Equal(7, Botones());
        }
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void El_nivel_1_muestra_sus_dos_consejos_en_el_idioma_elegido()
    {
        CultureInfo antes = CultureInfo.CurrentUICulture;
        try
        {
            Idioma_pruebas.Idioma_del_sistema(new CultureInfo("en-US"));
            Idioma.get_idioma(0);
            Idioma.Cambio_idioma(1);
            // The flight ends at about 10.3 s; each tip lasts 5 s, then 4 s.
            Partida.Empezar("Nivel_1");
            Assert.StartsWith("Para comenzar debes colocar tu", Consejo());
            Anfitrion.Correr(5f);
            Assert.StartsWith("Es recomendable comenzar", Consejo());
            Anfitrion.Correr(4f);
            Assert.Null(Consejo());
        }
        finally
        {
            Idioma_pruebas.Idioma_del_sistema(antes);
        }
        Assert.Empty(Anfitrion.Errores);
    }

    static string Consejo() => Anfitrion.Dibujos.SingleOrDefault(d => d.texto != null && !d.texto.StartsWith("$ ") && !d.texto.StartsWith("E ")).texto;

    [Fact]
    public void El_nivel_4_no_ofrece_minero()
    {
        Partida.Empezar("Nivel_4");
        Partida.Colocar(6, 0, 0, 0);
        Jugador jugador = Partida.Logica<Jugador>();
        Assert.Equal(50, jugador.Get_dinero());
        Partida.Colocar(3, 0, 1, 0);
        Assert.Null(Partida.Celda(0, 1, 0));
        Assert.Equal(50, jugador.Get_dinero());
        Assert.Equal(6, Botones());
        Assert.DoesNotContain(Anfitrion.Dibujos, d => d.textura != null && d.rect.x == 0 && d.rect.y == 3 * (Screen.height / 9));
        Assert.Empty(Anfitrion.Errores);
    }
}
