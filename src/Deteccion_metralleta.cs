/*
 * Keeps a list of enemy soldiers inside this trigger for a Metralleta and tells it which one to
 * shoot. The first enemy to enter becomes the target, and later ones only queue. When the target
 * leaves, the nearest remaining listed enemy is chosen and passed on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Deteccion_metralleta : MonoBehaviour
{
    private Metralleta metralleta;
    private List<Objeto> objetos_enemigos;
    private Objeto retorno;


    public void Set_metralleta(Metralleta xmet)
    {
        metralleta = xmet;
        gameObject.SetActive(true);
        GetComponent<BoxCollider>().enabled = true;
        // The list is created here, so both trigger handlers rely on Set_metralleta having run
        // first.
        objetos_enemigos = new List<Objeto>();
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
            Objeto sol = other.transform.GetComponentInParent<Objeto>();
            if (sol.Get_bando() != metralleta.Get_bando())
            {
                // A soldier with several tagged colliders is added once per collider, and Remove
                // below drops one entry per exit.
                objetos_enemigos.Add(sol);
                if (retorno == null)
                {
                    retorno = sol;
                    metralleta.Objeto_atacar(sol);
                }
            }
        }


    }// trigger

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Soldado")
        {
            Objeto sol = other.transform.GetComponentInParent<Objeto>();
            if (sol.Get_bando() != metralleta.Get_bando())
            {
                objetos_enemigos.Remove(sol);
                if (retorno.GetInstanceID() == sol.GetInstanceID())
                {
                    retorno = null;
                    // Destroyed entries (equal to null) are dropped first. With none left, retorno
                    // stays null and null is passed on as the target.
                    objetos_enemigos.RemoveAll(objeto => objeto == null);
                    if (objetos_enemigos.Count > 0)
                    {
                        // Example: with enemies at distances 6 and 4, the first sets dis to 6,
                        // then the second beats it and ends as the target.
                        float dis = 999999, dis_aux;
                        foreach (Objeto objeto in objetos_enemigos)
                        {
                            dis_aux = Vector3.Distance(metralleta.transform.position, objeto.transform.position);
                            if (dis_aux < dis)
                            {
                                retorno = objeto;
                                dis = dis_aux;
                            }
                        }

                    }//count objetos
                    metralleta.Objeto_atacar(retorno);
                }//if retorno


            }
        }

    }



}// meta
