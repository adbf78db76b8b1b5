/*
 * Supplies a Soldado with melee targets from the enemy soldiers and units inside this trigger.
 * Each choice goes through soldado.Recibir_enemigo, and its return value becomes the stored
 * target, so the Soldado has the final say. Objetivo_de_soldado lets the Soldado overwrite the
 * target directly. Nuevo_enemigo asks for a fresh choice and skips the current target if there is
 * one. The exit handler chooses again when the current target leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class Deteccion_soldados : MonoBehaviour
{

    private Soldado soldado;
    private List<Objeto> objetos_enemigos;
    private Transform t_sol;
    private Objeto retorno;


    void Start()
    {
        // Unlike the other detectors, the list is created in Start, so it exists only after the
        // object has started.
        objetos_enemigos = new List<Objeto>();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void Set_soldado(Soldado xsol)
    {

        soldado = xsol;
        GetComponent<BoxCollider>().enabled = true;
    }

    public void Nuevo_enemigo()
    {
        if (retorno == null)
        {
            retorno = soldado.Recibir_enemigo(Enemigo_cercano());
        }
        else//cercano diferente al que estoy peleando
        {
            retorno = soldado.Recibir_enemigo(Nuevo_enemigo_cercano());
        }
    }

    /// <summary>
    /// Writes retorno directly while scanning and then returns it. Nuevo_enemigo calls this only
    /// when retorno is null, so the result stays null if nothing listed is Atacable. ToArray takes
    /// a snapshot, so destroyed entries can be removed during the loop.
    /// </summary>
    private Objeto Enemigo_cercano()
    {
        if (objetos_enemigos.Count > 0)
        {
            float dis;
            float dis_aux = 9999999;
            foreach (Objeto t in objetos_enemigos.ToArray())
            {

                if (t != null)
                {
                    if (t.Atacable())
                    {
                        dis = Vector3.Distance(soldado.transform.position, t.transform.position);
                        if (dis < dis_aux)
                        {
                            dis_aux = dis;
                            retorno = t;
                        }
                    }
                }
                else
                {
                    objetos_enemigos.Remove(t);
                }

            }
        }
        return retorno;
    }

    private Objeto Nuevo_enemigo_cercano()
    {
        float dis;
        float dis_aux = 9999999;
        Objeto retorno_2 = null;
        foreach (Objeto t in objetos_enemigos.ToArray())
        {
            if (t != null)
            {
                // Skips the current target by instance id, so a soldier already fighting gets the
                // nearest other attackable enemy, or null.
                if (t.GetInstanceID() != retorno.GetInstanceID() && t.Atacable())
                {
                    dis = Vector3.Distance(soldado.transform.position, t.transform.position);
                    if (dis < dis_aux)
                    {
                        dis_aux = dis;
                        retorno_2 = t;
                    }
                }
            }
            else
            {
                objetos_enemigos.Remove(t);
            }

        }
        return retorno_2;
    }


    public void Objetivo_de_soldado(Objeto xretorno)
    {
        retorno = xretorno;
    }

    void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.tag == "Soldado" || other.gameObject.tag == "Unidad")
        {
            Objeto obj = other.transform.GetComponentInParent<Objeto>();
            if (obj.Get_bando() != soldado.Get_bando())
            {
                objetos_enemigos.Add(obj);
                // Also goes ahead for a newcomer that is not attackable when it is the only listed
                // enemy.
                if (obj.Atacable() || objetos_enemigos.Count == 1)
                {
                    // With no target the newcomer is offered. Otherwise it is offered only if the
                    // soldier's distance to it is shorter than this detector's distance to the
                    // current target, for example 2 against 3.5.
                    if (retorno == null)
                    {
                        retorno = soldado.Recibir_enemigo(obj);
                    }
                    else if (Vector3.Distance(soldado.transform.position, obj.transform.position) < Vector3.Distance(this.transform.position, retorno.transform.position))
                    {
                        retorno = soldado.Recibir_enemigo(obj);
                    }
                }
            }
        }


    }// trigger

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Soldado" || other.gameObject.tag == "Unidad")
        {
            Objeto obj = other.transform.GetComponentInParent<Objeto>();
            if (obj.Get_bando() != soldado.Get_bando())
            {
                // A leaving enemy always drops out of the list, whether or not it was the target.
                objetos_enemigos.Remove(obj);
                if (retorno != null && retorno.GetInstanceID() == obj.GetInstanceID())
                {
                    retorno = null;
                    // As in Enemigo_cercano, destroyed entries (equal to null) are skipped.
                    if (objetos_enemigos.Count > 0)
                    {
                        float dis = 999999, dis_aux;
                        foreach (Objeto objeto in objetos_enemigos)
                        {
                            if (objeto != null && objeto.Atacable())
                            {
                                dis_aux = Vector3.Distance(soldado.transform.position, objeto.transform.position);
                                if (dis_aux < dis)
                                {
                                    retorno = objeto;
                                    dis = dis_aux;
                                }
                            }
                        }

                    }//count objetos
                    // A null result is passed on too, so the Soldado learns it has no target left.
                    retorno = soldado.Recibir_enemigo(retorno);
                }//if retorno


            }
        }


    }




}
