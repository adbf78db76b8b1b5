/*
 * Checks level effects in play: lightning with thunder, rain and snow, a rock's smoke and a fallen
 * totem's, a machine gun's flash and a miner's dig strike. Each test builds a scene through
 * Partida, places or taps through the pointer, and moves time frame by frame with Anfitrion.
 * Partida.Hasta polls a condition up to a time limit, and each test ends with no logged errors.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Efectos_pruebas
{
    [Fact]
    public void El_nivel_7_truena_con_rayos_y_llueve_en_la_vista_enemiga()
    {
        // 0.02 s runs almost none of the opening, so the thunder rounds start while the flight is
        // still on.
        var nivel = (Nivel_7)Partida.Empezar("Nivel_7", 0.02f);
        AudioSource audio = Partida.Logica<AudioSource>();
        foreach (AudioClip trueno in new[] { nivel.trueno_1, nivel.trueno_2 })
        {
            // Each round waits up to 10.1 s for the flash, and its clip must be that round's
            // thunder, trueno_1 first.
            Assert.True(Partida.Hasta(() => nivel.rayo.intensity > 0, 10.1f));
            Assert.Same(trueno, audio.clip);
            Assert.True(audio.isPlaying);
            // After 1.1 s the flash must be over.
            Anfitrion.Correr(1.1f);
            Assert.Equal(0f, nivel.rayo.intensity);
        }
        // Two thunders take over 11 s: the opening flight (10.3 s) is over.
        Renderer lluvia = GameObject.Find("Camera Enemigo/Lluvia_ene").GetComponent<Renderer>();
        Assert.False(lluvia.enabled);
        // Button 6 places the player's totem, which begins the level and turns the rain on.
        Partida.Colocar(6, 0, 0, 0);
        Assert.True(lluvia.enabled);
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void El_nivel_10_nieva_en_las_dos_vistas()
    {
        Partida.Empezar("Nivel_10");
        Renderer[] nieve = { Camera.main.transform.Find("Nieve").GetComponent<Renderer>(), GameObject.Find("Camera Enemigo/Nieve_ene").GetComponent<Renderer>() };
        Assert.All(nieve, r => Assert.False(r.enabled));
        Partida.Colocar(6, 0, 0, 0);
        Assert.All(nieve, r => Assert.True(r.enabled));
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void La_roca_echa_humo_y_el_totem_caido_queda_humeando()
    {
        Partida.Empezada();
        Totem_1 totem = Partida.Enemigo<Totem_1>("Totem_1", 2, 1);
        Partida.Enemigo<Totem_1>("Totem_1", 0, 3);        // a second one: the level goes on
        totem.Set_vida_max(20);                   // one rock (40, halved for a totem) fells it
        Vector3 lugar = totem.transform.position;
        // Button 0 puts a catapult on [1,1]; tapping it and then cell [2,2] of the AI's field aims
        // its rock at the totem there.
        Partida.Colocar(0, 0, 1, 1);
        Partida.Tocar(0, 1, 1);
        Partida.Tocar(2, 2, 1);
        GameObject humo = Partida.Unidad<Catapulta>(0, 1, 1).transform.Find("Roca_pequena/Humo").gameObject;
        Assert.True(Partida.Hasta(() => humo.activeSelf, 7f));

        // The felled totem's cell now holds an object named "Humo" whose parent stands where the
        // totem stood.
        GameObject roto = Partida.Celda(2, 2, 1);
        Assert.Equal("Humo", roto.name);
        Assert.Equal(lugar, roto.transform.parent.position);
        Anfitrion.Correr(1.1f);
        Assert.False(humo.activeSelf);
        // Unity's == reports a destroyed object as null.
        Assert.True(totem == null);
        Assert.True(roto.activeInHierarchy);
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void La_metralleta_muestra_su_fogonazo_en_cada_disparo()
    {
        // The AI stopped: it can't send the soldier elsewhere.
        Partida.Empezada_sin_ia();
        Partida.Colocar(2, 0, 2, 1);
        GameObject fogonazo = Partida.Unidad<Metralleta>(0, 2, 1).transform.Find("Armature.001/Bone/gia/Explosion").gameObject;
        Assert.False(fogonazo.activeSelf);
        // An AI soldier flies to the cell beside it, into its range.
        Partida.Enemigo<Soldado>("Soldado_ene", 0, 0).Ataque_IA(Partida.Datos(Escena.Centro_celda(Partida.Campo(0), 2, 2), 2, 2));
        for (int disparo = 0; disparo < 2; disparo++)
        {
            // The first flash waits for the soldier's flight, up to 8 s; later shots come within 1
            // s.
            Assert.True(Partida.Hasta(() => fogonazo.activeSelf, disparo == 0 ? 8f : 1f));
            Anfitrion.Correr(0.2f);
            Assert.False(fogonazo.activeSelf);
        }
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void El_minero_golpea_con_sonido_y_polvo_una_vez_por_cavada_hasta_que_cae()
    {
        Partida.Empezada_sin_ia();
        Partida.Colocar(3, 0, 1, 1);
        Minero minero = Partida.Unidad<Minero>(0, 1, 1);
        AudioSource sonido = minero.GetComponent<AudioSource>();
        Transform polvo = minero.transform.Find("Polvo");
        float inicio = Time.time;
        // Two 12.5 s dig cycles: "Cabar_2" strikes once in each, and its dust is gone 0.18 s later.
        var golpes = new List<float>();
        while (Time.time < inicio + 25f)
        {
            // A strike is counted only on the frame the dust scale rises past 10, so one strike
            // adds one entry.
            bool quieto = polvo.localScale.x <= 10;
            Anfitrion.Frame();
            if (quieto && polvo.localScale.x > 10)
            {
                golpes.Add(Time.time - inicio);
                Assert.True(sonido.isPlaying);
                Anfitrion.Correr(0.2f);
                Assert.Equal(Vector3.zero, polvo.localScale);
            }
        }
        Assert.Equal(2, golpes.Count);
        // The gap is compared to one decimal place.
        Assert.Equal(12.5f, golpes[1] - golpes[0], 1);
        // Fallen at the start of the third dig, before its strike: no more.
        Anfitrion.Correr(0.1f);
        minero.Mi_caida();
        // Hasta must time out: no dust and no sound for 1.5 s after the fall.
        Assert.False(Partida.Hasta(() => polvo.localScale.x > 0 || sonido.isPlaying, 1.5f));
        Assert.Empty(Anfitrion.Errores);
    }
}
