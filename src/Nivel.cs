/*
 * Shared level logic for a unit-placement game. Subclasses call Inicio, as Nivel_9 does from
 * Start. Inicio sets unit prices, finds the player logic and the player and enemy surfaces, loads
 * unit prefabs from Resources, and then lets the subclass seed the enemy side through
 * Iniciar_objetos_enemigo. The player's selection and purchase flow runs through
 * Objeto_selecionado, Dinero_elemento, Objeto_colocado and Objeto_a_colocar, which share one index
 * scheme: 0 catapulta, 1 chef, 2 metralleta, 3 minero, 4 resortera, 5 soldado, 6 totem. The IA,
 * injected with Set_ia, reaches the board through Ataque_IA, Donde_atacar and Colocar_random.
 * Nivel_terminado ends the level, saves progress and returns to the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Nivel : MonoBehaviour
{
    //Precios
    protected int e_minero, d_minero, e_chef, d_chef, e_resortera, d_resortera, e_metralleta, d_metralleta, e_totem, d_totem, e_catapulta, d_catapulta, e_soldado, d_soldado;
    //Demàs
    protected AudioSource mi_audio;
    protected Jugador jugador;
    protected IA ia;
    protected bool presionado;
    /// <summary>
    /// Index of the unit being placed, or -1 for none, using the 0–6 mapping shared by
    /// Objeto_a_colocar, Dinero_elemento and Objeto_colocado.
    /// </summary>
    protected int objeto_seleccionado;
    protected Texture textura;
    /// <summary>
    /// Side length in pixels of the dragged icon that OnGUI draws.
    /// </summary>
    protected float alto;
    protected Superficie[] superficies;
    protected Superficie_enemigo[] superficie_enemigo;
    protected bool sobre_superficie;
    //Modelos de objetos
    protected GameObject minero, chef, resortera, catapulta, soldado, metralleta_jug;
    //Modelo de objetos de enemigo
    protected GameObject minero_ene, chef_ene, resortera_ene, catapulta_ene, soldado_ene, metralleta;
    //Modelo obstaculo
    protected GameObject totem_1, totem_2;
    //Necesarios
    protected GameObject vacio;
    protected GameObject obj_random;
    protected bool margen_boton;
    /// <summary>
    /// Preview instance created when a unit is selected. The field is cleared once a surface
    /// accepts the selection; if no surface accepts, the instance is destroyed on deselection.
    /// </summary>
    protected GameObject obj_seleccionado;
    //AUDIOS
    public AudioClip fanfaria, failfaria;

    void Start()
    {
    }

    private void OnGUI()
    {
        // The icon follows the cursor only while a drag is pressed, a unit is selected,
        // margen_boton is set and the cursor is off every surface. Input.mousePosition has its
        // origin at the bottom-left and GUI at the top-left, so y is flipped with Screen.height
        // minus y. Subtracting alto/2 centres the square on the cursor.
        if (margen_boton)
            if (objeto_seleccionado > -1)
                if (!sobre_superficie)
                    if (presionado)
                        GUI.DrawTexture(new Rect(Input.mousePosition.x - alto / 2, Screen.height - Input.mousePosition.y - alto / 2, alto, alto), textura);
    }
    /// <summary>
    /// Must run before the other methods here, since it fills the surface arrays, prices and
    /// prefabs they index.
    /// </summary>
    protected void Inicio()
    {
        e_minero = 20;
        d_minero = 20;
        e_chef = 20;
        d_chef = 20;
        e_resortera = 25;
        d_resortera = 25;
        e_metralleta = 30;
        d_metralleta = 30;
        e_totem = 300;
        d_totem = 300;
        e_catapulta = 35;
        d_catapulta = 35;
        e_soldado = 50;
        d_soldado = 50;

        jugador = GameObject.FindGameObjectWithTag("Logica").GetComponent<Jugador>();
        mi_audio = GetComponent<AudioSource>();
        vacio = Resources.Load("Modelos/Obj_vacio", typeof(GameObject)) as GameObject;
        // Starts with nothing selected, so OnGUI draws no icon.
        objeto_seleccionado = -1;
        var sups = GameObject.FindGameObjectsWithTag("Superficie");
        superficies = new Superficie[sups.Length];
        for (int i = 0; i < sups.Length; i++)
        {
            superficies[i] = sups[i].GetComponent<Superficie>();
            // Surfaces get 1-based ids in the order FindGameObjectsWithTag returns them, and each
            // is handed this level.
            superficies[i].Inicializar(i + 1, this);
        }
        var sups_ene = GameObject.FindGameObjectsWithTag("Superficie_enemigo");
        superficie_enemigo = new Superficie_enemigo[sups_ene.Length];
        for (int i = 0; i < sups_ene.Length; i++)
        {
            superficie_enemigo[i] = sups_ene[i].GetComponent<Superficie_enemigo>();
            superficie_enemigo[i].Inicializar(i + 1, this);
        }

        totem_1 = Resources.Load("Modelos/Totem_1", typeof(GameObject)) as GameObject;
        totem_2 = Resources.Load("Modelos/Totem_2", typeof(GameObject)) as GameObject;

        minero = Resources.Load("Modelos/Minero", typeof(GameObject)) as GameObject;
        chef = Resources.Load("Modelos/Chef", typeof(GameObject)) as GameObject;
        resortera = Resources.Load("Modelos/Resortera_basica", typeof(GameObject)) as GameObject;
        catapulta = Resources.Load("Modelos/Catapulta", typeof(GameObject)) as GameObject;
        soldado = Resources.Load("Modelos/Soldado", typeof(GameObject)) as GameObject;
        metralleta_jug = Resources.Load("Modelos/Metralleta_2", typeof(GameObject)) as GameObject;

        minero_ene = Resources.Load("Modelos/Minero_ene", typeof(GameObject)) as GameObject;
        chef_ene = Resources.Load("Modelos/Chef_ene", typeof(GameObject)) as GameObject;
        resortera_ene = Resources.Load("Modelos/Resortera_ene", typeof(GameObject)) as GameObject;
        catapulta_ene = Resources.Load("Modelos/Catapulta_ene", typeof(GameObject)) as GameObject;
        soldado_ene = Resources.Load("Modelos/Soldado_ene", typeof(GameObject)) as GameObject;
        metralleta = Resources.Load("Modelos/Metralleta", typeof(GameObject)) as GameObject;

        // Screen.height is an int, so this is integer division: a 1080-pixel screen gives 120.
        alto = Screen.height / 9;
        // Called last because subclass overrides place instances on superficie_enemigo using the
        // prefabs loaded above.
        Iniciar_objetos_enemigo();
    }
    void Update()
    {
    }
    public virtual void Empezar_nivel()
    {
        // ia is only assigned through Set_ia, so that call has to come first.
        ia.Empezar_nivel();
    }
    /// <summary>
    /// The base version only logs and reports 0 spent; levels override it.
    /// </summary>
    public virtual int Colocar_random(int xdin)
    {
        print("Error Nivel padre Colocar_random");
        return 0;
    }
    /// <summary>
    /// Nivel_terminado uses this to record progress; the base class returns 0.
    /// </summary>
    public virtual int Num_nivel()
    {
        return 0;
    }
    public int Ene_soldado()
    {
        return e_soldado;
    }
    public int Ene_catapulta()
    {
        return e_catapulta;
    }
    public void Set_ia(IA xia)
    {
        ia = xia;
    }
    public void Objeto_colocado(int xobj)
    {
        // Charges the d_ price for the selected index; an unknown index logs and charges nothing.
        switch (xobj)
        {
            case 0:
                jugador.Restar_dinero(d_catapulta);
                break;
            case 1:
                jugador.Restar_dinero(d_chef);
                break;
            case 2:
                jugador.Restar_dinero(d_metralleta);
                break;
            case 3:
                jugador.Restar_dinero(d_minero);
                break;
            case 4:
                jugador.Restar_dinero(d_resortera);
                break;
            case 5:
                jugador.Restar_dinero(d_soldado);
                break;
            case 6:
                jugador.Restar_dinero(d_totem);
                break;
            default:
                print("Error Objeto_colocado 2");
                break;
        }
    }
    public void Margen_boton(bool mmm)
    {
        margen_boton = mmm;
    }
    public virtual void Iniciar_objetos_enemigo()
    {
    }
    public int Ataque_IA(int xene)
    {
        // With int arguments Random.Range excludes the upper bound, so each enemy surface is
        // equally likely to be picked.
        return superficie_enemigo[Random.Range(0, superficie_enemigo.Length)].Ataque_random(xene);
    }
    public Datos_ataque Donde_atacar(bool xdesplazado)
    {
        // Same uniform pick, but over the player's surfaces, to choose where the IA attacks.
        Datos_ataque da = superficies[Random.Range(0, superficies.Length)].Buscar_punto_ia(xdesplazado);
        return da;
    }
    public bool Objeto_selecionado(int xnum)
    {
        objeto_seleccionado = xnum;
        bool rta = false;
        if (objeto_seleccionado > -1)
        {
            // A preview is only created if none exists, so reselecting while one is held keeps
            // that instance and its icon.
            if (obj_seleccionado == null)
            {
                textura = Objeto_a_colocar().GetComponent<Objeto>().Mi_icono();
                obj_seleccionado = Instantiate(Objeto_a_colocar()) as GameObject;
            }
        }
        // Every surface is told the new index. If any accepts it, the preview reference is
        // released so the next selection creates a fresh one.
        for (byte i = 0; i < superficies.Length; i++)
        {
            if (superficies[i].Set_id_seleccionado(objeto_seleccionado))
            {
                rta = true;
                obj_seleccionado = null;
            }
        }
        // On deselection (-1) with no surface accepting, the unused preview is destroyed.
        if (objeto_seleccionado == -1)
        {
            if (!rta)
            {
                if (obj_seleccionado != null)
                {
                    Destroy(obj_seleccionado);
                }
            }
        }
        return rta;
    }
    public GameObject Obj_Sel()
    {
        return obj_seleccionado;
    }
    public bool Dinero_elemento(int xsel)
    {
        int dj = jugador.Get_dinero();
        // Returns true only when the player's money covers the d_ price, and equal money is
        // enough: 25 affords resortera. An unknown index logs and returns false.
        switch (xsel)
        {
            case 0:
                {
                    if (dj >= d_catapulta)
                        return true;
                }
                break;
            case 1:
                if (dj >= d_chef)
                    return true;
                break;
            case 2:
                if (dj >= d_metralleta)
                    return true;
                break;
            case 3:
                if (dj >= d_minero)
                    return true;
                break;
            case 4:
                {
                    if (dj >= d_resortera)
                        return true;
                }
                break;
            case 5:
                {
                    if (dj >= d_soldado)
                        return true;
                }
                break;
            case 6:
                {
                    if (dj >= d_totem)
                        return true;
                }
                break;
            default:
                print("Error Dinero_elemento");
                break;
        }
        return false;
    }
    public void Set_presionado(bool xpresionado)
    {
        presionado = xpresionado;
        // Each player surface gets the same pressed state as this level.
        for (byte i = 0; i < superficies.Length; i++)
        {
            superficies[i].Set_presionado(presionado);
        }
    }
    public void Sobre_superficie(bool xsobre)
    {
        sobre_superficie = xsobre;
    }
    public GameObject Objeto_a_colocar()
    {
        // Returns the player prefab for the current index. Index 6 gives totem_2, while -1 or any
        // other value gives null.
        switch (objeto_seleccionado)
        {
            case 0:
                return catapulta;
            case 1:
                return chef;
            case 2:
                return metralleta_jug;
            case 3:
                return minero;
            case 4:
                return resortera;
            case 5:
                return soldado;
            case 6:
                return totem_2;
            default:
                return null;
        }
    }
    public virtual void Llenar_espacios(byte xid,Inter_superficie xsup)
    {

    }
    public void Nivel_terminado(bool xv)
    {
        if (xv)
        {
            // Progress is only raised, and only if the key already exists. Winning level 9 with a
            // stored 9 writes 10; with a stored 12 it leaves 12.
            if (PlayerPrefs.HasKey("cant_niveles"))
                if (PlayerPrefs.GetInt("cant_niveles") <= Num_nivel())
                {                  
                    PlayerPrefs.SetInt("cant_niveles", Num_nivel() + 1);
                    PlayerPrefs.Save();
                }
            mi_audio.clip = fanfaria;
        }
        else
        {
            mi_audio.clip = failfaria;
        }
        mi_audio.Play();
        // Stops the IA and clears the player's level-start flag before the interface is told the
        // outcome.
        ia.Detener_logica();
        jugador.Set_Inicio_nivel(false);
        GetComponent<Interfaz>().Detener_nivel(xv);
        StartCoroutine(Cargar_menu());
    }
    IEnumerator Cargar_menu()
    {
        // Leaves 2.5 seconds for the result clip before the menu scene replaces this one.
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene("Nivel_menu", LoadSceneMode.Single);
    }
}
