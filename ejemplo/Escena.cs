// The example that does Unity's part: the level's scene, the prefabs (Resources), frames and pointer.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Hace lo que Unity hace al cargar un nivel: registra los prefabs y sonidos que src/ carga con
/// Resources.Load y arma la escena. La isla del jugador está en x negativa, la de la IA en x
/// positiva y el mar entre las dos; las cámaras miran cada isla desde atrás y desde arriba.
/// </summary>
public static class Escena
{
    public const float Celda = 2f;                          // ancho del Borde: un espacio
    public const float Ancho_campo = 4 * Celda;             // 4 espacios en x
    public const float Largo_campo = 9 * Celda;             // 9 espacios en z (Nivel_2 llena la fila 8)
    // Cada cámara, atrás y arriba de su isla, mirando a un punto de ella.
    public static readonly Vector3 Pos_camara = new Vector3(-34f, 22f, 0f), Mira_camara = new Vector3(-24f, 0f, 0f);
    public static readonly Vector3 Pos_camara_enemiga = new Vector3(29f, 15f, 0f), Mira_camara_enemiga = new Vector3(25f, 0f, 0f);
    // Esquina de arriba a la derecha: no tapa la columna de botones de la izquierda.
    public static readonly Rect Vista_enemiga = new Rect(0.7f, 0.7f, 0.3f, 0.3f);

    /// Reinicia el motor, registra los recursos y arma la escena de un nivel ("Nivel_1", "Nivel_cero"...).
    public static void Construir(string nivel)
    {
        Type tipo = Type.GetType(nivel + ", Juego");
        if (tipo == null || !typeof(Nivel).IsAssignableFrom(tipo))
            throw new ArgumentException("No hay un nivel llamado " + nivel);
        Anfitrion.Reiniciar();
        Registrar_recursos();
        Construir_escena(tipo);
    }

    // ---------- Recursos: sonidos y prefabs de Modelos/ ----------

    static void Registrar_recursos()
    {
        Anfitrion.Registrar("Sonidos/Colocar_elemento", Sonido("Colocar_elemento"));
        Anfitrion.Registrar("Sonidos/Sonido_error", Sonido("Sonido_error"));

        var vacio = new GameObject("Obj_vacio");
        vacio.AddComponent<Objeto_vacio>().icono = Icono();
        Prefab("Obj_vacio", vacio);
        Prefab("Frasada", Arte(new GameObject("Frasada")));

        // El espacio del totem caído guarda el hijo "Humo": lleva Objeto_vacio.
        var roto = Arte(new GameObject("Totem_roto"));
        var humo = Arte(Hijo(roto, "Humo", 0, 1.5f, 0));
        humo.AddComponent<Humo>();
        humo.AddComponent<Objeto_vacio>().icono = Icono();
        humo.SetActive(false);
        Prefab("Totem_roto", roto);
        Prefab("Totem_1", Totem<Totem_1>("Totem_1"));
        Prefab("Totem_2", Totem<Totem_2>("Totem_2"));

        // Los del enemigo son iguales a los del jugador; sus guiones los giran hacia -x.
        foreach (bool ene in new[] { false, true })
        {
            string e = ene ? "_ene" : "";
            Prefab("Minero" + e, Minero("Minero" + e));
            Prefab("Chef" + e, Chef("Chef" + e));
            Prefab("Catapulta" + e, Catapulta("Catapulta" + e));
            Prefab("Soldado" + e, Soldado("Soldado" + e));
            Prefab(ene ? "Resortera_ene" : "Resortera_basica", Resortera(ene ? "Resortera_ene" : "Resortera_basica"));
            Prefab(ene ? "Metralleta" : "Metralleta_2", Metralleta(ene ? "Metralleta" : "Metralleta_2", !ene));
        }
    }

    static void Prefab(string nombre, GameObject go) => Anfitrion.Registrar("Modelos/" + nombre, go);

    // Lo de toda unidad: su guion con un icono en blanco, Animation, AudioSource y "Canvas/Barra_vida".
    static GameObject Unidad<T>(string nombre, bool con_caja = true) where T : Objeto, new()
    {
        var go = new GameObject(nombre);
        go.AddComponent<T>().icono = Icono();
        go.AddComponent<Animation>();
        go.AddComponent<AudioSource>();
        if (con_caja)
        {
            go.tag = "Unidad";
            Caja(go, V(0, 0.8f, 0), V(1.6f, 1.6f, 1.6f));
        }
        var lienzo = Hijo(go, "Canvas", 0, 2.6f, 0);
        lienzo.AddComponent<Canvas>().enabled = false;       // se muestra bajo 100 de vida
        lienzo.AddComponent<Mi_canvas>();
        Hijo(go, "Canvas/Barra_vida");
        return go;
    }

