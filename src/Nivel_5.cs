/*
 * Nivel_5 shows an opening camera flyover for the level and configures its enemies. Start orders
 * the "Agua_basica"-tagged Punto_camara markers by orden and remembers where the main camera
 * began. FixedUpdate then runs e_s through stages 0 to 4: it jumps to marker 0, glides past
 * markers 1 to 3 while facing barco and then its own path, and returns to the remembered pose.
 * Once the camera arrives, it re-enables the interface buttons and destroys the markers. The
 * overrides also pick random enemies, seed surface 0, fill fixed empty slots on every surface and
 * report level 5.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_5 : Nivel {
    /// <summary>
    /// While true, FixedUpdate drives the camera; Start sets it and the final stage clears it.
    /// </summary>
    private bool script_ini = false;
    /// <summary>
    /// Markers sorted by orden; indices 0 to 3 are read, so four or more must exist.
    /// </summary>
    private List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    Quaternion rot_cam;
    public Transform barco;
    /// <summary>
    /// Stage index for the switch in FixedUpdate; it only ever increases, one stage at a time.
    /// </summary>
    int e_s = 0;
    /// <summary>
    /// Target the camera moves toward in stages 1 to 4.
    /// </summary>
    Vector3 punto_a;

    void Start(){
        Inicio();

        script_ini = true;

        GameObject[] puntos = GameObject.FindGameObjectsWithTag("Agua_basica");

        puntos_despla = new List<Punto_camara>();

        // For each value i+1 from 1 to the number of markers, all markers are scanned and matching
        // ones appended. Markers with orden 0, negative, or above the count are never added. Each
        // tagged object must carry Punto_camara, or GetComponent yields null and the access
        // throws.
        for (int i = 0; i < puntos.Length; i++){
            for (int k = 0; k < puntos.Length; k++){
                if (puntos[k].GetComponent<Punto_camara>().orden == i+1){
                    puntos_despla.Add(puntos[k].GetComponent<Punto_camara>());
                }
            }
        }

        camara = Camera.main.transform;
        // Recorded up front because the flyover overwrites the camera's position and rotation.
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;

        e_s = 0;

    }

    void FixedUpdate(){
        if (script_ini){
            switch (e_s){
                // Teleports to the first marker facing barco, then sets marker 1 as the target.
                case 0:
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);

                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                break;

                case 1:
                    // Dividing deltaTime × 8 by the remaining distance gives a near-constant
                    // speed. For example, 0.02 s × 8 is 0.16 units per step, so at 8 units away t
                    // is 0.02. Switching at 0.5 keeps the distance from reaching zero in the
                    // division.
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
                    // Faster glide at 12; the rotation turns toward the travel direction instead
                    // of tracking barco.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *12 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime /1);

                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f){
                        punto_a = origen_camara;
                        
                        e_s ++;
                    }
                break;

                case 4:
                    // Returns to the start at 16 while rotating back toward rot_cam.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *16 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime *1.3f);

                    // Repeated on each step while stage 4 is active.
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);

                    // Finishes within 0.2 and snaps to rot_cam so no easing remainder stays. It
                    // also sets the far clip plane to 200.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f){
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        Camera.main.farClipPlane = 200;

                        GetComponent<Interfaz>().Mostrar_botones(true);
                        // Destroys the markers in reverse order; the list is not cleared.
                        for (int i = puntos_despla.Count - 1; i > -1; i--){
                            Destroy(puntos_despla[i].gameObject);
                        }

                    }
                break;
            }
        }
    }

    /// <summary>
    /// Picks num in 0..5 since the int max is exclusive. The enemy is kept only if xdin is at least
    /// its d_ value, then offered to a random enemy surface. Returns the e_ value of the placed
    /// type, or 0 when the threshold or the surface refuses. The default branches are never
    /// reached. Example: num 0 with xdin ≥ d_catapulta, accepted by the surface, returns
    /// e_catapulta.
    /// </summary>
    public override int Colocar_random(int xdin){
        int num = Random.Range(0,6);
        // Reset on each call so only this draw can be placed.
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

        // The surface index is drawn from the whole superficie_enemigo array, and only when
        // obj_random is non-null.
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
    /// Seeds surface 0 with a totem, metralleta, catapulta and resortera at (0,0) through (3,0),
    /// and vacio at (3,2).
    /// </summary>
    override public void Iniciar_objetos_enemigo(){
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0);

        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0);

        superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene), 2, 0);

        superficie_enemigo[0].Colocar_objeto(Instantiate(resortera_ene), 3, 0);
        superficie_enemigo[0].Colocar_objeto(vacio, 3, 2);
    }

    override public int Num_nivel(){
        return 5;
    }

    /// <summary>
    /// Ignores xid: every surface passed gets vacio at (2,2) and (0,3).
    /// </summary>
    override public void Llenar_espacios(byte xid, Inter_superficie xsup){
        xsup.Colocar_vacio(2,2, vacio);
        xsup.Colocar_vacio(0,3, vacio);
    }
}
