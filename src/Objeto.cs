/*
 * Base for units: it holds their side, player, grid cell, health and health bar, and turns trigger
 * contacts into damage. Inicio stores side and cell, finds the health-bar canvas, and takes the
 * Jugador or IA component on the object tagged Logica as the player. Para_trigger_enter subtracts
 * damage dealt by projectiles and clubs of the other side. The unit then either falls through
 * Mi_caida or calls Mi_golpeado and schedules Volver_idle, which calls Ex_golpeado once the last
 * pending hit delay has passed. Subclasses override these hooks and the placement methods.
 */
using UnityEngine;

public class Objeto : MonoBehaviour
{
    int ene_const;
    int din_const;
    /// <summary>
    /// Current health; Set_vida_max writes it, and the health bar treats 100 as full.
    /// </summary>
    protected float valor;
    float tiempo_const_max;
    float tiempo_accion;
    Time inicio_accion;
    int ene_mejora;
    int din_mejora;
    byte efecto;
    Time inicio_efecto;
    int dur_efecto;
    protected bool bando;
    protected Player player;
    int tiempo_efe;
    byte superficie;
    /// <summary>
    /// Grid cell of this unit: a projectile hits only when Coincidencia_punto matches it, and clubs
    /// are given it when the unit falls.
    /// </summary>
    int mcc; //coordenada_c
    int mcx;
    protected bool mov_ataque;
    public Texture icono;
    bool caido;
    /// <summary>
    /// Counts hits that scheduled Volver_idle and the calls made so far; comparing the two lets
    /// only the last hit's timer restore idle.
    /// </summary>
    byte cont_trigger;
    byte cont_invoke;
    Transform barra_vida;
    Canvas myCanva;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    protected Player Get_player()
    {
        return player;
    }

    protected void Set_player(Player xplayer)
    {
        player = xplayer;
    }

    public virtual void Set_bando(bool xband)
    {
        bando = xband;
    }

    public bool Get_bando()
    {
        return bando;
    }

    public void Set_mov_ataque(bool xmov_ataque)
    {
        mov_ataque = xmov_ataque;
    }

    public bool Get_mov_ataque()
    {
        return mov_ataque;
    }
    

    public Texture Mi_icono()
    {
        return icono;
    }

    public void Set_vida_max(float xvida)
    {
        valor = xvida;
    }

    public float Get_valor()
    {
        return valor;
    }

    public bool Get_caido()
    {
        return caido;
    }

    public void Set_caido(bool xb)
    {
        caido = xb;
    }

    public int Get_mcc()
    {
        return mcc;
    }

    public void Set_mcc(int xcc)
    {
        mcc = xcc;
    }

    public int Get_mcx()
    {
        return mcx;
    }
    public void Set_mcx(int xcx)
    {
        mcx = xcx;
    }
    public void Set_ene_const(int xene_const)
    {
        ene_const = xene_const;
    }

    public int Get_ene_const()
    {
        return ene_const;
    }

    public void Set_din_const(int xdin_const)
    {
        din_const = xdin_const;
    }

    public int Get_din_const()
    {
        return din_const;
    }

    public float Get_tiempo_const_max()
    {
        return tiempo_const_max;
    }

    public void Set_tiempo_const_max(float xt)
    {
        tiempo_const_max = xt;
    }

    public virtual void Inicio(bool xband, int xcc, int xcx)
    {
        Set_bando(xband);
        // Requires Canvas and Canvas/Barra_vida children; on side true the canvas also gets its
        // camera through Mi_canvas.
        barra_vida = transform.Find("Canvas/Barra_vida").transform;
        myCanva = transform.Find("Canvas").GetComponent<Canvas>();
        mcc = xcc;
        mcx = xcx;
        if (!bando)
        {
            Set_player(GameObject.FindGameObjectWithTag("Logica").GetComponent<Jugador>());
        }
        else
        {
            Set_player(GameObject.FindGameObjectWithTag("Logica").GetComponent<IA>());
            Transform cana = transform.Find("Canvas").transform;
            cana.GetComponent<Mi_canvas>().Asignar_camara();
        }
    }

    public virtual void Inicio(bool xband, Inter_superficie xis, int xcc, int xcx)
    {
        Inicio(xband, xcc, xcx);
    }

    /// <summary>
    /// Runs Posicion, then Inicio, then Cambiar_rotatacion, so the final rotation comes from
    /// Cambiar_rotatacion after setup.
    /// </summary>
    public virtual void Inicio_enemigo(bool xband, Inter_superficie xis, int xcc, int xcx, Vector3 xv)
    {
        Posicion(xv);
        Inicio(xband, xis, xcc, xcx);
        Cambiar_rotatacion();
    }

    public virtual Vector3 My_posicion()
    {
        return transform.position;
    }

    public virtual bool Objeto_relleno()
    {
        return false;
    }

    private void OnTriggerEnter(Collider other)
    {
        Para_trigger_enter(other);
    }

    protected virtual void Restar_vida(int xdano)
    {
        valor -= xdano;
    }

