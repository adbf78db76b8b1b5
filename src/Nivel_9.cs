/*
 * Level 9. After the shared setup it flies the camera through waypoints around barco, then returns
 * it to its starting pose and shows the level buttons. The waypoints are objects tagged
 * Agua_basica, sorted by their orden value in Start. FixedUpdate walks them with a small state
 * machine kept in e_s, with punto_a holding the current target. Colocar_random gives the IA a
 * random affordable enemy unit, and Iniciar_objetos_enemigo lays out the fixed starting enemy
 * units.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_9 : Nivel
{
    /// <summary>
    /// True while the intro flight runs; FixedUpdate does nothing once it is false.
    /// </summary>
    bool script_ini;
    List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    Quaternion rot_cam;
    public Transform barco;
    /// <summary>
    /// Flight stage: 0 is the start, 1–3 are the waypoint legs and 4 is the return to the origin.
    /// </summary>
    int e_s;
    Vector3 punto_a;
    // Start is called before the first frame update
    void Start()
    {
        // Inicio runs first because the flight is independent of it, while Colocar_random and the
        // enemy layout need the prefabs and surfaces it loads.
        Inicio();
        script_ini = true;
        puntos_despla = new List<Punto_camara>();
        var puntos = GameObject.FindGameObjectsWithTag("Agua_basica");
        // Orders the waypoints by orden: pass i collects those whose orden is i+1, so values 1..N
        // come out ascending. A repeated value is added twice, and a value above the count is
        // skipped. The flight reads indexes 0–3, so at least four must be collected.
        for (int i = 0; i < puntos.Length; i++)
        {
            for (int j = 0; j < puntos.Length; j++)
            {
                if (puntos[j].GetComponent<Punto_camara>().orden == i + 1)
                {
                    puntos_despla.Add(puntos[j].GetComponent<Punto_camara>());
                }
            }
        }
        camara = Camera.main.transform;
        // The camera's starting position and rotation are where the flight ends.
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;
        e_s = 0;
    }

    void FixedUpdate()
    {
        if (script_ini)
        {
            switch (e_s)
            {
                case 0:
                    // Stage 0 snaps to the first waypoint facing the boat and targets the second.
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);  
                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                    break;
                case 1:
                    // The Slerp fraction is divided by the remaining distance, so each step stays
                    // roughly 8×deltaTime long instead of shrinking near the target. In
                    // FixedUpdate with a 0.02 s step and 10 units left, t is 0.016. Switching at
                    // 0.5 units keeps t well under 1.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, Time.deltaTime * 8 / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f)
                    {
                        punto_a = puntos_despla[2].transform.position;
                        e_s++;
                    }
                    break;
                case 2:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, Time.deltaTime * 8 / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f)
                    {
                        punto_a = puntos_despla[3].transform.position;
                        e_s++;
                    }
                    break;
                case 3:
                    // The last leg is faster (factor 12) and turns the camera gradually toward its
                    // direction of travel instead of looking at the boat.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, Time.deltaTime * 12 / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation,Quaternion.LookRotation(punto_a - camara.transform.position),Time.deltaTime);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f)
                    {
                        punto_a = origen_camara;
                        e_s++;
                    }
                    break;
                case 4:
                    // Returns to the saved start with factor 16 while easing back to the saved
                    // rotation. Iniciar_ini_mov(true) is sent on every step of this stage.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, Time.deltaTime * 16 / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime*1.3f);
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);
                    // Uses a tighter 0.2 threshold. The rotation is then set exactly, the far clip
                    // plane becomes 200, the buttons are shown and the waypoint objects are
                    // destroyed, last to first.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f)
                    {
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        Camera.main.farClipPlane = 200;
                        GetComponent<Interfaz>().Mostrar_botones(true);
                        for (int i = puntos_despla.Count - 1; i > -1; i--)
                        {
                            Destroy(puntos_despla[i].gameObject);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
    public override int Colocar_random(int xdin)
    {
        // Random.Range(0, 6) yields 0–5, so the totem (index 6) is never chosen.
        int i_obj_ale = Random.Range(0, 6);
        obj_random = null;
        // If the rolled unit costs more than xdin, nothing is placed and 0 is returned. With xdin
        // 30, a roll of 5 (soldado, 50) gives 0.
        switch (i_obj_ale)
        {
            case 0:
                if (xdin >= d_catapulta)
                {
                    obj_random = catapulta_ene;
                }
                break;
            case 1:
                if (xdin >= d_chef)
                {
                    obj_random = chef_ene;
                }
                break;
            case 2:
                if (xdin >= d_metralleta)
                {
                    obj_random = metralleta;
                }
                break;
            case 3:
                if (xdin >= d_minero)
                {
                    obj_random = minero_ene;
                }
                break;
            case 4:
                if (xdin >= d_resortera)
                {
                    obj_random = resortera_ene;
                }
                break;
            case 5:
                if (xdin >= d_soldado)
                {
                    obj_random = soldado_ene;
                }
                break;
            default:
                print("Error 'Colocar_random' 1");
                break;
        }
        if (obj_random != null)
        {
            // The unit goes to a random enemy surface. Its e_ cost is returned only when that
            // surface accepts it; otherwise the result is 0.
            if (superficie_enemigo[Random.Range(0, superficie_enemigo.Length)].Agregar_objeto_random(obj_random))
                switch (i_obj_ale)
                {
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
        return 0;
    }
    public override void Iniciar_objetos_enemigo()
    {
        // All eight starting units go on the first enemy surface. The two integers after each
        // instance are passed to Colocar_objeto as given, and (3, 0) is used twice.
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene), 2, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(resortera_ene), 3, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 3, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 2, 2);
        superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene), 3, 2);
        superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene), 3, 3);
    }
    /// <summary>
    /// When this level is won, Nivel_terminado can store 10 as cant_niveles.
    /// </summary>
    public override int Num_nivel()
    {
        return 9;
    }
}
