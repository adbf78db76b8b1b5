/*
 * Runs level 2's intro camera flight and decides where enemies are placed. Start sorts the tagged
 * camera points by orden and saves the main camera's pose. FixedUpdate keeps the ship in view past
 * the first three points, turns toward the fourth, then returns to the saved pose. There it sets
 * the far clip plane to 200, shows the Interfaz buttons and destroys the points.
 * Iniciar_objetos_enemigo also fills six positions with vacio.
 */
using System.Collections.Generic;
using UnityEngine;

public class Nivel_2 : Nivel
{

    /// <summary>
    /// Gate for FixedUpdate; cleared when the flight ends.
    /// </summary>
    bool script_ini;
    List<Punto_camara> puntos_despla;
    Transform camara;
    Vector3 origen_camara;
    Quaternion rot_cam;

    public Transform barco;

    /// <summary>
    /// Stage counter read by the switch; it never goes above 4, because stage 4 stops the flight by
    /// clearing script_ini.
    /// </summary>
    int e_s;
    Vector3 punto_a;

    // Use this for initialization
    void Start()
    {
        Inicio();
        script_ini = true;
        // Each tagged object needs a Punto_camara, or reading orden throws.
        GameObject[] puntos_des = GameObject.FindGameObjectsWithTag("Agua_basica");
        puntos_despla = new List<Punto_camara>();
        for (int i = 0; i < puntos_des.Length; i++)
        {
            for (int i1 = 0; i1 < puntos_des.Length; i1++)
            {
                if (puntos_des[i1].GetComponent<Punto_camara>().orden == i + 1)
                {
                    puntos_despla.Add(puntos_des[i1].GetComponent<Punto_camara>());
                }
            }
        }
        camara = Camera.main.transform;
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;
        // Starting at stage 0 makes the first FixedUpdate jump the camera to the first point.
        e_s = 0;
    }

    private void FixedUpdate()
    {
        if (script_ini)
        {

            switch (e_s)
            {
                case 0:
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);
                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                    break;
                case 1:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 8) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    // Advancing below 0.5 leaves the camera short of the point, and the next stage
                    // starts from there.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) { punto_a = puntos_despla[2].transform.position; e_s++; }
                    break;
                case 2:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 8) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) { punto_a = puntos_despla[3].transform.position; e_s++; }
                    break;
                case 3:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 12) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime);
                    // Switching to origen_camara sends the last leg back to where the camera stood
                    // at Start.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f) { punto_a = origen_camara; e_s++; }
                    break;
                case 4:
                    // Fastest leg, factor 16: with a 0.02 s step and 10 units to go, t = 0.32 / 10
                    // = 0.032.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, (Time.deltaTime * 16) / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime * 1.3f);
                    GetComponent<Interfaz>().Iniciar_ini_mov(true);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f)
                    {
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        // Set only after the flight, so the flight itself runs with the camera's
                        // original far plane.
                        Camera.main.farClipPlane = 200f;
                        GetComponent<Interfaz>().Mostrar_botones(true);
                        for (int i = puntos_despla.Count - 1; i > -1; i--)
                        {
                            Destroy(puntos_despla[i].gameObject);
                        }
                    }
                    break;
            }
        }
    }

    public override int Colocar_random(int xdin)
    {
        // The upper bound is exclusive, so num is 0 to 5, matching the six cases.
        int num = Random.Range(0, 6);
        // Reset on each call; obj_random stays null when xdin is below the drawn type's threshold.
        obj_random = null;
        switch (num)
        {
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
        if (obj_random != null)
        {
            int nume = Random.Range(0, superficie_enemigo.Length);
            // A false result means the surface took nothing, and the method falls through to
            // return 0.
            if (superficie_enemigo[nume].Agregar_objeto_random(obj_random))
            {
                switch (num)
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
        }
        return 0;
    }

    public override void Iniciar_objetos_enemigo()
    {
        // Opening layout on the first enemy surface; the four prefabs are instantiated, so each
        // gets its own copy.
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0); superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene), 2, 0); superficie_enemigo[0].Colocar_objeto(Instantiate(resortera_ene), 3, 0);
        // vacio is passed directly, not instantiated, so the same object is handed to all six
        // positions.
        superficie_enemigo[0].Colocar_objeto(vacio, 0, 1);
        superficie_enemigo[0].Colocar_objeto(vacio, 0, 2); superficie_enemigo[0].Colocar_objeto(vacio, 1, 2);
        superficie_enemigo[0].Colocar_objeto(vacio, 7, 2); superficie_enemigo[0].Colocar_objeto(vacio, 8, 1); superficie_enemigo[0].Colocar_objeto(vacio, 8, 2);

    }

    public override int Num_nivel()
    {
        return 2;
    }
}