    protected void Para_trigger_enter(Collider other)
    {
        if (other.tag == "Proyectil")
        {
            Proyectil xpro = other.transform.GetComponent<Proyectil>();
            // A projectile counts only if it belongs to the other side, is still moving and
            // targets this cell, and only if the unit has not fallen.
            if (xpro.Get_bando() != bando && xpro.Get_mov() && xpro.Coincidencia_punto(mcx, mcc) && !caido)
            {
                Restar_vida(xpro.Get_dano());
                xpro.Impacto();
                // Health is clamped to 0 before the bar update, and caido is set after Mi_caida,
                // so later contacts do no damage.
                if (valor <= 0)
                {
                    valor = 0;
                    Actualizar_barra();
                    Mi_caida();
                    caido = true;
                }
                else
                {
                    Actualizar_barra();
                    Mi_golpeado();
                    cont_trigger++;
                    // With hits at 0 and 1 seconds, cont_trigger is 2: the call at 2 seconds only
                    // counts, and the call at 3 seconds resets both and calls Ex_golpeado.
                    Invoke("Volver_idle", 2f);
                }
            }
        }
        else
        {
            if (other.tag == "Garrote")
            {
                Garrote xdano = other.transform.GetComponent<Garrote>();
                if (xdano.Get_bando() != bando && xdano.Get_atacando())
                {
                    if (!caido)
                    {
                        Restar_vida(xdano.Get_dano());
                        if (valor <= 0)
                        {
                            valor = 0;
                            Actualizar_barra();
                            Mi_caida();
                            caido = true;
                            // The club is given this unit's cell both when this blow fells the
                            // unit and when it has already fallen.
                            xdano.Objeto_caido(mcc, mcx);
                        }
                        else
                        {
                            Actualizar_barra();
                            Mi_golpeado();
                            cont_trigger++;
                            Invoke("Volver_idle", 2f);
                        }
                    }
                    else
                    {
                        xdano.Objeto_caido(mcc, mcx);
                    }
                }
                else
                {
                    if (caido && xdano.Get_bando() != bando && xdano.Get_atacando())
                    {
                        xdano.Objeto_caido(mcc, mcx);
                    }
                }
                
            }
        }
    }


    protected void Actualizar_barra()
    {
        // Scale x is health over 100, so 40 health gives 0.4; the canvas is enabled the first time
        // health drops below 100.
        if (!myCanva.enabled && valor < 100f)
        {
            myCanva.enabled = true;
            barra_vida.localScale = new Vector3(valor / 100f, barra_vida.localScale.y, barra_vida.localScale.z);
        }
        else
        {
            if (myCanva.enabled && valor >= 100f)
            {
                barra_vida.localScale = new Vector3(1f, barra_vida.localScale.y, barra_vida.localScale.z);
            }
            else
            {
                barra_vida.localScale = new Vector3(valor / 100f, barra_vida.localScale.y, barra_vida.localScale.z);
            }
        }   
    }

    protected void Desactivar_barra()
    {
        myCanva.enabled = false;
    }

    void Volver_idle()
    {
        cont_invoke++;
        if (cont_invoke >= cont_trigger)
        {
            cont_invoke = 0;
            cont_trigger = 0;
            if (!caido)
            {
                Ex_golpeado();
            }
        }
    }

    /// <summary>
    /// Empty hooks for subclasses: Mi_caida on falling, Mi_golpeado on a hit that does not kill,
    /// Ex_golpeado when the hit delay ends.
    /// </summary>
    public virtual void Mi_caida()
    {

    }

    public virtual void Mi_golpeado()
    {
        
    }

    public virtual void Ex_golpeado()
    {

    }

    public virtual bool Viajando_a_enemigo()
    {
        return false;
    }

    public virtual void Posicion(Vector3 xpos)
    {
        transform.position = xpos;
    }

    /// <summary>
    /// Default facing resets rotation to identity.
    /// </summary>
    public virtual void Cambiar_rotatacion()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }

    public virtual void Punto_ataque(Vector3 xpunto, int id_super, int xcc, int xcx, Inter_superficie xsuper)
    {
        
    }

    public virtual void Atacar()
    {
        
    }
    public virtual void Cancelar_atacar()
    {
        
    }

    public virtual void coor_ataque(Vector3 direcc)
    {
        
    }

    public bool Collision_proyectil(Proyectil xproyectil)
    {
        return false;
    }

    public int[] Ene_din_destruccion()
    {
        // The same pair, 10 and 10, for every unit; this method is not virtual.
        return new int[] { 10, 10 };
    }

    public void Mejora()
    {
        
    }

    public virtual bool Accion()
    {
        return false;
    }

    /// <summary>
    /// Attackable while health is above 0.
    /// </summary>
    public virtual bool Atacable()
    {
        if (Get_valor() > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Efecto()
    {
        
    }
    public virtual bool Desplazado()
    {
        return false;
    }
    public virtual byte Valor_rival()
    {
        return 1;
    }

    public virtual bool Pronto_ataque()
    {
        return false;
    }

    public void Golpe_soldado(int xdano)
    {
        
    }

    public virtual void  Ataque_IA(Datos_ataque xda)
    {
    }
}
