/*
 * Contract for surfaces that keep a grid of placed objects.
 */
using UnityEngine;

public interface Inter_superficie{
    void Cambio_totem(Objeto tot_vie, Humo tot_nuevo);
    void Limpiar_soldado(int xcc, int xcx);
    void Colocar_vacio(int x, int c, GameObject xo);
}
