// Battle units of issue 6: machine gun, slingshot and soldier, in Nivel_cero's scene from the example.
using UnityEngine;
using Xunit;

public class Unidades_pruebas
{
    // The AI's soldier launched at the player's empty cell [i, j] of field 0, as Ataque_random does.
    static void Lanzar(Soldado sol, int i, int j) => sol.Ataque_IA(Partida.Datos(Escena.Centro_celda(Partida.Campo(0), i, j), 0, 0));

    static float Plano(Vector3 a, Vector3 b) => Vector3.Angle(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z));

    [Fact]
    public void La_metralleta_se_vuelve_al_soldado_enemigo_y_le_quita_25_por_segundo()
    {
        Partida.Empezada_sin_ia();
        Partida.Dinero(80);
        Partida.Colocar(2, 0, 4, 0);
        Partida.Colocar(5, 0, 2, 1);                 // a soldier of its own side, in range
        Transform gia = Partida.Unidad<Metralleta>(0, 4, 0).transform.Find("Armature.001/Bone/gia");
        Quaternion reposo = gia.rotation;
        Anfitrion.Correr(1f);
        Assert.True(Quaternion.Angle(reposo, gia.rotation) < 1f);

        Soldado sol = Partida.Enemigo<Soldado>("Soldado_ene", 0, 4);
        Lanzar(sol, 6, 1);
        while (sol.Get_valor() == 100 && Time.time < 15) Anfitrion.Frame();
        Assert.Equal(75, sol.Get_valor());
        // the bullets go down the barrel's -x: it points at the soldier
        Assert.True(Plano(gia.rotation * Vector3.left, sol.transform.position - gia.position) < 10f);
        Transform bala = gia.Find("Bala");
        Assert.True(Partida.Hasta(() => bala.gameObject.activeSelf, 1f));
        Vector3 salida = bala.position;
        Anfitrion.Frame();
        Assert.Equal(0.4f, Vector3.Distance(salida, bala.position), 1);    // 20 units a second
        Anfitrion.Correr(0.9f);
        Assert.Equal(75, sol.Get_valor());
        Anfitrion.Correr(0.2f);
        Assert.Equal(50, sol.Get_valor());
        Anfitrion.Correr(2.2f);
        Assert.True(sol.Get_caido());                 // the fourth hit
        Anfitrion.Correr(2f);
        Assert.True(Quaternion.Angle(reposo, gia.rotation) < 1f);    // it turned back
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void La_metralleta_pasa_del_soldado_destruido_al_siguiente_cuando_su_blanco_cae()
    {
        Partida.Empezada_sin_ia();
        Partida.Colocar(2, 0, 4, 0);
        Soldado sol = Partida.Enemigo<Soldado>("Soldado_ene", 0, 4);
        Soldado otro = Partida.Enemigo<Soldado>("Soldado_ene", 1, 4);
        Soldado tercero = Partida.Enemigo<Soldado>("Soldado_ene", 2, 4);
        Lanzar(sol, 6, 1);
        Anfitrion.Correr(0.5f);
        Lanzar(otro, 5, 2);
        Anfitrion.Correr(2.5f);
        Lanzar(tercero, 7, 0);
        Assert.True(Partida.Hasta(() => sol.Get_valor() < 100, 10f));    // the first one in is the target
        Object.Destroy(otro.gameObject);              // the nearer one goes without leaving the range
        Assert.True(Partida.Hasta(() => sol.Get_caido(), 4f));
        Assert.True(Partida.Hasta(() => tercero.Get_valor() < 100, 1.5f));
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void La_resortera_revienta_la_roca_en_vuelo_y_tumba_al_soldado_sobre_el_mar()
    {
        Partida.Empezada_sin_ia();
        Random.InitState(8);                          // the rock bursts (1 in 3), the soldier falls (1 in 5)
        Catapulta cat = Partida.Enemigo<Catapulta>("Catapulta_ene", 1, 2);
        Partida.Colocar(4, 0, 4, 0);
        Partida.Colocar(3, 0, 2, 1);
        Soldado sol = Partida.Enemigo<Soldado>("Soldado_ene", 0, 4);
        Minero minero = Partida.Unidad<Minero>(0, 2, 1);
        cat.Ataque_IA(Partida.Datos(minero.My_posicion(), minero.Get_mcx(), minero.Get_mcc()));
        Anfitrion.Correr(8f);
        Assert.Equal(100, minero.Get_valor());        // else the rock takes 40

        Lanzar(sol, 4, 1);
        Anfitrion.Correr(7.5f);
        Assert.Equal(90, sol.Get_valor());
        Vector3 caida = sol.transform.position;
        Assert.True(caida.y < -2 && caida.x > -10);   // in the sea, short of the island
        Anfitrion.Correr(2f);
        Assert.True(sol == null);
        Transform tiburon = GameObject.FindGameObjectWithTag("Agua_tibu").transform.Find("tiburon");
        Assert.True(Vector3.Distance(tiburon.position, caida) < 1f);
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void El_soldado_vuela_golpea_al_enemigo_mas_cercano_y_el_ave_lo_trae_a_los_10_s()
    {
        Partida.Empezada_sin_ia();        // the AI buys nothing meanwhile
        Partida.Colocar(5, 0, 4, 0);
        Soldado sol = Partida.Unidad<Soldado>(0, 4, 0);
        Vector3 casa = sol.transform.position;
        Minero minero = Partida.Enemigo<Minero>("Minero_ene", 2, 4);
        Chef chef = Partida.Enemigo<Chef>("Chef_ene", 2, 6);
        Partida.Tocar(0, 4, 0);
        Partida.Tocar(2, 0, 4);
        // the field holds the cell until the soldier lands (Jugador_pruebas checks the carry)
        while (Partida.Celda(2, 0, 4) != null && Time.time < 12) Anfitrion.Frame();
        float aterrizaje = Time.time;
        Anfitrion.Correr(2f);                         // it walks to the nearer of the two
        Assert.True(Vector3.Distance(sol.transform.position, minero.transform.position) < 2f);

        // each play of "atacar" (1 s) swings the club into the miner once: 20 a swing
        Assert.True(Partida.Hasta(() => minero.Get_valor() < 80, 2f));
        float golpe = Time.time;
        Assert.True(Partida.Hasta(() => minero.Get_valor() < 60, 1.5f));
        Assert.Equal(1f, Time.time - golpe, 1);
        Assert.Equal(40, minero.Get_valor());
        Assert.Equal(100, chef.Get_valor());
        GameObject ave = sol.transform.Find("ave").gameObject;
        Anfitrion.Correr(aterrizaje + 9.9f - Time.time);
        Assert.False(ave.activeSelf);
        Anfitrion.Correr(0.2f);
        Assert.True(ave.activeSelf);                  // back 10 s after landing
        Anfitrion.Correr(9f);
        Assert.True(Vector3.Distance(sol.transform.position, casa) < 0.01f);
        Assert.Empty(Anfitrion.Errores);
    }

    [Fact]
    public void El_soldado_pasa_de_la_unidad_destruida_a_la_siguiente_cuando_su_blanco_se_va()
    {
        Partida.Empezada_sin_ia();
        Partida.Colocar(5, 0, 4, 0);
        Soldado blanco = Partida.Enemigo<Soldado>("Soldado_ene", 1, 4);
        Minero minero = Partida.Enemigo<Minero>("Minero_ene", 2, 4);
        Chef chef = Partida.Enemigo<Chef>("Chef_ene", 2, 6);
        Partida.Tocar(0, 4, 0);
        Partida.Tocar(2, 0, 4);
        Assert.True(Partida.Hasta(() => Partida.Celda(2, 0, 4) == null, 12f));
        Anfitrion.Correr(0.5f);
        Object.Destroy(minero.gameObject);            // the nearer one goes without leaving the range
        Lanzar(blanco, 6, 1);                         // the target flies off
        Assert.True(Partida.Hasta(() => chef.Get_valor() < 100, 6f));
        Assert.Empty(Anfitrion.Errores);
    }
}
