using UnityEngine;

/// <summary>
/// Target chosen for an AI attack; seleccionado stays false until Cargar_datos fills it.
/// </summary>
public class Datos_ataque
{
    public bool seleccionado;
    public Vector3 punto;
    public int id_super;
    public int cc;
    public int cx;
    public Inter_superficie super;

    public void Cargar_datos(bool xseleccionado, Vector3 xpunto, int xid_super, int xcc, int xcx, Inter_superficie xsuper)
    {
        seleccionado = xseleccionado;
        punto = xpunto;
        id_super = xid_super;
        cc = xcc;
        cx = xcx;
        super = xsuper;
    }
}
