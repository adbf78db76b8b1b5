using UnityEngine;

/// <summary>
/// Player's screen: the column of unit buttons on the left edge, money and energy, and the
/// pointer (presses on the buttons, drags, taps and the ray onto the fields).
/// </summary>
public class Interfaz : MonoBehaviour
{
    private Nivel nivel;
    private Jugador jugador;
    private Camera camara_enemigo;
    private Texture[] iconos;
    private bool mostrar_botones;
    private bool ini_mov;
    private bool sin_minero;
    private int boton_presionado;
    private bool presion_libre;
    private float tiempo_presion;
    private bool toque_rapido;
    private float fin_energia_roja;

    void Start()
    {
        nivel = GetComponent<Nivel>();
        jugador = GetComponent<Jugador>();
        GameObject xcam = GameObject.FindGameObjectWithTag("Camara_enemigo");
        if (xcam != null)
        {
            camara_enemigo = xcam.GetComponent<Camera>();
        }
        boton_presionado = -1;
        // Same ids and prefabs as Nivel.Objeto_a_colocar: 0 catapult ... 6 totem.
        string[] modelos = { "Modelos/Catapulta", "Modelos/Chef", "Modelos/Metralleta_2", "Modelos/Minero", "Modelos/Resortera_basica", "Modelos/Soldado", "Modelos/Totem_2" };
        iconos = new Texture[modelos.Length];
        for (int i = 0; i < modelos.Length; i++)
        {
            GameObject xmodelo = Resources.Load(modelos[i], typeof(GameObject)) as GameObject;
            iconos[i] = xmodelo.GetComponent<Objeto>().Mi_icono();
        }
    }

    void Update()
    {
        // The tap lasts until this next Update.
        toque_rapido = false;
        if (!ini_mov)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            int xboton = Boton_puntero();
            if (xboton > -1 && Boton_activo(xboton))
            {
                boton_presionado = xboton;
                nivel.Objeto_selecionado(xboton);
                nivel.Set_presionado(true);
            }
            else if (!Lado_botones())
            {
                presion_libre = true;
                tiempo_presion = Time.time;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (boton_presionado > -1)
            {
                // The field under the pointer takes the unit, or it is dropped.
                boton_presionado = -1;
                nivel.Set_presionado(false);
                nivel.Objeto_selecionado(-1);
            }
            else if (presion_libre && Time.time - tiempo_presion < 0.3f)
            {
                toque_rapido = true;
            }
            presion_libre = false;
        }
        // After the tap, so the fields' Update in this frame sees both.
        Rayo_superficie();
    }

    /// <summary>
    /// The ray goes through the enemy camera where its viewport holds the pointer, else the main
    /// camera. Only fields stop it; other colliders are passed.
    /// </summary>
    private void Rayo_superficie()
    {
        Vector3 xpuntero = Input.mousePosition;
        Camera xcamara = Camera.main;
        if (camara_enemigo != null && camara_enemigo.pixelRect.Contains(xpuntero))
        {
            xcamara = camara_enemigo;
        }
        bool xsobre = false;
        RaycastHit[] impactos = Physics.RaycastAll(xcamara.ScreenPointToRay(xpuntero));
        for (int i = 0; i < impactos.Length; i++)
        {
            if (impactos[i].collider.CompareTag("Superficie"))
            {
                impactos[i].collider.GetComponent<Superficie>().Punto_impacto(impactos[i].point);
                xsobre = true;
                break;
            }
            if (impactos[i].collider.CompareTag("Superficie_enemigo"))
            {
                impactos[i].collider.GetComponent<Superficie_enemigo>().Punto_impacto(impactos[i].point);
                break;
            }
        }
        nivel.Sobre_superficie(xsobre);
        nivel.Margen_boton(!Lado_botones());
    }

    // Button under the pointer, -1 if none. Button i is the i-th square from the top.
    private int Boton_puntero()
    {
        if (!Lado_botones())
        {
            return -1;
        }
        float alto = Screen.height / 9;
        int xboton = Mathf.FloorToInt((Screen.height - Input.mousePosition.y) / alto);
        if (xboton == 3 && sin_minero)
        {
            return -1;
        }
        return xboton;
    }

    // Until the first totem stands only the totem (6) is offered; then what the player can pay.
    private bool Boton_activo(int xboton)
    {
        return nivel.Dinero_elemento(xboton) && (xboton == 6 || !jugador.Get_Inicio_nivel());
    }

    private void OnGUI()
    {
        if (mostrar_botones)
        {
            // Integer division, as Nivel.alto.
            float alto = Screen.height / 9;
            for (int i = 0; i < iconos.Length; i++)
            {
                if (i == 3 && sin_minero)
                {
                    continue;
                }
                // Dimmed while it can't be taken.
                if (Boton_activo(i))
                {
                    GUI.color = Color.white;
                }
                else
                {
                    GUI.color = new Color(1f, 1f, 1f, 0.4f);
                }
                GUI.DrawTexture(new Rect(0, i * alto, alto, alto), iconos[i]);
            }
            GUI.color = Color.white;
            GUI.Label(new Rect(Screen.width - alto * 2, 0, alto * 2, alto / 2), "$ " + jugador.Get_dinero());
            if (Time.time < fin_energia_roja)
            {
                GUI.color = Color.red;
            }
            GUI.Label(new Rect(Screen.width - alto * 2, alto / 2, alto * 2, alto / 2), "E " + jugador.Get_energia());
            GUI.color = Color.white;
        }
    }

    public Idioma Get_idioma()
    {
        return Idioma.get_idioma(-1);
    }

    public void Mostrar_botones(bool xmostrar)
    {
        mostrar_botones = xmostrar;
    }

    public void Iniciar_ini_mov(bool xini)
    {
        ini_mov = xini;
    }

    public void Detener_nivel(bool xv)
    {
        mostrar_botones = false;
        ini_mov = false;
    }

    public void Desabilitar_minero()
    {
        sin_minero = true;
    }

    public bool Toque_rapido()
    {
        return toque_rapido;
    }

    // The pointer is on the column of buttons.
    public bool Lado_botones()
    {
        float alto = Screen.height / 9;
        float xy = Screen.height - Input.mousePosition.y;
        return mostrar_botones && Input.mousePosition.x >= 0 && Input.mousePosition.x < alto && xy >= 0 && xy < alto * 7;
    }

    // The energy shows red for a moment (an attack it could not pay).
    public void Cambiar_color_energia()
    {
        fin_energia_roja = Time.time + 1f;
    }
}
