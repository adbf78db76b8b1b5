using UnityEngine;
using System.Collections.Generic;

public class Jugador : Player
{
    GameObject totem_roto;
    Nivel nivel;
    //unidades que esperan un objetivo
    List<Objeto> atacantes = new List<Objeto>();

    // Use this for initialization
    void Start ()
    {
        intefaz = GetComponent<Interfaz>();
        // true hasta que se coloca el primer totem
        Inicio_nivel = true;
        agua = GameObject.FindGameObjectWithTag("Agua_tibu").GetComponent<Plano_tibu>();
        totem_roto = Resources.Load("Modelos/Totem_roto", typeof(GameObject)) as GameObject;
        nivel = GameObject.FindGameObjectWithTag("Logica").GetComponent<Nivel>();
        // Paga el totem (300) y deja los 50 con que empieza la IA
        Set_dinero(350);
    }

    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// The first totem begins the level: the AI starts, then the player's own incomes.
    /// </summary>
    public override void Totem_mas()
    {
        base.Totem_mas();
        if (Inicio_nivel)
        {
            Inicio_nivel = false;
            nivel.Empezar_nivel();
            Empezar_nivel();
        }
    }

    // Los bonos de inicio como los de la IA; el dinero lo cobra Nivel.Objeto_colocado
    public override void Empezar_nivel()
    {
        Set_energia(50);
        Sumar_ene_generada(1);
        Sumar_dinero_generado(1);
        InvokeRepeating("Sumar_dinero_energia", 2, 2);
    }

    // la unidad ya reservo su energia con Nuevo_ataque
    public override void Atacar(Objeto xobjeto)
    {
        atacantes.Add(xobjeto);
    }

    // con un soldado esperando solo vale un espacio vacio
    public bool Quien_ataca()
    {
        foreach (Objeto xo in atacantes)
        {
            if (xo.Desplazado())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Gives the target to every waiting unit and spends the reserved energy. Returns the soldier
    /// so the enemy field holds the cell until it lands, else null.
    /// </summary>
    public GameObject recibir_coor_ene(Vector3 xpunto, int xid_super, int xcc, int xcx, Inter_superficie xsuper)
    {
        if (atacantes.Count == 0)
        {
            return null;
        }
        GameObject xsoldado = null;
        foreach (Objeto xo in atacantes)
        {
            xo.Punto_ataque(xpunto, xid_super, xcc, xcx, xsuper);
            xo.Atacar();
            if (xo.Desplazado())
            {
                xsoldado = xo.gameObject;
            }
        }
        atacantes.Clear();
        Resta_ene_ataque();
        return xsoldado;
    }

    // una unidad que esperaba cayo: deja de esperar y suelta su energia
    public override void Restar_ene(bool xt, Objeto xo)
    {
        if (atacantes.Remove(xo))
        {
            energia_ataque -= xo.Get_ene_const();
        }
    }

    // crea un nuevo totem
    public override GameObject Nuevo_totem()
    {
        return Instantiate(totem_roto);
    }

    protected override void Sin_totems()
    {
        nivel.Nivel_terminado(false);
    }

    public void Set_Inicio_nivel(bool xinicio)
    {
        Inicio_nivel = xinicio;
    }

    public bool Get_Inicio_nivel()
    {
        return Inicio_nivel;
    }

    protected override void Cambiar_color_energia()
    {
        intefaz.Cambiar_color_energia();
    }
}
