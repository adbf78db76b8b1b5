/*
 * Tracks targets inside this trigger for a Resortera: enemy soldiers and enemy rock projectiles,
 * each kept as its collider's GameObject. A newcomer becomes the target only if none is held and
 * it reports Atacable_resortera; the rest wait in the list. When the held target leaves, the
 * nearest listed entry is chosen by distance alone and passed to the Resortera, even when that is
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class Deteccion_resortera : MonoBehaviour
{
    private Resortera resortera;
    private List<GameObject> objetos_enemigos;
    private GameObject retorno;


    public void Set_resortera(Resortera xres)
    {
        resortera = xres;
        gameObject.SetActive(true);
        objetos_enemigos = new List<GameObject>();
        GetComponent<BoxCollider>().enabled = true;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Soldado")
        {
            // The Soldado is found among the collider's parents, but the collider's own GameObject
            // is what gets listed and targeted.
            Soldado sol = other.transform.GetComponentInParent<Soldado>();
            if (sol.Get_bando() != resortera.Get_bando())
            {
                // Listed even when it is not yet attackable, so it can still be chosen when the
                // current target leaves.
                objetos_enemigos.Add(other.gameObject);
                if (retorno == null && sol.Atacable_resortera())
                {
                    retorno = other.gameObject;
                    resortera.Objeto_atacar(retorno);
                }
            }
        }
        else if (other.gameObject.tag == "Proyectil")
        {
            Proyectil sol = other.transform.GetComponent<Proyectil>();
            // Only rocks of the other side count; other projectiles are ignored on both entry and
            // exit.
            if (sol.Get_bando() != resortera.Get_bando() && sol.Soy_roca())
            {
                objetos_enemigos.Add(other.gameObject);
                if (retorno == null && sol.Atacable_resortera())
                {
                    retorno = other.gameObject;
                    resortera.Objeto_atacar(retorno);
                }
            }
        }

    }// trigger

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Soldado" || other.gameObject.tag == "Proyectil")
        {
            // Set only when the leaving object is the held target; other leavers just drop out of
            // the list.
            bool cambiar_retorno = false;
            if (other.gameObject.tag == "Soldado")
            {
                Soldado sol = other.transform.GetComponentInParent<Soldado>();
                if (sol.Get_bando() != resortera.Get_bando())
                {
                    objetos_enemigos.Remove(other.gameObject);
                    if (retorno != null && retorno.GetInstanceID() == other.gameObject.GetInstanceID())
                    {
                        cambiar_retorno = true;
                    }
                }
            }
            else
            {
                Proyectil sol = other.transform.GetComponent<Proyectil>();
                if (sol.Get_bando() != resortera.Get_bando() && sol.Soy_roca())
                {
                    objetos_enemigos.Remove(other.gameObject);
                    if (retorno != null && retorno.GetInstanceID() == other.gameObject.GetInstanceID())
                    {
                        cambiar_retorno = true;
                    }
                }
            }

            if (cambiar_retorno)//if retorno
            {
                retorno = null;
                // Example: entries at 5 and 3 units plus one destroyed entry. The destroyed one is
                // removed, 5 and then 3 are compared, and the entry at 3 becomes the target.
                if (objetos_enemigos.Count > 0)
                {
                    float dis = 999999, dis_aux;
                    GameObject go;
                    for (int i = 0; i < objetos_enemigos.Count; i++)
                    {
                        go = objetos_enemigos[i];
                        if (go != null)
                        {
                            dis_aux = Vector3.Distance(resortera.transform.position, go.transform.position);
                            if (dis_aux < dis)
                            {
                                retorno = go;
                                dis = dis_aux;
                            }
                        }
                        else
                        {
                            // Removing shifts the next entry into slot i, so i steps back to it.
                            objetos_enemigos.RemoveAt(i--);
                        }
                    }


                }//count objetos

                // Called even when retorno is null, so the Resortera is told it has no target.
                resortera.Objeto_atacar(retorno);

            }//if retorno


        }
    }



}// meta
