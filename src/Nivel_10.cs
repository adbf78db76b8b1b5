/*
 * Runs level 10's intro camera flight and decides where enemies are placed. Start sorts the
 * scene's tagged camera points by orden and saves the main camera's pose. FixedUpdate then steps
 * e_s through a flight past the first four points and back to that pose. At the end it restores
 * the pose, sets the far clip plane to 200, shows the Interfaz buttons and destroys the points.
 * Colocar_random and Iniciar_objetos_enemigo place enemies on superficie_enemigo, and
 * Empezar_nivel starts the AI and both snow effects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_10 : Nivel {

    bool script_ini;
    /// <summary>
    /// Points in orden sequence; the flight reads indices 0 to 3, so at least four are needed.
    /// </summary>
    List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    Quaternion rot_cam;

    /// <summary>
    /// The camera faces this during stages 0 to 2, so it must be assigned.
    /// </summary>
    public Transform barco;

    int e_s;
    Vector3 punto_a;

    // Use this for initialization
    void Start() {
        Inicio();
        script_ini = true;
        GameObject[] puntos_des = GameObject.FindGameObjectsWithTag("Agua_basica");
        puntos_despla = new List<Punto_camara>();
        // Pass i collects the points whose orden is i + 1, so orden values 3, 1, 2 come out as 1,
        // 2, 3; an orden outside 1 to the tag count is dropped, and a repeated orden is added once
        // per object.
        for (int i = 0; i < puntos_des.Length; i++) {
            for (int i1 = 0; i1 < puntos_des.Length; i1++) {
                if (puntos_des[i1].GetComponent<Punto_camara>().orden == i + 1) {
                    puntos_despla.Add(puntos_des[i1].GetComponent<Punto_camara>());
                }
            }
        }
        camara = Camera.main.transform;
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;
        e_s = 0;
    }

    private void FixedUpdate() {
        if (script_ini) {

            switch (e_s) {
                case 0:
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);
                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                    break;
                case 1:
                    // The factor is speed times deltaTime over the remaining distance, so each
                    // step covers roughly the same distance: with a 0.02 s step and 10 units left,
                    // t = 0.16 / 10 = 0.016. Slerp treats positions as vectors from the world
                    // origin, so the path can curve.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 8) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    // The next target is taken at 0.5 units instead of waiting for the slow final
                    // approach.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) {
                        punto_a = puntos_despla[2].transform.position; e_s++;
                    }
                    break;
                case 2:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 8) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) {
                        punto_a = puntos_despla[3].transform.position; e_s++;
                    }
                    break;
                case 3:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 12) / Vector3.Distance(camara.transform.position, punto_a));
                    // In this stage the camera turns toward where it is heading rather than toward
                    // the ship, eased by deltaTime per step.
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) {
                        punto_a = origen_camara; e_s++;
                    }
                    break;
                case 4:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 16) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime * 1.3f);
                    // Called on every step of this stage, not once.
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f) {
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        Camera.main.farClipPlane = 200f;
                        GetComponent<Interfaz>().Mostrar_botones(true);
                        // The list keeps the destroyed entries; script_ini being false stops
                        // FixedUpdate from reaching them.
                        for (int i = puntos_despla.Count - 1; i > -1; i--) {
                            Destroy(puntos_despla[i].gameObject);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the e_ value of the enemy type placed, or 0. Random.Range(0, 6) draws one of six
    /// types. If xdin is below that type's d_ threshold, or the chosen surface's
    /// Agregar_objeto_random returns false, no other type or surface is tried. Example: drawing 2
    /// with xdin under d_metralleta returns 0 without picking a surface.
    /// </summary>
    public override int Colocar_random(int xdin) {
        int num = Random.Range(0, 6);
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

    public override void Iniciar_objetos_enemigo() {
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0); superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene), 2, 0); superficie_enemigo[0].Colocar_objeto(Instantiate(resortera_ene), 3, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 3, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 2, 2); superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene), 3, 2);
        superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene), 3, 3);

    }

    public override int Num_nivel() {
        return 10;
    }

    /// <summary>
    /// The main camera needs a Nieve child, and the scene needs an object at "Camera
    /// Enemigo/Nieve_ene" with a Nieve, or these calls throw.
    /// </summary>
    public override void Empezar_nivel() {
        ia.Empezar_nivel();
        Nieve nieve = Camera.main.GetComponentInChildren<Nieve>();
        nieve.Ini_nieve();
        Nieve nieve_ene = GameObject.Find("Camera Enemigo/Nieve_ene").GetComponent<Nieve>();
        nieve_ene.Visializar_lluvia();
    }

}
