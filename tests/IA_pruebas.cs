using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class IA_pruebas
{
    static Superficie_enemigo Ene(int campo) => (Superficie_enemigo)Partida.Campo(campo);
    static int Precio(Objeto o) => o is Catapulta ? 35 : o is Metralleta ? 30 : o is Resortera ? 25 : o is Soldado ? 50 : 20;

    [Fact]
    public void La_IA_compra_y_ataca()
    {
        Partida.Empezada();
        IA ia = Partida.Logica<IA>();
        Catapulta catapulta = Partida.Enemigo<Catapulta>("Catapulta_ene", 1, 2);
        Random.InitState(3);

        // A los 3 s compra una unidad a un espacio libre y la paga (tenía 51)
        Anfitrion.Correr(3.5f);
        var nuevas = new List<(int c, int i, int j)>();
        for (int c = 2; c < 4; c++)
        {
            GameObject[,] celdas = Escena.Celdas(Partida.Campo(c));
            for (int i = 0; i < celdas.GetLength(0); i++)
                for (int j = 0; j < celdas.GetLength(1); j++)
                    if (celdas[i, j] != null && celdas[i, j] != catapulta.gameObject) nuevas.Add((c, i, j));
        }
        var (c0, i0, j0) = Assert.Single(nuevas);
        Objeto nueva = Partida.Unidad<Objeto>(c0, i0, j0);
        Assert.True(nueva.Get_bando());
        Assert.Equal((i0, j0), (nueva.Get_mcc(), nueva.Get_mcx()));
        Assert.True(Vector3.Distance(Escena.Centro_celda(Partida.Campo(c0), i0, j0), nueva.transform.position) < 0.2f);
        Assert.Equal(51 - Precio(nueva), ia.Get_dinero());

        // A los 6 s lanza su catapulta contra el totem del jugador y paga 35 de energía
        Anfitrion.Correr(4.2f);
        Roca_pequena roca = catapulta.GetComponentInChildren<Roca_pequena>();
        Assert.True(roca.Get_mov());
        Assert.Equal(Partida.Unidad<Totem_2>(0, 0, 0).My_posicion(), roca.Get_punto());
        Assert.Equal(53 - 35, ia.Get_energia());
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void La_IA_usa_solo_espacios_libres()
    {
        Nivel nivel = Partida.Empezada();
        IA ia = Partida.Logica<IA>();
        GameObject vacio = Resources.Load("Modelos/Obj_vacio") as GameObject;
        // Todo lleno salvo [3,0] de cada campo del jugador y [0,0] del primero de la IA
        for (int c = 0; c < 4; c++)
        {
            int[] d = Escena.Dimensiones(Partida.Campo(c));
            var campo = (Inter_superficie)Partida.Campo(c);
            for (int i = 0; i < d[0]; i++)
                for (int j = 0; j < d[1]; j++)
                    if (Partida.Celda(c, i, j) == null && (i, j) != (c < 2 ? (3, 0) : c == 2 ? (0, 0) : (-1, -1)))
                        if (c < 2) campo.Colocar_vacio(i, j, vacio); else campo.Colocar_vacio(j, i, vacio);
        }
        // Un soldado de la IA va a un espacio vacío del jugador
        var libres = new[] { Escena.Centro_celda(Partida.Campo(0), 3, 0), Escena.Centro_celda(Partida.Campo(1), 3, 0) };
        for (int k = 0; k < 4; k++)
            Assert.Contains(nivel.Donde_atacar(true).punto, libres);
        // Un soldado ya lanzado no vuelve a estar pronto para otro ataque
        Partida.Enemigo<Soldado>("Soldado_ene", 0, 0);
        Assert.Equal(50, Ene(2).Ataque_random(100));
        Assert.Equal(0, Ene(2).Ataque_random(100));
        Ene(2).Limpiar_soldado(0, 0);
        // Sin dinero para ninguna unidad no compra nada
        for (int k = 0; k < 10; k++)
            Assert.Equal(0, nivel.Colocar_random(19));
        Assert.Null(Partida.Celda(2, 0, 0));

        Random.InitState(3);
        Anfitrion.Correr(3.5f);            // a los 3 s saca el campo lleno: no pone ni paga
        Assert.Equal(51, ia.Get_dinero());
        Assert.Null(Partida.Celda(2, 0, 0));
        Anfitrion.Correr(6f);              // a los 9 s: al único espacio libre
        Objeto nueva = Partida.Unidad<Objeto>(2, 0, 0);
        Assert.Equal(54 - Precio(nueva), ia.Get_dinero());
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void Mineros_y_cocineros_suman_mientras_estan_en_pie()
    {
        Partida.Empezada();
        Jugador jugador = Partida.Logica<Jugador>();
        IA ia = Partida.Logica<IA>();
        ia.Detener_logica();
        Partida.Colocar(3, 0, 1, 0);
        Partida.Colocar(1, 0, 1, 1);
        Partida.Enemigo<Minero>("Minero_ene", 0, 0);
        Partida.Enemigo<Chef>("Chef_ene", 0, 1);
        (int, int, int, int) Cuentas() => (jugador.Get_dinero(), jugador.Get_energia(), ia.Get_dinero(), ia.Get_energia());

        // Cada 2 s: 1 de base más 1 por minero (dinero) y 1 por cocinero (energía)
        Anfitrion.Correr(2f);
        Assert.Equal((10 + 2, 50 + 2, 50 + 2, 50 + 2), Cuentas());
        Partida.Unidad<Minero>(0, 1, 0).Mi_caida();
        Partida.Unidad<Chef>(0, 1, 1).Mi_caida();
        Partida.Unidad<Minero>(2, 0, 0).Mi_caida();
        Partida.Unidad<Chef>(2, 0, 1).Mi_caida();
        Anfitrion.Correr(2f);
        Assert.Equal((13, 53, 53, 53), Cuentas());
        Assert.Empty(Anfitrion.Errores);
    }
}
