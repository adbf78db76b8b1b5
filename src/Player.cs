/*
 * Base class that keeps a side's energy and money, their per-tick generation rates, the energy
 * reserved for a pending attack, and a count of totems. Nuevo_ataque adds to that reserve only
 * when current energy covers it, and Resta_ene_ataque later spends the whole reserve in one step.
 * Several virtual methods only print an error message or do nothing in this class.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private int energia;
    private int dinero;

    private int energia_generada;
    private int dinero_generado;
    
    private byte porcentaje;
    private byte max_bases;
    private byte bases;
    private byte bases_util;

    protected Plano_tibu agua;
    protected int energia_ataque;
    protected Interfaz intefaz;

    protected byte totems;
    protected bool Inicio_nivel;

    protected void Set_energia(int xenergia)
    {
        energia = xenergia;
    }

    public int Get_energia()
    {
        return energia;
    }

    protected void Set_dinero(int xdinero)
    {
        dinero = xdinero;
    }

    public int Get_dinero()
    {
        return dinero;
    }

    public virtual void Totem_mas()
    {
        totems++;
    }
    public void Totem_menos()
    {
        // Decrementing at zero wraps the byte to 255, and Sin_totems runs only on the exact step
        // down to zero.
        totems--;

        if (totems == 0)
        {
            Sin_totems();
        }
    }

    public virtual void Empezar_nivel()
    {
        print("Error : Player.Empezar_nivel");
    }

    protected virtual void Sin_totems()
    {
        print("Error : Player.Sin_totems");
    }

    public bool Nuevo_ataque(int xene)
    {
        // The check counts energy already reserved. With 100 energy and 60 reserved, a request of
        // 50 needs 110 and fails, while a request of 40 succeeds and raises the reserve to 100.
        if (energia >= energia_ataque + xene)
        {
            energia_ataque += xene;
            return true;
        }

        Cambiar_color_energia();
        return false;
    }

    protected void Resta_ene_ataque()
    {
        // Energy itself is not lowered until this runs, so reserved amounts still show in
        // Get_energia.
        energia -= energia_ataque;
        energia_ataque = 0;
    }

    protected void Set_energia_generada(int xenergia_generada)
    {
        energia_generada = xenergia_generada;
    }

    protected int Get_energia_generada()
    {
        return energia_generada;
    }

    protected void Set_dinero_generado(int xdinero_generado)
    {
        dinero_generado = xdinero_generado;
    }

    protected int Get_dinero_generado()
    {
        return dinero_generado;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected void Sumar_energia()
    {
        energia += energia_generada;
    }

    public void Sumar_ene_generada(int xene)
    {
        energia_generada += xene;
    }

    protected void Sumar_dinero()
    {
        dinero += dinero_generado;
    }

    public void Sumar_dinero_generado(int xdinero)
    {
        dinero_generado += xdinero;
    }

    /// <summary>
    /// Applies both generation rates at once, the same as Sumar_energia followed by Sumar_dinero.
    /// </summary>
    public void Sumar_dinero_energia()
    {
        energia += energia_generada;
        dinero += dinero_generado;
    }

    public virtual void Atacar(Objeto xobjeto)
    {

    }

    protected virtual void Cambiar_color_energia()
    {
    }

    public virtual GameObject Nuevo_totem()
    {
        return null;
    }

    public virtual void Restar_ene(bool xt, Objeto xo)
    {
        print("Error : player.Restar_ene");
    }

    public bool Soldado_sobre_Agua(Vector3 xpos)
    {
        // agua must already be assigned when this is called.
        return agua.Soldado_sobre_Agua(xpos);
    }

    public void Restar_dinero(int xdin)
    {
        // No lower limit is checked, so money can go negative.
        dinero -= xdin;
    }
}
