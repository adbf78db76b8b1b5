/*
 * Runs level 12's intro camera flight and decides where enemies are placed. Start sorts the tagged
 * camera points by orden and saves the main camera's pose. FixedUpdate eases the camera past the
 * first four points at factors 8, 8 and 12 while tracking the ship, then back at 16 to the saved
 * pose. After that it shows the Interfaz buttons and destroys the points. Unlike levels 10 and 2,
 * the far clip plane is not changed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_12 : Nivel {

    bool script_ini;
    List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    /// <summary>
    /// Main camera rotation before the flight; stage 4 eases toward it and then sets it exactly.
    /// </summary>
    Quaternion rot_cam;

    public Transform barco;

    int e_s;
    /// <summary>
    /// Target of the current stage, reassigned only when the camera gets close enough.
    /// </summary>
    Vector3 punto_a;

    // Use this for initialization
    void Start() {
        Inicio();
        script_ini = true;
        GameObject[] puntos_des = GameObject.FindGameObjectsWithTag("Agua_basica");
        puntos_despla = new List<Punto_camara>();
        for (int i = 0; i < puntos_des.Length; i++) {
            for (int i1 = 0; i1 < puntos_des.Length; i1++) {
                // Sorting by lookup: for n tagged points this checks n × n pairs and keeps only
                // orden values 1 to n.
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
                    // Needs at least four ordered points, since the stages read indices 0 to 3.
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);
                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                    break;
                case 1:
                    // Vector3.Slerp clamps t to 0..1, so once the remaining distance drops below 8
                    // × deltaTime the camera lands on the target in one step.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 8) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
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
                    // LookRotation takes the direction still to travel, so the view swings toward
                    // the fourth point before arrival.
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) {
                        punto_a = origen_camara; e_s++;
                    }
                    break;
                case 4:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 16) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime * 1.3f);
                    // Keeps calling Iniciar_ini_mov(true) each step until the flight ends.
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f) {
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        GetComponent<Interfaz>().Mostrar_botones(true);
                        // Destroyed from last to first; the list keeps the dead references, but
                        // nothing reads them once script_ini is false.
                        for (int i = puntos_despla.Count - 1; i > -1; i--) {
                            Destroy(puntos_despla[i].gameObject);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Returns 0 when the drawn type fails its d_ threshold or the chosen surface refuses it,
    /// otherwise that type's e_ value; a failed draw is not retried.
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
            // Random.Range with ints excludes the upper bound, so any valid index of
            // superficie_enemigo can come out.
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
    /// Eight objects on the first enemy surface, each a fresh Instantiate copy; totem_1, metralleta
    /// and chef_ene each appear twice.
    /// </summary>
    public override void Iniciar_objetos_enemigo() {
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0); superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(soldado_ene), 2, 0); superficie_enemigo[0].Colocar_objeto(Instantiate(resortera_ene), 3, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene), 0, 1);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 2);
        superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene), 2, 1);
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 3, 2);

    }

    public override int Num_nivel() {
        return 12;
    }
}
