/*
 * Runs a catapult unit built on Objeto. It spends energy through the player to start an attack,
 * hands a target point to its child Roca_pequena and launches that rock shortly after the throw
 * animation starts. mov_ataque marks the window between preparing and throwing. Accion,
 * Pronto_ataque and Cancelar_atacar read or clear it, and Mi_caida uses it to settle the player's
 * energy if the unit falls mid-attack. Facial expressions are tiles of the Cara material's
 * texture, chosen by offset.
 */
using UnityEngine;

public class Catapulta : Objeto
{
    private Animation animacion;
    private Material material_cara;
    private Roca_pequena roca;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void Inicio(bool xband, int xcc, int xcx)
    {
        base.Inicio(xband, xcc, xcx);

        GetComponent<BoxCollider>().enabled = true;
        Set_vida_max(100);

        // Components are looked up only on the first Inicio and reused after that. Putting both
        // attack clips on layer 1 lets them play over clips left on layer 0, such as Idle, instead
        // of replacing them.
        if (material_cara == null)
        {
            material_cara = transform.Find("Cara").GetComponent<Renderer>().material;
            animacion = GetComponent<Animation>();
            roca = transform.Find("Roca_pequena").GetComponent<Roca_pequena>();
            GetComponent<Animation>()["Prepara_ataque"].layer = 1;
            GetComponent<Animation>()["Ataque"].layer = 1;
        }
        // Energy cost of one attack, passed to player.Nuevo_ataque in Accion.
        Set_ene_const(35);
        GetComponent<BoxCollider>().enabled = true;
        roca.Set_bando(xband);



    }//Inicio


    public override void Posicion(Vector3 xpos)
    {
        if (Get_bando())
        {
            // For side true the catapult also turns to yaw 270; for side false it keeps its
            // current rotation.
            transform.position = new Vector3(xpos.x - 0.05f, xpos.y, xpos.z + 0.1f);
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 270, transform.rotation.eulerAngles.z);
        }
        else
        {
            transform.position = new Vector3(xpos.x - 0.05f, xpos.y, xpos.z - 0.05f);
        }


    }

    public override bool Accion()
    {
        // The energy check comes last, so it is reached only when the catapult is idle and its
        // rock is ready. If any check fails the method returns false.
        if (!mov_ataque && roca.Get_listo() && player.Nuevo_ataque(Get_ene_const()))
        {
            animacion.Stop();
            animacion["Prepara_ataque"].speed = 1;
            animacion.Play("Prepara_ataque");
            mov_ataque = true;
            Accion_dos();
            return true;
        }
        return false;
    }



    public override void Cancelar_atacar()
    {
        mov_ataque = false;
        // Speed -1, starting from the clip's end, plays the wind-up backwards.
        animacion["Prepara_ataque"].speed = -1;
        animacion["Prepara_ataque"].time = animacion["Prepara_ataque"].length;
        animacion.Play("Prepara_ataque");
        material_cara.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
        animacion.Play("Idle");



    }

    public override void Mi_caida()
    {
        if (mov_ataque)//cancelar mover energia
        {
            // Runs only while an attack is being prepared, so energy for a finished or
            // never-started attack is left alone.
            Get_player().Restar_ene(false, this);
        }
        roca.Muerte_cata();
        animacion.Play("Caer");
        material_cara.SetTextureOffset("_MainTex", new Vector2(0, 0));
        BoxCollider a = GetComponent<BoxCollider>();
        // Lifting the box 300 units moves it off the unit's spot for the 2 seconds before Destroy,
        // so trigger volumes around the unit register it leaving.
        a.center = new Vector3(a.center.x, a.center.y + 300f, a.center.z);
        Destroy(gameObject, 2);
    }

    public override void Mi_golpeado()
    {
        material_cara.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
        animacion.Play("Atacada");
    }

    public override void Punto_ataque(Vector3 xpunto, int id_super, int xcc, int xcx, Inter_superficie xsuper)
    {
        roca.Set_punto(xpunto, id_super, xcc, xcx);
    }

    public override void Atacar()
    {
        animacion.Play("Ataque");
        mov_ataque = false;
        // The rock leaves 0.4 seconds into the throw through Roca_mov; this string must match that
        // method's name.
        Invoke("Roca_mov", 0.4f);
        material_cara.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
        animacion.Play("Idle");
    }

    public override void Ex_golpeado()
    {
        material_cara.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
        if (mov_ataque)
        {
            animacion.Play("Prepara_ataque");
        }
        else
        {
            animacion.Play("Idle");
        }
    }

    public override void Cambiar_rotatacion()
    {
        transform.rotation = Quaternion.Euler(0, 270, transform.rotation.eulerAngles.z);
    }

    public override bool Pronto_ataque()
    {
        if (!mov_ataque && roca.Get_listo())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// AI path with no energy check, unlike Accion. The target comes from xda, and the throw
    /// follows after 1 second through Invoke.
    /// </summary>
    public override void Ataque_IA(Datos_ataque xda)
    {
        roca.Set_punto(xda.punto, xda.id_super, xda.cc, xda.cx);
        animacion.Stop();
        animacion["Prepara_ataque"].speed = 1;
        animacion.Play("Prepara_ataque");
        mov_ataque = true;
        Accion_dos();
        Invoke("Atacar",1);
    }

    private void Roca_mov()
    {
        roca.Movimiento();
    }

    public void Accion_dos()
    {
        player.Atacar(this);
    }
}
