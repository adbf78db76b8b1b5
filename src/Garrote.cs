/*
 * Holds a melee weapon's damage, side, attacking flag and owning Soldado. Set_soldado links the
 * owner and side and enables the BoxCollider, and Objeto_caido clears the attacking flag and
 * passes both values on to that owner, so Set_soldado has to come first.
 */
using UnityEngine;

public class Garrote : MonoBehaviour
{
    private int dano;
    private bool bando;
    private bool atacando;
    private Soldado soldado;

    protected void Set_dano(int xdano)
    {
        dano = xdano;
    }

    public int Get_dano()
    {
        return dano;
    }

    public bool Get_bando()
    {
        return bando;
    }

    public bool Get_atacando()
    {
        return atacando;
    }

    public void Set_atacando(bool xatacando)
    {
        atacando = xatacando;
    }

    public void Set_soldado(Soldado xsol, bool xbando)
    {
        soldado = xsol;
        bando = xbando;

        this.GetComponent<BoxCollider>().enabled = true;
    }

    public Soldado Get_soldado()
    {
        return soldado;
    }

    // Use this for initialization
    void Start()
    {
        // Start runs before the first frame and overwrites with 20 any damage set earlier through
        // Set_dano.
        dano = 20;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Objeto_caido(int xcc, int xcx)
    {
        atacando = false;
        soldado.Objeto_caido(xcc, xcx);
    }
}
