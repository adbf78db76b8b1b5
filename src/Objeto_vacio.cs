/*
 * Filler unit: Inicio records only side and player, skipping the base cell, canvas and health-bar
 * setup, and Objeto_relleno reports true.
 */
using UnityEngine;

public class Objeto_vacio : Objeto
{
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public override void Inicio(bool xband, int xcc, int xcx)
    {
        Set_bando(xband);
        if (!bando)
        {
            Set_player(GameObject.FindGameObjectWithTag("Logica").GetComponent<Jugador>());
        }
        else
        {
            Set_player(GameObject.FindGameObjectWithTag("Logica").GetComponent<IA>());
        }
    }

    public override bool Objeto_relleno()
    {
        return true;
    }
}