    static GameObject Totem<T>(string nombre) where T : Objeto, new()
    {
        var go = Unidad<T>(nombre);
        go.GetComponent<BoxCollider>().center = V(0, 1.2f, 0);
        go.GetComponent<BoxCollider>().size = V(1.6f, 2.4f, 1.6f);
        var magia = Arte(Hijo(go, "Magia", 0, 0.2f, 0));
        for (int i = 0; i < 3; i++)
            Arte(Hijo(magia, "Particula_" + i, 0.5f * (i - 1), 0, 0.3f * (i - 1))).AddComponent<Particula_magia>();
        return go;
    }

    static GameObject Minero(string nombre)
    {
        var go = Unidad<Minero>(nombre);
        go.GetComponent<AudioSource>().clip = Sonido("Golpe_pico");
        // El golpe del pico, a media cavada: su sonido y su polvo.
        var cabar = new AnimationClip();
        cabar.AddEvent(new AnimationEvent { functionName = "Simbolo_dinero", time = 0.5f });
        go.GetComponent<Animation>().AddClip(cabar, "Cabar_2");
        Arte(Hijo(go, "Cara", 0, 1.2f, 0.4f));
        Arte(Hijo(go, "Polvo", 0, 0.2f, 0.6f)).AddComponent<Polvo>();
        return go;
    }

    static GameObject Chef(string nombre)
    {
        var go = Unidad<Chef>(nombre);
        Arte(Hijo(go, "Cabeza", 0, 1.4f, 0));
        Arte(Hijo(go, "Vapor", 0.4f, 1.2f, 0.4f)).AddComponent<Vapor>();
        return go;
    }

    static GameObject Catapulta(string nombre)
    {
        var go = Unidad<Catapulta>(nombre);
        Arte(Hijo(go, "Cara", 0, 1, 0.6f));
        var roca = Arte(Hijo(go, "Roca_pequena", 0, 1.8f, -0.4f));
        roca.tag = "Proyectil";
        Caja(roca, Vector3.zero, V(0.5f, 0.5f, 0.5f));
        roca.AddComponent<AudioSource>();
        var rp = roca.AddComponent<Roca_pequena>();
        rp.disparo = Sonido("Disparo_roca");
        rp.explosion = Sonido("Explosion_roca");
        var humo = Arte(Hijo(roca, "Humo"));
        humo.AddComponent<Humo>();
        humo.SetActive(false);
        return go;
    }

    static GameObject Metralleta(string nombre, bool del_jugador)
    {
        var go = Unidad<Metralleta>(nombre, false);
        // El modelo del jugador va girado 180 (Metralleta.LateUpdate le resta 180 a su giro).
        if (del_jugador) go.transform.rotation = Quaternion.Euler(0, 180, 0);
        Arte(Hijo(go, "Cara", 0, 1.1f, 0));
        var cuerpo = Hijo(go, "Armature.001");
        cuerpo.tag = "Unidad";
        Caja(cuerpo, V(0, 0.7f, 0), V(1.6f, 1.4f, 1.6f));
        cuerpo.AddComponent<Complemento_metralleta>();
        var gia = Hijo(go, "Armature.001/Bone/gia", 0, 1, 0);
        gia.AddComponent<Hueso>();
        var bala = Arte(Hijo(gia, "Bala"));
        bala.tag = "Proyectil";
        Caja(bala, V(0, 0, 0), V(0.4f, 0.4f, 0.4f));
        bala.AddComponent<Bala>();
        bala.SetActive(false);
        Arte(Hijo(gia, "Explosion", -0.8f, 0, 0)).AddComponent<Explosion>();
        var rango = Hijo(go, "Deteccion_metralleta");
        Caja(rango, V(0, 3, 0), V(10, 6, 10));
        rango.AddComponent<Deteccion_metralleta>();
        return go;
    }

