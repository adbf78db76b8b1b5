/*
 * Nivel_6 drives the level's opening camera flyover and then populates enemy surface 0. Start
 * orders the "Agua_basica"-tagged Punto_camara markers by orden and saves the main camera's
 * starting position and rotation. FixedUpdate advances e_s through five stages: it snaps to the
 * first marker, glides past the next three, and returns to the saved pose. It then shows the
 * interface buttons, sets the far clip plane and destroys the markers. Colocar_random adds one
 * random eligible enemy, Iniciar_objetos_enemigo places eight starting objects, and Num_nivel
 * reports 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_6 : Nivel {
    /// <summary>
    /// Turned on by Start and off when the flyover completes; FixedUpdate does nothing while it is
    /// false.
    /// </summary>
    private bool script_ini = false;
    /// <summary>
    /// Markers sorted by ascending orden; the flyover accesses entries 0 to 3.
    /// </summary>
    private List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    Quaternion rot_cam;
    public Transform barco;
    /// <summary>
    /// Which flyover stage runs; each stage advances it after reaching punto_a.
    /// </summary>
    int e_s = 0;
    /// <summary>
    /// Where the camera is heading in the current stage.
    /// </summary>
    Vector3 punto_a;

    void Start(){
        Inicio();

        script_ini = true;

        GameObject[] puntos = GameObject.FindGameObjectsWithTag("Agua_basica");

        puntos_despla = new List<Punto_camara>();

        // Orders the markers by scanning all of them once per order value 1..n and appending the
        // matches. A marker whose orden falls outside 1..n is skipped, and equal values are both
        // added. An object with the tag but no Punto_camara throws at the GetComponent access.
        for (int i = 0; i < puntos.Length; i++){
            for (int k = 0; k < puntos.Length; k++){
                if (puntos[k].GetComponent<Punto_camara>().orden == i+1){
                    puntos_despla.Add(puntos[k].GetComponent<Punto_camara>());
                }
            }
        }

        camara = Camera.main.transform;
        // Captured before the first stage so stages 3 and 4 can come back here.
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;

        e_s = 0;

    }

    void FixedUpdate(){
        if (script_ini){
            switch (e_s){
                // Immediate placement at marker 0 aimed at barco; the next target is marker 1.
                case 0:
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);

                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                break;

                case 1:
                    // The step fraction is deltaTime × 8 over the remaining distance, so the
                    // movement per step stays near 0.16 units at a 0.02 s fixed step. For example,
                    // at 16 units away t is 0.01. The 0.5 threshold changes the target before the
                    // distance can hit zero.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *8 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.LookAt(barco.position);

                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f){
                        punto_a = puntos_despla[2].transform.position;

                        e_s ++;
                    }
                break;

                case 2:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *8 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.LookAt(barco.position);


                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f){
                        punto_a = puntos_despla[3].transform.position;
                        e_s ++;
                    }
                break;

                case 3:
                    // Speed 12; the rotation eases toward the heading with t = deltaTime instead
                    // of looking at barco.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *12 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime /1);

                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f){
                        punto_a = origen_camara;
                        
                        e_s ++;
                    }
                break;

                case 4:
                    // Glides back to the saved position at speed 16, easing the rotation toward
                    // rot_cam.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *16 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime *1.3f);

                    // This call repeats on each step of stage 4.
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);

                    // The stricter 0.2 finish, followed by setting rot_cam exactly, removes what
                    // the easing leaves.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f){
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        Camera.main.farClipPlane = 200;

                        GetComponent<Interfaz>().Mostrar_botones(true);
                        // Walks the list backward, destroying each marker's GameObject.
                        for (int i = puntos_despla.Count - 1; i > -1; i--){
                            Destroy(puntos_despla[i].gameObject);
                        }

                    }
                break;
            }
        }
    }

    /// <summary>
    /// Draws num from 0..5, with the int upper bound exclusive. The matching enemy is used only
    /// when xdin reaches its d_ threshold, and it is offered to a randomly chosen enemy surface.
    /// Returns its e_ value on acceptance, or 0 when either check fails. The default branches
    /// cannot be hit.
    /// </summary>
    public override int Colocar_random(int xdin){
        int num = Random.Range(0,6);
        // Cleared first so a refused threshold yields null below.
        obj_random = null;

        switch (num){
            case 0:
                if (xdin >= d_catapulta){
                    obj_random = catapulta_ene;
                }
            break;

            case 1:
                if (xdin >= d_chef){
                    obj_random = chef_ene;
                }
            break;

            case 2:
                if (xdin >= d_metralleta){
                    obj_random = metralleta;
                }
            break;

            case 3:
                if (xdin >= d_minero){
                    obj_random = minero_ene;
                }
            break;


            case 4:
                if (xdin >= d_resortera){
                    obj_random = resortera_ene;
                }
            break;

            case 5:
                if (xdin >= d_soldado){
                    obj_random = soldado_ene;
                }
            break;

            default: print("Error 'Colocar_random' 1");
            break;
        }

        // Short-circuit: no surface index is drawn unless obj_random was set.
        if (obj_random != null && superficie_enemigo[Random.Range(0, superficie_enemigo.Length)].Agregar_objeto_random(obj_random)){
            switch (num){
                case 0: return e_catapulta;
                case 1: return e_chef;
                case 2: return e_metralleta;
                case 3: return e_minero;
                case 4: return e_resortera;
                case 5: return e_soldado;
                default: print("Error 'Colocar_random' 2"); return 0;
            }
        }

        return 0;
    }

    /// <summary>
    /// Fills surface 0 with new instances: a totem, metralleta, catapulta and resortera at (0,0)
    /// through (3,0); chefs at (0,1) and (2,1); a metralleta at (1,2); and a minero at (3,2).
    /// </summary>
    override public void Iniciar_objetos_enemigo(){
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0);

        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0);

        superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene), 2, 0);

        superficie_enemigo[0].Colocar_objeto(Instantiate(resortera_ene), 3, 0);

        superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene), 0, 1);

        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 2);
        superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene), 2, 1);
        superficie_enemigo[0].Colocar_objeto(Instantiate(minero_ene), 3, 2);

    }

    override public int Num_nivel(){
        return 6;
    }

}
