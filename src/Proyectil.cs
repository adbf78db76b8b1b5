/*
 * Holds the shared state of a thrown object: damage, side (bando), target point and grid cell,
 * origin, and the flags listo (ready to launch) and mov (in flight). A launcher calls Set_punto to
 * record origin and target, then calls Movimiento, which turns a ready object into a moving one
 * once per ready cycle. Cambiar_listo re-arms it and shows the mesh again. Subclasses override
 * Set_bando, Movimiento, Impacto and the query methods to add their own collider, sound and flight
 * behaviour.
 */
using UnityEngine;

public class Proyectil : MonoBehaviour
{
    private int dano;
    private string nombre;
    protected Vector3 punto;
    protected bool bando;
    private bool atacando;
    protected bool mov;
    protected float speed;
    protected float tiempo;
    protected bool listo;
    protected int id_super;
    protected int cc;
    protected int cx;
    protected Vector3 punto_origen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    protected void Set_dano(int xdano)
    {
        dano=xdano;
    }
    public int Get_dano()
    {
        return dano;
    }

    public void Set_listo(bool xlisto)
    {
        listo=xlisto;
    }
    public bool Get_listo()
    {
        return listo;
    }

    public bool Get_bando()
    {
        return bando;
    }
    public virtual void Set_bando(bool xbando)
    {
        bando=xbando;
    }
    public bool Get_atacando()
    {
        return atacando;
    }
    public void Set_atacando(bool xatacando)
    {
        atacando=xatacando;
    }


    protected void Set_tiempo(float xtiempo)
    {
        tiempo=xtiempo;
    }
    protected float Get_tiempo()
    {
        return tiempo;
    }
    public void Set_punto(Vector3 xpunto,int xid_super,int xcc,int xcx)
    {
        // The origin is the object's position at the moment of this call, not a passed-in value.
        punto_origen=transform.position;
        punto=xpunto;
        id_super=xid_super;
        cc=xcc;
        cx=xcx;
    }
    /// <summary>
    /// The base version matches every cell; Roca_pequena narrows it to its own cc and cx.
    /// </summary>
    public virtual bool Coincidencia_punto(int xx,int xc)
    {
        return true;
    }


    public void Mi_punto_punto_origen(Vector3 xpunto)     // por si the creador del objetos me da la orden de cambiar my punto origen
    {
        punto_origen=xpunto;
    }
    public Vector3 Get_punto_origen()
    {
        return punto_origen;
    }
    public Vector3 Get_punto()
    {
        return punto;
    }


    /// <summary>
    /// Returns true only on the call that consumes listo; later calls return false until listo is
    /// set again.
    /// </summary>
    public virtual bool Movimiento()
    {
        if(listo)
        {
            mov=true;
            listo=false;
            return true;
        }
        return false;
    }
    public virtual bool Get_mov()
    {
        return mov;
    }
    public virtual bool Atacable_resortera()
    {
        return false;
    }
    public virtual bool Soy_roca()
    {
        return false;
    }

    public bool Proyectil_player_ata()
    {
        // True only for a projectile in flight whose bando is false.
        if(mov && !bando)
        {
            return true;
        }
        return false;
    }
    public void Cambiar_listo()
    {
        listo=true;
        GetComponent<MeshRenderer>().enabled=true;
    }
    public virtual void Impacto()
    {
        
    }
}
