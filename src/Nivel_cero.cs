/*
 * Sets up level zero, which has no intro flight: Start calls Inicio and turns on Interfaz's
 * buttons and movement at once. Colocar_random draws one of six enemy types, places it only if
 * xdin covers its cost and a random enemy surface takes it, and returns that type's e_ code or 0.
 * It matches level 1, except that case 3 gives the miner rather than a second chef. This level
 * starts with no fixed enemies.
 */
using UnityEngine;

public class Nivel_cero : Nivel {

	// Use this for initialization
	private void Start () {
        Inicio();
        // Sin recorrido de camara: los botones y el puntero se activan de una vez
        GetComponent<Interfaz>().Mostrar_botones(true);
        GetComponent<Interfaz>().Iniciar_ini_mov(true);
    }
	
	// Update is called once per frame
	private void Update () {

	}

    public override int Colocar_random(int xdin)
    {
        // Gives 0 to 5; each type has an equal 1 in 6 chance here.
        int xrand = Random.Range(0, 6);
        obj_random = null;

        switch (xrand)
        {
            case 0:
                if (xdin >= d_catapulta)
                {
                    obj_random = catapulta_ene;
                }
                break;
            case 1:
                if (xdin >= d_chef)
                {
                    obj_random = chef_ene;
                }
                break;
            case 2:
                if (xdin >= d_metralleta)
                {
                    obj_random = metralleta;
                }
                break;
            case 3:
                // Level zero offers the miner in this slot.
                if (xdin >= d_minero)
                {
                    obj_random = minero_ene;
                }
                break;
            case 4:
                if (xdin >= d_resortera)
                {
                    obj_random = resortera_ene;
                }
                break;
            case 5:
                if (xdin >= d_soldado)
                {
                    obj_random = soldado_ene;
                }
                break;
            default:
                print("Error 'Colocar_random' 1");
                break;
        }

        if (obj_random != null)
        {
            // A refused placement falls through to return 0, the same as being unable to afford
            // the type.
            if (superficie_enemigo[Random.Range(0, superficie_enemigo.Length)].Agregar_objeto_random(obj_random))
            {
                switch (xrand)
                {
                    case 0:
                        return e_catapulta;
                    case 1:
                        return e_chef;
                    case 2:
                        return e_metralleta;
                    case 3:
                        return e_minero;
                    case 4:
                        return e_resortera;
                    case 5:
                        return e_soldado;
                    default:
                        print("Error 'Colocar_random' 2");
                        return 0;
                }
            }
        }

        return 0;                                               //Se acabó el dinero
    }

    /// <summary>
    /// Level zero puts no enemies down at the start.
    /// </summary>
    public override void Iniciar_objetos_enemigo()    {       }
}
