/*
 * Nivel_4 runs the level's opening camera flyover, hands control to the interface, and defines
 * enemy placement. Start sorts the Punto_camara markers tagged "Agua_basica" by orden and stores
 * the camera's starting position and rotation. FixedUpdate advances e_s through five stages. The
 * camera stays aimed at barco past the first three markers, turns along its path to the fourth,
 * then eases back to the stored pose before the markers are destroyed. The remaining overrides
 * place enemies, fill slots on surfaces with id 2, report level 4 and start the level through ia.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_4 : Nivel {
    /// <summary>
    /// Only true while the flyover runs; cleared at the end so FixedUpdate stops moving the camera.
    /// </summary>
    private bool script_ini = false;
    /// <summary>
    /// Filled in orden order by Start; the flyover uses entries 0 to 3.
    /// </summary>
    private List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    Quaternion rot_cam;
    public Transform barco;
    /// <summary>
    /// Current flyover stage; the switch in FixedUpdate reads it and each stage increments it when
    /// its target is reached.
    /// </summary>
    int e_s = 0;
    /// <summary>
    /// The camera's current destination: a marker position, or origen_camara in the last stage.
    /// </summary>
    Vector3 punto_a;

    void Start(){
        Inicio();

        script_ini = true;

        GameObject[] puntos = GameObject.FindGameObjectsWithTag("Agua_basica");

        puntos_despla = new List<Punto_camara>();

        // For each orden value from 1 up to the marker count, every marker is checked and any
        // match is appended. Gaps or larger values therefore leave markers out, and a repeated
        // value adds each of them. A tagged object without Punto_camara makes the GetComponent
        // access throw.
        for (int i = 0; i < puntos.Length; i++){
            for (int k = 0; k < puntos.Length; k++){
                if (puntos[k].GetComponent<Punto_camara>().orden == i+1){
                    puntos_despla.Add(puntos[k].GetComponent<Punto_camara>());
                }
            }
        }

        camara = Camera.main.transform;
        // Starting pose, which the final two stages return to.
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;

        e_s = 0;

    }

    void FixedUpdate(){
        if (script_ini){
            switch (e_s){
                // First step only: placement is immediate, with no easing, before the glide toward
                // marker 1 begins.
                case 0:
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);

                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                break;

                case 1:
                    // Step size is Time.deltaTime × 8 divided by the distance left, so each fixed
                    // step moves about the same amount. With a 0.02 s step that is 0.16 units; at
                    // 4 units away t is 0.04.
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
                    // The speed rises to 12, and the camera now turns toward where it is heading
                    // rather than at barco, with t equal to Time.deltaTime on each step.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *12 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime /1);

                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f){
                        punto_a = origen_camara;
                        
                        e_s ++;
                    }
                break;

                case 4:
                    // Heads back to the stored start at speed 16 while the rotation eases to
                    // rot_cam at 1.3 × deltaTime.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime *16 / Vector3.Distance(camara.transform.position, punto_a)));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime *1.3f);

                    // Called on each step of stage 4, until the camera arrives.
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);

                    // Arrival needs to be within 0.2 here, tighter than the 0.5 used for the
                    // markers; the stored rotation is then applied exactly.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f){
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        Camera.main.farClipPlane = 200;

                        GetComponent<Interfaz>().Mostrar_botones(true);
                        // Each marker GameObject is destroyed, walking the list backward.
                        for (int i = puntos_despla.Count - 1; i > -1; i--){
                            Destroy(puntos_despla[i].gameObject);
                        }

                    }
                break;
            }
        }
    }

    /// <summary>
    /// Draws num in 0..5 and keeps the matching enemy only if xdin reaches its d_ threshold. It
    /// then asks one randomly chosen enemy surface to take the enemy. Returns that type's e_ value
    /// if the surface accepts it, and 0 if the threshold or the surface refuses. The default
    /// branches cannot occur for this range.
    /// </summary>
    public override int Colocar_random(int xdin){
        int num = Random.Range(0,6);
        // Reset so a refused draw reads as null below.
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
                    obj_random = chef_ene;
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

        // Because of &&, the random surface is drawn and Agregar_objeto_random is called only when
        // obj_random is set.
        if (obj_random != null && superficie_enemigo[Random.Range(0, superficie_enemigo.Length)].Agregar_objeto_random(obj_random)){
            switch (num){
                case 0: return e_catapulta;
                case 1: return e_chef;
                case 2: return e_metralleta;
                case 3: return e_chef;
                case 4: return e_resortera;
                case 5: return e_soldado;
                default: print("Error 'Colocar_random' 2"); return 0;
            }
        }

        return 0;
    }

    /// <summary>
    /// Places new instances: a totem on surface 0 at (0,0), and a totem at (0,1) plus a metralleta
    /// at (0,0) on surface 1.
    /// </summary>
    override public void Iniciar_objetos_enemigo(){
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0);

        superficie_enemigo[1].Colocar_objeto(Instantiate(totem_1), 0, 1);

        superficie_enemigo[1].Colocar_objeto(Instantiate(metralleta), 0, 0);
    }

    /// <summary>
    /// Only a surface passed with xid 2 gets vacio at (0,2), (2,2), (0,0) and (2,0); any other id
    /// leaves xsup unchanged.
    /// </summary>
    override public void Llenar_espacios(byte xid, Inter_superficie xsup){
        if (xid == 2){
            xsup.Colocar_vacio(0,2, vacio);
            xsup.Colocar_vacio(2,2, vacio);
            xsup.Colocar_vacio(0,0, vacio);
            xsup.Colocar_vacio(2,0, vacio);
        }
    }

    override public int Num_nivel(){
        return 4;
    }

    /// <summary>
    /// Starts ia first, then tells the interface to disable the minero.
    /// </summary>
    override public void Empezar_nivel(){
        ia.Empezar_nivel();
        GetComponent<Interfaz>().Desabilitar_minero();
    }
}
