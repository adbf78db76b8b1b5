/*
 * Runs level 1's opening camera flight and then sets up the enemy side. Start gathers the
 * waypoints tagged "Agua_basica", sorts them by their orden value and saves the camera's starting
 * pose. FixedUpdate then steps e_s through five stages: fly past three waypoints, move to a
 * fourth, and glide back to the saved pose. At the end it gives control to Interfaz, removes the
 * waypoints and starts Cambio_consejo, which swaps and then hides the tip that OnGUI draws. The
 * remaining overrides place the level's fixed starting enemies, draw random enemies from a budget
 * and mark empty cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Nivel_1 : Nivel {

    /// <summary>
    /// Stays true while the intro flight runs; FixedUpdate does nothing once it turns false.
    /// </summary>
    private bool                        script_ini;
    /// <summary>
    /// Waypoints sorted by Punto_camara.orden. FixedUpdate reads indices 0 to 3, so at least four
    /// are needed.
    /// </summary>
    private List<Punto_camara>          puntos_despla;
    private Transform                   camara;
    private Vector3                     origen_camara;
    private Quaternion                  rot_cam;
    public Transform                    barco;
    public Transform                    peninsula;
    /// <summary>
    /// Stage of the intro flight, from 0 to 4, that FixedUpdate is in.
    /// </summary>
    private int                         e_s;
    /// <summary>
    /// Position the camera is moving toward in the current stage.
    /// </summary>
    private Vector3                     punto_a;

    public GUIStyle                     estilo_consejo;
    private Rect                        rect_consejo;
    private bool                        mostrar_con;
    private Idioma                      idioma;
    /// <summary>
    /// Idioma text id of the tip on screen: 3 first, then 4 from Cambio_consejo.
    /// </summary>
    private int                         id_msg;
    private Interfaz                    interfaz;

	// Use this for initialization
	private void Start () {
        id_msg = 3;
        interfaz = GameObject.FindGameObjectWithTag("Logica").GetComponent<Interfaz>();
        idioma = interfaz.Get_idioma();        
        Inicio();
        script_ini = true;

        GameObject[] puntos;
        puntos = GameObject.FindGameObjectsWithTag("Agua_basica");

        puntos_despla = new List<Punto_camara>();

       // Builds the list by orden: pass i picks every point whose orden is i + 1. Points with
       // orden outside 1..n are left out, and a repeated orden is added more than once.
       for (int i = 0; i < puntos.Length; i++)
       {
           for (int j = 0; j < puntos.Length; j++)
           {
               if (puntos[j].GetComponent<Punto_camara>().orden == i + 1)
                   puntos_despla.Add(puntos[j].GetComponent<Punto_camara>());
           }
       }

        // Saves the camera's starting position and rotation so stage 4 can return to them.
        camara = Camera.main.transform;
        origen_camara = camara.transform.position;
        rot_cam = camara.transform.rotation;
        e_s = 0;

        // Sizes scale with the screen. At 1400 pixels wide the font is 40; the box starts at
        // mid-width, 70% down, and is width/2.2 wide and height/5 tall.
        estilo_consejo.fontSize                 =   Mathf.FloorToInt(Screen.width / 35.0f);
        rect_consejo = new Rect(Screen.width / 2.0f, Screen.height * 0.7f, Screen.width / 2.2f, Screen.height / 5.0f);
        estilo_consejo.padding                  =   new RectOffset(Mathf.FloorToInt(Screen.height / 80.0f), 0, Mathf.FloorToInt(Screen.height / 80.0f), 0);
    }

    private void FixedUpdate()
    {
        if (script_ini)
        {
        switch (e_s)
            {
                case 0:
                    // Stage 0 jumps straight to the first waypoint, then aims at the second.
                    camara.transform.position = puntos_despla[0].transform.position;
                    camara.transform.LookAt(barco.position);
                    e_s++;
                    punto_a = puntos_despla[1].transform.position;
                    break;
                case 1:
                    // The step fraction is speed divided by the remaining distance, so the camera
                    // covers about a fixed length per step instead of slowing as it arrives. With
                    // a 0.02 s step and 16 units left, t is 8 * 0.02 / 16 = 0.01.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, Time.deltaTime * 8.0f / Vector3.Distance(camara.transform.position, punto_a)  );
                    camara.transform.LookAt(barco.position);

                    // Counts as arrived within 0.5 units, because the approach may never land
                    // exactly on the point.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f)
                    {
                        punto_a = puntos_despla[2].transform.position;
                        e_s++;
                    }
                    break;
                case 2:
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, Time.deltaTime * 8.0f / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.LookAt(barco.position);
                    
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f)
                    {
                        punto_a = puntos_despla[3].transform.position;
                        e_s++;
                    }
                    break;
                case 3:
                    // Faster leg that turns the camera toward the point it is flying to instead of
                    // toward the ship.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, Time.deltaTime * 12.0f / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, Quaternion.LookRotation(punto_a - camara.transform.position), Time.deltaTime);
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.5f)
                    {
                        // The last target is the camera's saved start position.
                        punto_a = origen_camara;
                        e_s++;
                    }

                    break;
                case 4:
                    // Returns at the highest speed and eases the rotation back to the saved
                    // rotation.
                    camara.transform.position = Vector3.Slerp(camara.transform.position, punto_a, Time.deltaTime * 16.0f / Vector3.Distance(camara.transform.position, punto_a));
                    camara.transform.rotation = Quaternion.Slerp(camara.transform.rotation, rot_cam, Time.deltaTime * 1.3f);

                    // Ends the intro within 0.2 units, then snaps to the exact saved rotation.
                    if (Vector3.Distance(camara.transform.position, punto_a) < 0.2f)
                    {
                        script_ini = false;
                        camara.transform.rotation = rot_cam;
                        GetComponent<Interfaz>().Iniciar_ini_mov(true);
                        Camera.main.farClipPlane = 200;
                        GetComponent<Interfaz>().Mostrar_botones(true);

                        // Waypoints are only needed for the flight, so they are destroyed once it
                        // ends.
                        for (int i = (puntos_despla.Count - 1); i > -1; i--)
                        {
                            Destroy(puntos_despla[i].gameObject);
                        }
                        mostrar_con = true;
                        StartCoroutine(Cambio_consejo());
                    }
                    break;
            }
        }
    }

    private void OnGUI()
    {
        if (mostrar_con)
        {
            // Reads the language again on every draw, so a language change shows up at once.
            idioma = interfaz.Get_idioma();
            GUI.Label(rect_consejo, idioma.Texto(id_msg), estilo_consejo);
        }
    }

    public override void    Llenar_espacios(byte xid, Inter_superficie xsup)
    {
        // Only surface id 1 gets empty cells; ten are marked, and other ids are left untouched.
        if (xid == 1)
        {
            xsup.Colocar_vacio(4, 0, vacio);
            xsup.Colocar_vacio(4, 1, vacio);
            xsup.Colocar_vacio(4, 2, vacio);
            xsup.Colocar_vacio(1, 0, vacio);
            xsup.Colocar_vacio(1, 1, vacio);
            xsup.Colocar_vacio(1, 2, vacio);
            xsup.Colocar_vacio(0, 0, vacio);
            xsup.Colocar_vacio(0, 1, vacio);
            xsup.Colocar_vacio(0, 2, vacio);
            xsup.Colocar_vacio(0, 3, vacio);
        }
    }

    public override int Colocar_random(int xdin)
    {
        // Integer Random.Range excludes its upper bound, so xrand is 0 to 5. Chef sits on both 1
        // and 3, giving it a 2 in 6 chance.
        int xrand = Random.Range(0, 6);
        obj_random = null;

        switch (xrand)
        {
            case 0:
                // Each type is chosen only if xdin covers its cost; otherwise nothing is placed.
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
                if (xdin >= d_chef)
                {
                    obj_random = chef_ene;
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
            // Puts the object on a random enemy surface. The return value maps xrand back to the
            // type's e_ code only if that surface accepts it.
            if (superficie_enemigo[Random.Range(0, superficie_enemigo.Length)].Agregar_objeto_random(obj_random))
            {
                switch (xrand)
                {
                    case 0:
                        return e_catapulta;
                    case 1:
                        return e_chef;
                    case 2:
                        return e_metralleta;
                    case 3:
                        return e_chef;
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

        // Also reached when the chosen surface refuses the object.
        return 0;                                               //Se acabó el dinero
    }

    private IEnumerator Cambio_consejo()
    {
        // Tip 3 shows for 5 seconds and tip 4 for 4 more, then both are hidden.
        yield return new WaitForSeconds(5);
        id_msg = 4;
        yield return new WaitForSeconds(4);
        mostrar_con = false;
    }

    public override void Iniciar_objetos_enemigo()
    {
        // Sets up the four starting enemies in the first four places of the first enemy surface.
        superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1), 0, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta), 1, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene), 2, 0);
        superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene), 3, 0);
    }

    public override int Num_nivel()
    {
        return 1;
    }
}