    static GameObject Resortera(string nombre)
    {
        var go = Unidad<Resortera>(nombre, false);
        Arte(Hijo(go, "Cara", 0, 1.1f, 0.3f));
        var cuerpo = Hijo(go, "Armature/Armature|Body_up");
        cuerpo.tag = "Unidad";
        Caja(cuerpo, V(0, 0.7f, 0), V(1.4f, 1.4f, 1.4f));
        cuerpo.AddComponent<Complemento_resortera>();
        Hijo(go, "Armature/Armature|Elastico/gia", 0, 1.4f, 0);
        var piedra = Arte(Hijo(go, "Armature/Armature|Elastico/Piedra", 0, 1.4f, 0));
        piedra.tag = "Proyectil";
        Caja(piedra, Vector3.zero, V(0.4f, 0.4f, 0.4f));
        piedra.AddComponent<Piedra>();
        piedra.SetActive(false);
        // Alto, para ver soldados en vuelo y rocas que bajan; desde la orilla llega sobre el mar.
        var rango = Hijo(go, "Armature/Detector_resortera");
        Caja(rango, V(0, 10, 0), V(18, 20, 18));
        rango.AddComponent<Deteccion_resortera>();
        return go;
    }

    static GameObject Soldado(string nombre)
    {
        var go = Unidad<Soldado>(nombre, false);
        var soldado = go.GetComponent<Soldado>();
        soldado.disparo = Sonido("Golpe_garrote");
        soldado.grito = Sonido("Grito");
        Arte(Hijo(go, "ave")).AddComponent<Ave>();
        go.transform.Find("ave").gameObject.SetActive(false);
        var cuerpo = Hijo(go, "Armature/cuerpo");
        cuerpo.tag = "Soldado";
        var capsula = cuerpo.AddComponent<CapsuleCollider>();
        capsula.center = V(0, 0.7f, 0);                      // baja 0.1 del suelo: toca el campo al aterrizar
        capsula.radius = 0.35f;
        capsula.height = 1.6f;
        capsula.enabled = false;
        cuerpo.AddComponent<Complemento_soldado>();
        var garrote = Arte(Hijo(go, "Armature/Garrote", 0.3f, 0.9f, 0.45f));
        garrote.tag = "Garrote";
        Caja(garrote, Vector3.zero, V(0.2f, 0.2f, 0.7f));
        garrote.AddComponent<Garrote>();
        garrote.AddComponent<Garrote_animado>();
        var rango = Hijo(go, "Deteccion_soldados");
        Caja(rango, V(0, 1, 0), V(12, 4, 12));
        rango.AddComponent<Deteccion_soldados>();
        return go;
    }

    // ---------- La escena del nivel ----------

