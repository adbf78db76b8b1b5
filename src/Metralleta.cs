/*
 * Turret that yaws its gia bone toward a target passed to Objeto_atacar and fires at it. A
 * non-null target turns tracking on, and null turns on the return to the saved starting aim.
 * LateUpdate then turns the bone each frame. While tracking, it also calls Disparar, which fires
 * the bullet, the explosion and the sound at most once per second. Cargar must run through Inicio
 * before any of this, since it loads the component references and hands this turret to the
 * detector and the complement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Metralleta : Objeto
{
    // Start is called before the first frame update
    Animation animacion;
    Material material_cara;
    Deteccion_metralleta detector;
    Objeto obj_objetivo;
    bool ataque;
    bool ret_pos;
    Objeto enemigo;
    Transform gia;
    Vector3 punto_ataque;
    float yy; //temporales
    Quaternion rot_original;
    Bala bala;
    Explosion explosion;
    AudioSource audio_propio;
    bool muerto;
    Complemento_metralleta comp;
    /// <summary>
    /// Yaw worked out in one LateUpdate and applied to gia by Rotate at the start of the next one.
    /// </summary>
    Vector3 rotar;
    Quaternion rotacion;
    /// <summary>
    /// True when a shot may fire; each shot clears it, and Espera_ataque sets it again one second
    /// later.
    /// </summary>
    bool proto_ata;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LateUpdate()
    {
        if (ataque)
        {
            gia.Rotate(rotar);
            rotacion = Quaternion.LookRotation(enemigo.transform.position - gia.position);
            rotacion = Quaternion.Euler(rotacion.eulerAngles.x, rotacion.eulerAngles.y + 90f, rotacion.eulerAngles.z);
            // Slerp with factor deltaTime times 5 moves part of the way each frame: at 0.02
            // seconds per frame, that is a tenth of the way. On side false the result is lowered
            // by 180 degrees.
            if (Get_bando())
            {
                rotar.y = Quaternion.Slerp(gia.rotation, rotacion, Time.deltaTime * 5f).eulerAngles.y;
            }
            else
            {
                rotar.y = Quaternion.Slerp(gia.rotation, rotacion, Time.deltaTime * 5f).eulerAngles.y - 180f;
            }
            Disparar();
        }
        else if (ret_pos)
        {
            gia.Rotate(rotar);
            if (Get_bando())
            {
                rotar.y = Quaternion.Slerp(gia.rotation, rot_original, Time.deltaTime * 5f).eulerAngles.y;
            }
            else
            {
                rotar.y = Quaternion.Slerp(gia.rotation, rot_original, Time.deltaTime * 5f).eulerAngles.y - 180f;
            }
            
            // Within 3 degrees of the saved aim, the bone snaps to it exactly and ret_pos ends, so
            // the bone stops turning.
            if (Quaternion.Angle(gia.rotation, rot_original) < 3f)
            {
                ret_pos = false;
                gia.rotation = rot_original;
            }
        }
    }

    void Cargar()
    {

        // The null checks make repeated calls look things up only once, and health is set to 100
        // only on the first call.
        if (animacion == null)
        {
            Set_vida_max(100f);
            rotar = new Vector3(0f, 0f, 0f);
            animacion = GetComponent<Animation>();
            material_cara = transform.Find("Cara").GetComponent<Renderer>().material;
        }
        
        if (gia == null)
        {
            gia = transform.Find("Armature.001/Bone/gia");
            // World rotation of gia at load time; the return mode steers back to it.
            rot_original = gia.transform.rotation;
            bala = transform.Find("Armature.001/Bone/gia/Bala").GetComponent<Bala>();
            explosion = transform.Find("Armature.001/Bone/gia/Explosion").GetComponent<Explosion>();
            bala.Set_gia(explosion.transform);
            audio_propio = GetComponent<AudioSource>();
            detector = transform.Find("Deteccion_metralleta").GetComponent<Deteccion_metralleta>();
            detector.enabled = true;
            detector.Set_metralleta(this);
            comp = transform.Find("Armature.001").GetComponent<Complemento_metralleta>();
            comp.Set_metralleta(this);
            proto_ata = true;
        }
        
    }

    /// <summary>
    /// base.Inicio sets side and player first, and Cargar must come before bala and explosion are
    /// used, since it assigns them.
    /// </summary>
    public override void Inicio(bool xband, int xcc, int xcx)
    {
        base.Inicio(xband,xcc, xcx);
        Cargar();
        Animacion_idle();
        explosion.Activar(xband);
        bala.Set_bando(xband);
    }

    public override void Posicion(Vector3 xpos)
    {
        // Moves 0.2 back on z: (1, 0, 3) becomes (1, 0, 2.8).
        transform.position = new Vector3(xpos.x, xpos.y, xpos.z - 0.2f);
    }

    public override void Ex_golpeado()
    {
        Animacion_idle();
    }

    public override void Mi_caida()
    {
        animacion.Play("Caida");
        // muerto makes Objeto_atacar ignore new targets, and clearing both modes stops LateUpdate
        // for the 2 seconds before destruction.
        muerto = true;
        ataque = false;
        ret_pos = false;
        comp.Mover_collider();
        Destroy(gameObject, 2);
    }

    public override void Mi_golpeado()
    {
        if (!ataque)
        {
            animacion.Play("Golpeado");
            material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        }
        
    }

    /// <summary>
    /// Empty, so the current rotation is kept instead of being reset to identity.
    /// </summary>
    public override void Cambiar_rotatacion()
    {
    }

    public void Animacion_idle()
    {
        animacion.Play("Idle");
        material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f));
    }

    public void Objeto_atacar(Objeto xobj_objetivo)
    {
        if (!muerto)
        {
            enemigo = xobj_objetivo;
            if(enemigo != null)
            {
                ataque = true;
                ret_pos = false;
            }
            else
            {
                ataque = false;
                ret_pos = true;
                Animacion_idle();
            }
        }
    }

    

    void Disparar()
    {

        // Called every frame while tracking; proto_ata limits real shots to one per second.
        if (proto_ata)
        {
            animacion.IsPlaying("Disparo");
            proto_ata = false;
            material_cara.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
            animacion.Play("Disparo");
            explosion.gameObject.SetActive(true);
            explosion.Disparo();
            bala.Disparo();
            audio_propio.Play();
            StartCoroutine(Espera_ataque());
        }
        else
        {
            // Between shots, idle comes back once the firing animation has ended.
            if (!animacion.isPlaying)
            {
                animacion.Play("Idle");
                material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f));
            }
        }
    }

    IEnumerator Espera_ataque()
    {
        yield return new WaitForSeconds(1f);
        proto_ata = true;
    }

    /// <summary>
    /// Lets a collider on another object pass its trigger contacts into the shared damage handling.
    /// </summary>
    public void Trigger_enter(Collider other)
    {
        Para_trigger_enter(other);
    }
}
