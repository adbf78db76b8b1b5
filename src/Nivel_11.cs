/*
 * Runs level 11's intro camera flight and decides where enemies are placed. Start sorts the tagged
 * camera points by orden and saves the main camera's pose. FixedUpdate moves the camera through
 * the first four points and back, using speed factor 32 in every stage, then restores the pose,
 * shows the Interfaz buttons and destroys the points. The far clip plane is left unchanged, and
 * Colocar_random and Iniciar_objetos_enemigo fill superficie_enemigo.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_11 : Nivel {

    /// <summary>
    /// True while the flight runs; nothing sets it true again after Start, so the flight plays
    /// once.
    /// </summary>
    bool script_ini;
    List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    Quaternion rot_cam;

    public Transform barco;

    /// <summary>
    /// Flight stage 0 to 4; stage 4 ends by clearing script_ini rather than advancing.
    /// </summary>
    int e_s;
    Vector3 punto_a;

    // Use this for initialization
    void Start() {
        Inicio();
        script_ini = true;
        // Each object with this tag must carry a Punto_camara, or reading orden throws.
        GameObject[] puntos_des = GameObject.FindGameObjectsWithTag("Agua_basica");
        puntos_despla = new List<Punto_camara>();
        for (int i = 0; i < puntos_des.Length; i++) {
            for (int i1 = 0; i1 < puntos_des.Length; i1++) {
                if (puntos_des[i1].GetComponent<Punto_camara>().orden == i + 1) {
                    puntos_despla.Add(puntos_des[i1].GetComponent<Punto_camara>());
                }
            }
        }
        camara = Camera.main.transform;
        // Saved after Inicio and before stage 0 moves the camera, so this is the pose the flight
        // returns to.
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;
        e_s = 0;
    }

    private void FixedUpdate() {
        if (script_ini) {

            switch (e_s) {
                // Stage 0 runs once and jumps to the first point rather than easing there.
                case 0:
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);
                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                    break;
                case 1:
                    // At factor 32 and a 0.02 s step, a camera 10 units away gets t = 0.64 / 10 =
                    // 0.064. Slerp clamps t to 1, so within 0.64 units the camera lands on the
                    // target.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 32) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) {
                        punto_a = puntos_despla[2].transform.position; e_s++;
                    }
                    break;
                case 2:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 32) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) {
                        punto_a = puntos_despla[3].transform.position; e_s++;
                    }
                    break;
                case 3:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 32) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) {
                        punto_a = origen_camara; e_s++;
                    }
                    break;
                case 4:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 32) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime * 1.3f);
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);
                    // The return leg stops at 0.2 units, tighter than the 0.5 of earlier stages,
                    // and the rotation is then snapped to cover what the eased Slerp left.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f) {
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        GetComponent<Interfaz>().Mostrar_botones(true);
                        for (int i = puntos_despla.Count - 1; i > -1; i--) {
                            Destroy(puntos_despla[i].gameObject);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Draws one of six types, gated by that type's d_ threshold, and returns its e_ value on
    /// success or 0 otherwise.
    /// </summary>
    public override int Colocar_random(int xdin) {
        int num = Random.Range(0, 6);
        // Cleared so that a failed threshold leaves null and the method returns 0.
        obj_random = null;
        switch (num) {
            case 0:
                if (xdin >= d_catapulta) { obj_random = catapulta_ene; }
                break;
            case 1:
                if (xdin >= d_chef) { obj_random = chef_ene; }
                break;
            case 2:
                if (xdin >= d_metralleta) { obj_random = metralleta; }
                break;
            case 3:
                if (xdin >= d_minero) { obj_random = minero_ene; }
                break;
            case 4:
                if (xdin >= d_resortera) { obj_random = resortera_ene; }
                break;
            case 5:
                if (xdin >= d_soldado) { obj_random = soldado_ene; }
                break;
            default:
                print("Error 'Colocar_random' 1");
                break;
        }
        if (obj_random != null) {
            // Any enemy surface may be picked, but only one is tried.
            int nume = Random.Range(0, superficie_enemigo.Length);
            if (superficie_enemigo[nume].Agregar_objeto_random(obj_random)) {
                switch (num) {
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
        return 0;
    }

    /// <summary>
    /// Fixed opening layout on the first enemy surface; each prefab is instantiated so each
    /// position gets its own copy.
    /// </summary>
    public override void Iniciar_objetos_enemigo() {
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0); superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene), 0, 1);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 2);

    }

    public override int Num_nivel() {
        return 11;
    }

}