    static void Construir_escena(Type tipo)
    {
        var camara = Camara("Main Camera", "MainCamera", Pos_camara, Mira_camara);
        Oculto(Hijo(camara, "Nieve")).AddComponent<Nieve>();
        var camara_ene = Camara("Camera Enemigo", "Camara_enemigo", Pos_camara_enemiga, Mira_camara_enemiga);
        camara_ene.GetComponent<Camera>().rect = Vista_enemiga;
        Oculto(Hijo(camara_ene, "Lluvia_ene")).AddComponent<Lluvia>();
        Oculto(Hijo(camara_ene, "Nieve_ene")).AddComponent<Nieve>();

        var borde = Arte(new GameObject("Borde") { tag = "Borde" });
        Caja(borde, Vector3.zero, V(Celda, 0.02f, Celda)).enabled = true;

        // Dos campos por lado, uno tras otro en x; FindGameObjectsWithTag los da en este orden.
        Campo("Superficie_1", -19, 1).AddComponent<Superficie>().id_sup_mod = 1;
        Campo("Superficie_2", -29, 2).AddComponent<Superficie>().id_sup_mod = 2;
        Campo("Superficie_enemigo_1", 19, 1).AddComponent<Superficie_enemigo>().id_sup_mod = 1;
        Campo("Superficie_enemigo_2", 29, 2).AddComponent<Superficie_enemigo>().id_sup_mod = 2;

        // El mar, entre x=-10 y x=10: el tiburón (radio 3) no llega a las islas, que empiezan en |x|=15.
        var mar = new GameObject("Mar") { tag = "Agua_tibu" };
        mar.transform.position = V(0, -0.5f, 0);
        Caja(mar, Vector3.zero, V(20, 0.2f, 40)).enabled = true;
        mar.AddComponent<Plano_tibu>();
        var tiburon = Hijo(mar, "tiburon", 0, -1.8f, 0);
        tiburon.AddComponent<SphereCollider>();
        tiburon.AddComponent<Animation>();
        tiburon.AddComponent<S_tiburon>();
        Arte(Hijo(tiburon, "Armature"));
        Arte(Lugar("Ola", -12, -0.4f, 0)).AddComponent<Ola>();
        Arte(Lugar("Rio_borde", -24, 0, -10)).AddComponent<Rio_borde>();

        // El vuelo de apertura: del punto 1 al 4 alrededor del barco, luego vuelve a la cámara.
        Vector3[] puntos = { V(-14, 8, -30), V(0, 10, -34), V(14, 8, -30), V(0, 30, 10) };
        for (int i = 0; i < puntos.Length; i++)
        {
            var p = Lugar("Punto_camara_" + (i + 1), puntos[i].x, puntos[i].y, puntos[i].z);
            p.tag = "Agua_basica";
            p.AddComponent<Punto_camara>().orden = i + 1;
        }
        var barco = Arte(Lugar("Barco", 0, 0, -16));
        var isla_ene = Lugar("Isla_ene", 24, 0, 0);
        var peninsula = Lugar("Peninsula", -24, 0, 0);
        var rayo = Lugar("Rayo", 0, 40, 0).AddComponent<Light>();
        rayo.intensity = 0;

        var logica = new GameObject("Logica") { tag = "Logica" };
        var nivel = (Nivel)logica.AddComponent(tipo);
        logica.AddComponent<Jugador>();
        logica.AddComponent<IA>().dificultad = 3;
        logica.AddComponent<Interfaz>();
        logica.AddComponent<AudioSource>();
        // Los campos públicos que la escena llena, donde el guion del nivel los tiene.
        Poner(nivel, "barco", barco.transform);
        Poner(nivel, "Isla_ene", isla_ene.transform);
        Poner(nivel, "peninsula", peninsula.transform);
        Poner(nivel, "estilo_consejo", new GUIStyle { normal = new GUIStyleState { textColor = Color.white } });
        Poner(nivel, "rayo", rayo);
        Poner(nivel, "lluvia", new Texture2D(256, 256));
        foreach (string s in new[] { "fanfaria", "failfaria", "trueno_1", "trueno_2", "trueno_3", "trueno_4" })
            Poner(nivel, s, Sonido(s, 2.5f));
    }

    static GameObject Camara(string nombre, string tag, Vector3 pos, Vector3 mira)
    {
        var go = Lugar(nombre, pos.x, pos.y, pos.z);
        go.tag = tag;
        go.AddComponent<Camera>();
        go.transform.LookAt(mira);
        return go;
    }

    // Un campo: su caja tiene la cara de arriba a la altura del campo (y = 0).
    static GameObject Campo(string nombre, float x, byte id)
    {
        var go = Lugar(nombre, x, 0, 0);
        go.tag = x < 0 ? "Superficie" : "Superficie_enemigo";
        Caja(go, V(0, -0.5f, 0), V(Ancho_campo, 1, Largo_campo)).enabled = true;
        go.AddComponent<AudioSource>();
        return go;
    }

    static void Poner(object o, string campo, object valor)
    {
        FieldInfo f = o.GetType().GetField(campo, BindingFlags.Public | BindingFlags.Instance);
        if (f != null && f.FieldType.IsInstanceOfType(valor)) f.SetValue(o, valor);
    }

    // ---------- Piezas ----------

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    static Texture2D Icono() => new Texture2D(64, 64);
    static AudioClip Sonido(string nombre, float largo = 0.5f) => new AudioClip(nombre, largo);

    static GameObject Arte(GameObject go)
    {
        go.AddComponent<MeshRenderer>();
        return go;
    }

    static GameObject Oculto(GameObject go)
    {
        go.AddComponent<MeshRenderer>().enabled = false;
        return go;
    }

    static GameObject Lugar(string nombre, float x, float y, float z)
    {
        var go = new GameObject(nombre);
        go.transform.position = V(x, y, z);
        return go;
    }

    // Caja apagada: los guiones la encienden cuando la unidad entra al juego.
    static BoxCollider Caja(GameObject go, Vector3 centro, Vector3 tamano)
    {
        var c = go.AddComponent<BoxCollider>();
        c.center = centro;
        c.size = tamano;
        c.enabled = false;
        return c;
    }

    // El hijo en ese camino ("Armature/cuerpo"), hecho con los que falten, en esa posición local.
    static GameObject Hijo(GameObject raiz, string camino, float x = 0, float y = 0, float z = 0)
    {
        Transform t = raiz.transform;
        foreach (string parte in camino.Split('/'))
        {
            Transform h = t.Find(parte);
            if (h == null)
            {
                h = new GameObject(parte).transform;
                h.SetParent(t, false);
            }
            t = h;
        }
        t.localPosition = V(x, y, z);
        return t.gameObject;
    }

