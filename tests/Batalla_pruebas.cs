using UnityEngine;
using Xunit;

public class Batalla_pruebas
{
    // Lo que Superficie.Buscar_punto_ia da a la IA: el lugar de una unidad y la celda de otra.
    static Datos_ataque Datos(Objeto lugar, Objeto celda) => Partida.Datos(lugar.My_posicion(), celda.Get_mcx(), celda.Get_mcc());

    // Catapultas de la IA en la primera columna de su primer campo, con su roca lista.
    static Catapulta[] Catapultas(int n)
    {
        var catapultas = new Catapulta[n];
        for (int k = 0; k < n; k++)
            catapultas[k] = Partida.Enemigo<Catapulta>("Catapulta_ene", k, 0);
        Anfitrion.Frame();
        return catapultas;
    }

    [Fact]
    public void La_roca_vuela_y_quita_40_en_su_celda()
    {
        Partida.Empezada_sin_ia();
        Partida.Colocar(3, 0, 1, 1);
        Minero minero = Partida.Unidad<Minero>(0, 1, 1);
        Totem_2 totem = Partida.Unidad<Totem_2>(0, 0, 0);
        Catapulta[] catapultas = Catapultas(2);
        Roca_pequena roca = catapultas[0].GetComponentInChildren<Roca_pequena>();
        Vector3 origen = roca.transform.position;
        catapultas[0].Ataque_IA(Datos(minero, minero));
        catapultas[1].Ataque_IA(Datos(minero, totem));   // cae sobre el minero, pero es la celda del totem

        float alto = 0;
        Assert.True(Partida.Hasta(() => { alto = Mathf.Max(alto, roca.transform.position.y); return minero.Get_valor() < 100; }, 7));
        Assert.True(alto > 30);
        Assert.Equal(minero.My_posicion().x, roca.transform.position.x, 1f);
        Anfitrion.Correr(2f);
        Assert.Equal(60, minero.Get_valor());
        Assert.Equal(100, totem.Get_valor());
        Assert.Equal(origen, roca.transform.position);
        Anfitrion.Correr(6.5f);
        Assert.False(roca.Get_listo());
        Anfitrion.Correr(0.5f);
        Assert.True(roca.Get_listo());
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void La_vida_baja_se_muestra_cae_o_se_recupera()
    {
        Partida.Empezada_sin_ia();
        Partida.Colocar(1, 0, 1, 1);
        Totem_2 totem = Partida.Unidad<Totem_2>(0, 0, 0);
        Chef chef = Partida.Unidad<Chef>(0, 1, 1);
        chef.Set_vida_max(40);
        Catapulta[] catapultas = Catapultas(2);
        Canvas lienzo = totem.transform.Find("Canvas").GetComponent<Canvas>();
        Assert.False(lienzo.enabled);
        catapultas[0].Ataque_IA(Datos(totem, totem));
        catapultas[1].Ataque_IA(Datos(chef, chef));

        Assert.True(Partida.Hasta(() => chef.Get_caido(), 7));
        Assert.True(chef.GetComponent<Animation>().IsPlaying("Caida"));
        Assert.True(Partida.Hasta(() => totem.Get_valor() < 100, 2));
        // El totem recibe la mitad: 80, con su barra a 0.8
        Assert.Equal(80, totem.Get_valor());
        Assert.True(lienzo.enabled);
        Assert.Equal(0.8f, totem.transform.Find("Canvas/Barra_vida").localScale.x, 3);

        // Recupera 5 cada 4 s hasta 100, y la barra se oculta
        Anfitrion.Correr(3.9f);
        Assert.Equal(80, totem.Get_valor());
        Assert.True(chef == null);
        Anfitrion.Correr(0.2f);
        Assert.Equal(85, totem.Get_valor());
        Anfitrion.Correr(11.8f);
        Assert.Equal(95, totem.Get_valor());
        Anfitrion.Correr(0.2f);
        Assert.Equal(100, totem.Get_valor());
        Assert.False(lienzo.enabled);
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void Caer_el_ultimo_totem_de_la_IA_gana_el_nivel()
    {
        Nivel nivel = Partida.Empezada_sin_ia();
        PlayerPrefs.SetInt("cant_niveles", 0);
        Totem_1 totem = Partida.Enemigo<Totem_1>("Totem_1", 1, 3);
        totem.Set_vida_max(20);                 // una roca le quita 20
        Partida.Colocar(0, 0, 2, 1);
        Partida.Tocar(0, 2, 1);
        Partida.Tocar(2, 1, 3);

        Assert.True(Partida.Hasta(() => totem.Get_caido(), 7));
        AudioSource audio = nivel.GetComponent<AudioSource>();
        Assert.Same(nivel.fanfaria, audio.clip);
        Assert.True(audio.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("cant_niveles"));
        Anfitrion.Correr(2.4f);
        Assert.Empty(Anfitrion.Dibujos);        // sin botones ni cuentas
        Assert.Null(Anfitrion.Escena_pedida);
        Anfitrion.Correr(0.2f);
        Assert.Equal("Nivel_menu", Anfitrion.Escena_pedida);
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void Perder_no_guarda_y_el_progreso_no_baja()
    {
        Nivel nivel = Partida.Empezada();
        IA ia = Partida.Logica<IA>();
        Anfitrion.Correr(2.5f);
        PlayerPrefs.SetInt("cant_niveles", 0);
        nivel.Nivel_terminado(false);
        Assert.Same(nivel.failfaria, nivel.GetComponent<AudioSource>().clip);
        Assert.Equal(0, PlayerPrefs.GetInt("cant_niveles"));
        // El puntero y la IA se detienen: nada se coloca y la IA no compra a los 3 s
        Partida.Colocar(3, 0, 1, 1);
        Assert.Null(Partida.Celda(0, 1, 1));
        Anfitrion.Correr(1f);
        Assert.Equal(51, ia.Get_dinero());

        // Ganar guarda solo donde hay progreso y no más allá de este nivel (0)
        PlayerPrefs.DeleteAll();
        nivel.Nivel_terminado(true);
        Assert.False(PlayerPrefs.HasKey("cant_niveles"));
        PlayerPrefs.SetInt("cant_niveles", 5);
        nivel.Nivel_terminado(true);
        Assert.Equal(5, PlayerPrefs.GetInt("cant_niveles"));
        Assert.Empty(Anfitrion.Errores);
    }
}
