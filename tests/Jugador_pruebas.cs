using System.Reflection;
using UnityEngine;
using Xunit;

public class Jugador_pruebas
{
    [Fact]
    public void El_totem_empieza_el_nivel()
    {
        Partida.Empezar("Nivel_cero", 0.02f);
        Jugador jugador = Partida.Logica<Jugador>();
        IA ia = Partida.Logica<IA>();
        Assert.Equal(350, jugador.Get_dinero());
        Anfitrion.Correr(4f);
        Assert.Equal(0, ia.Get_energia());

        // Before the totem only its button is offered: the miner's shows dimmed and places nothing.
        bool Tenue(int i) => Anfitrion.Dibujos.Exists(d => d.textura != null && d.rect.y == i * (Screen.height / 9) && d.color.a < 1);
        Assert.True(Tenue(3));
        Assert.False(Tenue(6));
        Partida.Colocar(3, 0, 2, 0);
        Assert.Null(Partida.Celda(0, 2, 0));
        Assert.Equal(350, jugador.Get_dinero());

        Partida.Colocar(6, 0, 2, 1);
        Assert.NotNull(Partida.Unidad<Totem_2>(0, 2, 1));
        Assert.Equal(50, jugador.Get_dinero());
        Assert.False(Tenue(3));
        Assert.Equal(50, ia.Get_energia());
        Anfitrion.Correr(2f);
        Assert.Equal(51, jugador.Get_dinero());
        Assert.Equal(51, jugador.Get_energia());
        Assert.Equal(51, ia.Get_energia());
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void Arrastrar_un_boton_coloca_y_cobra()
    {
        Partida.Empezada();
        Jugador jugador = Partida.Logica<Jugador>();
        Partida.Colocar(3, 0, 1, 2);
        Assert.NotNull(Partida.Unidad<Minero>(0, 1, 2));
        Assert.Equal(30, jugador.Get_dinero());

        // Celda ocupada, botón que no alcanza (catapulta 35), y volver de una celda libre a los
        // botones para soltar allí: nada.
        Partida.Colocar(1, 0, 1, 2);
        Partida.Colocar(0, 0, 2, 2);
        Vector3 b = Escena.Boton_pantalla(1), p = Escena.Celda_pantalla(Partida.Campo(0), 2, 2);
        Anfitrion.Puntero(b.x, b.y, true);
        Anfitrion.Frame();
        Anfitrion.Puntero(p.x, p.y, true);
        Anfitrion.Frame();
        Anfitrion.Frame();
        Anfitrion.Puntero(b.x, b.y, false);
        Anfitrion.Frame();
        Assert.NotNull(Partida.Unidad<Minero>(0, 1, 2));
        Assert.Equal(2, Unidades());
        Assert.Equal(30, jugador.Get_dinero());
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void La_catapulta_lanza_su_roca_a_la_celda_tocada()
    {
        Partida.Empezada();
        Jugador jugador = Partida.Logica<Jugador>();
        Partida.Colocar(0, 0, 1, 1);
        Objeto minero = Partida.Enemigo<Objeto>("Minero_ene", 1, 2);

        Partida.Tocar(0, 1, 1);
        Assert.Equal(50, jugador.Get_energia());
        // Una presión larga no es un toque: ninguna orden.
        Vector3 p = Escena.Celda_pantalla(Partida.Campo(2), 1, 2);
        Anfitrion.Puntero(p.x, p.y, true);
        Anfitrion.Correr(0.5f);
        Anfitrion.Puntero(p.x, p.y, false);
        Anfitrion.Correr(0.1f);
        Assert.Equal(50, jugador.Get_energia());
        Partida.Tocar(2, 1, 2);
        Assert.Equal(15, jugador.Get_energia());
        Anfitrion.Correr(7f);
        Assert.Equal(60, minero.Get_valor());

        // Lista otra vez pero con menos de 35 de energía: no hay orden y la energía se pone roja.
        Anfitrion.Correr(8f);
        Roca_pequena roca = Partida.Unidad<Catapulta>(0, 1, 1).GetComponentInChildren<Roca_pequena>();
        Assert.True(roca.Get_listo());
        int energia = jugador.Get_energia();
        Partida.Tocar(0, 1, 1);
        Assert.Contains(Anfitrion.Dibujos, d => d.texto == "E " + energia && d.color == Color.red);
        Partida.Tocar(2, 1, 2);
        Assert.Equal(energia, jugador.Get_energia());
        Assert.True(roca.Get_listo());
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void El_ave_lleva_al_soldado_a_la_celda_vacia_tocada()
    {
        Partida.Empezada();
        Jugador jugador = Partida.Logica<Jugador>();
        Partida.Colocar(5, 0, 1, 1);
        Soldado soldado = Partida.Unidad<Soldado>(0, 1, 1);
        Partida.Enemigo<Objeto>("Minero_ene", 1, 2);
        Partida.Tocar(0, 1, 1);

        // Celda ocupada mientras el soldado espera: sonido de error y ninguna orden.
        Partida.Tocar(2, 1, 2);
        AudioSource sonido = Partida.Campo(2).GetComponent<AudioSource>();
        Assert.Equal("Sonido_error", sonido.clip.name);
        Assert.True(sonido.isPlaying);
        Assert.Equal(50, jugador.Get_energia());

        // Una celda vacía lejos del minero: el campo la guarda hasta que el soldado aterriza.
        Partida.Tocar(2, 1, 8);
        Assert.Equal(0, jugador.Get_energia());
        Assert.Same(soldado.gameObject, Partida.Celda(2, 1, 8));
        // Aterriza antes de 10 s: el campo suelta la celda y el soldado está en su centro.
        for (int i = 0; i < 500 && Partida.Celda(2, 1, 8) != null; i++)
            Anfitrion.Frame();
        Assert.Null(Partida.Celda(2, 1, 8));
        Vector3 centro = Escena.Centro_celda(Partida.Campo(2), 1, 8);
        Assert.True(Vector3.Distance(centro, soldado.transform.position) < 0.5f);
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void La_unidad_que_espera_y_cae_devuelve_su_energia()
    {
        Partida.Empezada();
        Jugador jugador = Partida.Logica<Jugador>();
        Partida.Colocar(5, 0, 1, 1);
        Soldado soldado = Partida.Unidad<Soldado>(0, 1, 1);
        Partida.Tocar(0, 1, 1);
        Assert.True(jugador.Quien_ataca());
        Assert.Equal(50, Reservada(jugador));

        Lanzar_rocas(3, soldado);
        Anfitrion.Correr(7f);
        Assert.True(soldado.Get_caido());
        Assert.False(jugador.Quien_ataca());
        Assert.Equal(0, Reservada(jugador));
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void Cae_el_ultimo_totem_y_se_pierde_el_nivel()
    {
        Partida.Empezada();
        AudioSource sonido = Partida.Logica<AudioSource>();
        Lanzar_rocas(6, Partida.Unidad<Totem_2>(0, 0, 0));
        for (int i = 0; i < 500 && sonido.clip == null; i++)
            Anfitrion.Frame();
        Assert.Equal("failfaria", sonido.clip.name);
        Assert.Null(Partida.Unidad<Totem_2>(0, 0, 0));
        Assert.DoesNotContain(Anfitrion.Dibujos, d => d.textura != null);
        Assert.Null(Anfitrion.Escena_pedida);
        Anfitrion.Correr(2.6f);
        Assert.Equal("Nivel_menu", Anfitrion.Escena_pedida);
        Assert.Empty(Anfitrion.Errores);
    }

    static int Reservada(Jugador jugador) =>
        (int)typeof(Player).GetField("energia_ataque", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(jugador);

    // n catapultas de la IA lanzan su roca a la vez a una unidad del primer campo, como las lanza Ataque_IA.
    static void Lanzar_rocas(int n, Objeto objetivo)
    {
        for (int i = 0; i < n; i++)
            Partida.Enemigo<Objeto>("Catapulta_ene", i % 4, i / 4).Ataque_IA(Partida.Datos(objetivo.My_posicion(), objetivo.Get_mcx(), objetivo.Get_mcc()));
    }

    // Unidades en los campos del jugador.
    static int Unidades()
    {
        int n = 0;
        for (int c = 0; c < 2; c++)
            foreach (GameObject go in Escena.Celdas(Partida.Campo(c)))
                if (go != null) n++;
        return n;
    }
}