    // ---------- Para leer la escena (el ejemplo y las pruebas) ----------

    /// Los campos: los del jugador (Superficie) y luego los de la IA (Superficie_enemigo).
    public static MonoBehaviour[] Campos()
    {
        var lista = new List<MonoBehaviour>();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Superficie")) lista.Add(go.GetComponent<Superficie>());
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Superficie_enemigo")) lista.Add(go.GetComponent<Superficie_enemigo>());
        return lista.ToArray();
    }

    /// El arreglo privado objetos del campo: [fila z, columna x] en Superficie, [x, z] en Superficie_enemigo.
    public static GameObject[,] Celdas(MonoBehaviour campo) =>
        (GameObject[,])campo.GetType().GetField("objetos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(campo);

    /// Tamaño de cada índice de objetos, sacado de la caja del campo como lo hace su Cargar.
    public static int[] Dimensiones(MonoBehaviour campo)
    {
        Vector3 t = campo.GetComponent<Collider>().bounds.size;
        int ex = Mathf.FloorToInt(t.x / Celda), ez = Mathf.FloorToInt(t.z / Celda);
        return campo is Superficie ? new[] { ez, ex } : new[] { ex, ez };
    }

    /// Centro del espacio objetos[i, j] en el mundo, con la cuenta de los campos: en Superficie i
    /// cuenta desde el borde +z y j desde el +x; en Superficie_enemigo i desde el -x y j desde el +z.
    public static Vector3 Centro_celda(MonoBehaviour campo, int i, int j)
    {
        Vector3 p = campo.transform.position, t = campo.GetComponent<Collider>().bounds.size;
        float z = p.z + t.z / 2 - (campo is Superficie ? i : j) * Celda - Celda / 2;
        if (campo is Superficie)
            return V(p.x + t.x / 2 - j * Celda - Celda / 2, p.y + 0.01f, z);
        float sobra = t.x - Mathf.FloorToInt(t.x / Celda) * Celda;
        return V(p.x - t.x / 2 + i * Celda + Celda / 2 + sobra, p.y + 0.01f, z);
    }

    /// La cámara por la que se apunta a un campo: la enemiga para los de la IA.
    public static Camera Camara_de(MonoBehaviour campo) =>
        campo is Superficie_enemigo ? GameObject.FindGameObjectWithTag("Camara_enemigo").GetComponent<Camera>() : Camera.main;

    /// Punto de pantalla (píxeles, y hacia arriba) del centro de objetos[i, j], con la cámara donde
    /// está ahora (pasado el vuelo de apertura, en su lugar de juego).
    public static Vector3 Celda_pantalla(MonoBehaviour campo, int i, int j) =>
        Camara_de(campo).WorldToScreenPoint(Centro_celda(campo, i, j));

    /// Centro del botón i de Interfaz (0 catapulta ... 6 totem), en la columna de la izquierda.
    public static Vector3 Boton_pantalla(int i)
    {
        float alto = Screen.height / 9;
        return V(alto / 2, Screen.height - (i * alto + alto / 2), 0);
    }

    /// Un toque corto en p; el frame de más deja que el campo lea el toque.
    public static void Tocar(Vector3 p)
    {
        Anfitrion.Puntero(p.x, p.y, true);
        Anfitrion.Frame();
        Anfitrion.Puntero(p.x, p.y, false);
        Anfitrion.Frame();
        Anfitrion.Frame();
    }

    /// Arrastra del botón i hasta p y suelta allí.
    public static void Arrastrar(int boton, Vector3 p)
    {
        Vector3 b = Boton_pantalla(boton);
        Anfitrion.Puntero(b.x, b.y, true);
        Anfitrion.Frame();
        Anfitrion.Puntero(p.x, p.y, true);
        Anfitrion.Frame();
        Anfitrion.Frame();
        Anfitrion.Puntero(p.x, p.y, false);
        Anfitrion.Frame();
    }

    public static string Texto_celdas()
    {
        var sb = new StringBuilder();
        foreach (MonoBehaviour campo in Campos())
        {
            int[] d = Dimensiones(campo);
            sb.AppendLine(campo.name + ": centro en pantalla (x,y) de objetos[i,j]");
            for (int i = 0; i < d[0]; i++)
            {
                sb.Append("  i=" + i + ":");
                for (int j = 0; j < d[1]; j++)
                {
                    Vector3 s = Celda_pantalla(campo, i, j);
                    sb.Append(" (" + N(s.x) + "," + N(s.y) + ")");
                }
                sb.AppendLine();
            }
        }
        return sb.ToString();
    }

    /// Dinero y energía, las unidades de cada campo, lo que muestra la pantalla y la escena pedida.
    public static string Estado()
    {
        var sb = new StringBuilder();
        GameObject logica = GameObject.FindGameObjectWithTag("Logica");
        if (logica != null)
        {
            Jugador j = logica.GetComponent<Jugador>();
            IA ia = logica.GetComponent<IA>();
            sb.AppendLine("jugador: dinero " + j.Get_dinero() + ", energia " + j.Get_energia()
                + " | IA: dinero " + ia.Get_dinero() + ", energia " + ia.Get_energia());
        }
        foreach (MonoBehaviour campo in Campos())
        {
            GameObject[,] celdas = Celdas(campo);
            if (celdas == null) continue;
            var rellenos = new StringBuilder();
            for (int i = 0; i < celdas.GetLength(0); i++)
                for (int k = 0; k < celdas.GetLength(1); k++)
                {
                    GameObject go = celdas[i, k];
                    Objeto o = go == null ? null : go.GetComponent<Objeto>();
                    if (o == null) continue;
                    string donde = campo.name + "[" + i + "," + k + "]";
                    if (o.Objeto_relleno())
                        rellenos.Append(" [" + i + "," + k + "]" + (go.name == "Obj_vacio" ? "" : "=" + go.name));
                    else
                        sb.AppendLine(donde + " " + o.GetType().Name + " de " + (o.Get_bando() ? "IA" : "jugador")
                            + " mcc " + o.Get_mcc() + " mcx " + o.Get_mcx() + " vida " + N(o.Get_valor()) + (o.Get_caido() ? " caido" : ""));
                }
            if (rellenos.Length > 0) sb.AppendLine(campo.name + " ocupados sin unidad:" + rellenos);
        }
        sb.AppendLine("pantalla:");
        foreach (Anfitrion.Dibujo d in Anfitrion.Dibujos)
        {
            Color c = d.color;
            sb.AppendLine("  (" + N(d.rect.x) + "," + N(d.rect.y) + "," + N(d.rect.width) + "," + N(d.rect.height) + ") "
                + (d.texto != null ? "\"" + d.texto.Replace("\n", " / ") + "\"" : "textura")
                + (c.r < 1 || c.g < 1 || c.b < 1 || c.a < 1 ? " color (" + F(c.r) + "," + F(c.g) + "," + F(c.b) + "," + F(c.a) + ")" : ""));
        }
        if (Anfitrion.Escena_pedida != null) sb.AppendLine("escena pedida: " + Anfitrion.Escena_pedida);
        return sb.ToString();
    }

    static string N(float x) => Mathf.RoundToInt(x).ToString(System.Globalization.CultureInfo.InvariantCulture);
    static string F(float x) => x.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
}

/// <summary>
/// Un hueso que la animación pone en su pose en cada frame, como hace Unity con los huesos
/// animados (el stand-in no mueve huesos): vuelve a su rotación de reposo en Update, antes de que
/// el LateUpdate de su unidad lo gire (Metralleta apunta girando "gia" desde esa pose).
/// </summary>
public class Hueso : MonoBehaviour
{
    public Quaternion reposo = Quaternion.identity;

    void Update()
    {
        transform.localRotation = reposo;
    }
}

/// <summary>
/// Lo que el clip "atacar" hace con el garrote del soldado (el stand-in no mueve huesos): a lo
/// largo del clip va hacia adelante, entra en la unidad que el soldado tiene enfrente (a menos de
/// 2) y vuelve a su reposo; cada vuelta del clip es un golpe.
/// </summary>
public class Garrote_animado : MonoBehaviour
{
    public float alcance = 1.6f;
    Vector3 reposo;
    Animation animacion;

    void Start()
    {
        reposo = transform.localPosition;
        animacion = GetComponentInParent<Animation>();
    }

    void Update()
    {
        float avance = 0f;
        if (animacion.IsPlaying("atacar"))
            avance = 1f - Mathf.Abs(2f * animacion["atacar"].time / animacion["atacar"].length - 1f);
        transform.localPosition = reposo + Vector3.forward * (alcance * avance);
    }
}
