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

        Partida.Colocar(6, 0, 2, 1);
        Assert.NotNull(Partida.Unidad<Totem_2>(0, 2, 1));
        Assert.Equal(50, jugador.Get_dinero());
        Assert.Equal(50, ia.Get_energia());
        Anfitrion.Correr(2f);
        Assert.Equal(51, jugador.Get_dinero());
        Assert.Equal(51, jugador.Get_energia());
        Assert.Equal(51, ia.Get_energia());
        Assert.Empty(Anfitrion.Errores);
    }
}
