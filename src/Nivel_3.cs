/*
 * Nivel_3 plays an opening camera flyover for the level and then sets up how enemies are placed.
 * Start sorts the scene's "Agua_basica"-tagged Punto_camara markers by their orden value and
 * records the main camera's starting pose. FixedUpdate then steps the counter e_s from 0 to 4,
 * gliding the camera through the first four markers and back to that pose. At the end it shows the
 * interface buttons and destroys the markers. Colocar_random and Iniciar_objetos_enemigo fill the
 * enemy surfaces, and Num_nivel reports 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_3 : Nivel {
    /// <summary>
    /// Gates FixedUpdate: set true once Start has gathered the markers, and set false again when
    /// the flyover ends, so later physics steps do nothing.
    /// </summary>
    private bool script_ini = false;
    /// <summary>
    /// Markers in ascending orden; the flyover reads indices 0 through 3, so the scene needs at
    /// least four of them.
    /// </summary>
    private List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    Quaternion rot_cam;
    public Transform Isla_ene;
    /// <summary>
    /// Flyover stage, 0 to 4; each stage hands over to the next once the camera gets close enough
    /// to punto_a.
    /// </summary>
    int e_s = 0;
    /// <summary>
    /// Position the camera is currently moving toward.
    /// </summary>
    Vector3 punto_a;

    void Start(){
        Inicio();

        script_ini = true;

        GameObject[] puntos = GameObject.FindGameObjectsWithTag("Agua_basica");

        puntos_despla = new List<Punto_camara>();

        // Ordering by selection: for each orden value 1..n it scans every marker and appends those
        // that match. Order values outside 1..n are dropped and duplicates are all kept. Every
        // tagged object needs a Punto_camara, or GetComponent returns null and the access throws.
        for (int i = 0; i < puntos.Length; i++){
            for (int k = 0; k < puntos.Length; k++){
                if (puntos[k].GetComponent<Punto_camara>().orden == i+1){
                    puntos_despla.Add(puntos[k].GetComponent<Punto_camara>());
                }
            }
        }

        camara = Camera.main.transform;
        // Saved before the flyover moves the camera, so stages 3 and 4 can bring it back here.
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;

        e_s = 0;

    }

    void FixedUpdate(){
        if (script_ini){
            switch (e_s){
                // Jumps straight to the first marker and aims at Isla_ene, then targets the second
                // marker.
                case 0:
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(Isla_ene.position);

                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                break;

                case 1:
                    // Dividing by the remaining distance keeps the speed roughly constant. Inside
                    // FixedUpdate, Time.deltaTime is the fixed step; at 0.02 s × 14 the camera
                    // covers about 0.28 units per step, so at 10 units away t is 0.028. The 0.5
                    // check below switches target before the distance reaches zero.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *14 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.LookAt(Isla_ene.position);

                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f){
                        punto_a = puntos_despla[2].transform.position;

                        e_s ++;
                    }
                break;

                case 2:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *16 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.LookAt(Isla_ene.position);


                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f){
                        punto_a = puntos_despla[3].transform.position;
                        e_s ++;
                    }
                break;

                case 3:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *16 / Vector3.Distance(camara.transform.position, punto_a)));
                    // Instead of facing the island, eases the rotation toward the direction of
                    // travel.
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime /1);

                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f){
                        punto_a = origen_camara;
                        
                        e_s ++;
                    }
                break;

                case 4:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *16 / Vector3.Distance(camara.transform.position, punto_a)));
                    // Eases back toward the saved rotation while returning to the starting
                    // position.
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime *1.3f);

                    // This runs on every step of this stage, not only once.
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);

                    // The final stop uses a tighter 0.2 threshold, then the exact saved rotation
                    // is set so the easing leaves no leftover offset.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f){
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        Camera.main.farClipPlane = 200;

                        GetComponent<Interfaz>().Mostrar_botones(true);
                        // Destroys the marker objects from last to first; the list keeps its
                        // entries, but it is never read again once script_ini is false.
                        for (int i = puntos_despla.Count - 1; i > -1; i--){
                            Destroy(puntos_despla[i].gameObject);
                        }

                    }
                break;
            }
        }
    }

    /// <summary>
    /// Tries to add one random enemy type. num is 0..5 because the int upper bound is exclusive.
    /// The type is kept only if xdin is at least its d_ threshold, and it is offered to one
    /// randomly chosen enemy surface. Returns the matching e_ value when Agregar_objeto_random
    /// accepts the type, otherwise 0. Both default branches are unreachable. Example: num 3 with
    /// xdin below d_minero leaves obj_random null and returns 0.
    /// </summary>
    public override int Colocar_random(int xdin){
        int num = Random.Range(0,6);
        // Cleared on each call so that a type rejected by its threshold cannot leave an earlier
        // pick behind.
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

        // && short-circuits, so no surface is drawn or offered anything when obj_random is null.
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
    /// Places new instances on surface 0 at fixed slots: a totem at (0,1), two metralleta in (0,0)
    /// and (1,0), and a minero at (0,2).
    /// </summary>
    override public void Iniciar_objetos_enemigo(){
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 1);

        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 0, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0);

        superficie_enemigo[0].Colocar_objeto(Instantiate(minero_ene), 0, 2);
    }

    override public int Num_nivel(){
        return 3;
    }

}
