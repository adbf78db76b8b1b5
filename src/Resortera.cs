/*
 * Slingshot unit that fires a stone at whatever is passed to Objeto_atacar, at most once per
 * Atacar animation. Cargar, run from both Start and Inicio, resets health. On its first run it
 * also wires up the stone, detector and complement and starts the Idle_break loop. Hits play a hit
 * animation and return to idle two seconds later, and falling stops the loop and destroys the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Resortera : Objeto
{
    Animation animacion;
    Material material_cara;
    bool muerto;
    GameObject enemigo;
    Piedra piedra;
    Deteccion_resortera detector;
    bool idle_break;
    Complemento_resortera comp;
    AudioSource audio_propio;
    
    // Start is called before the first frame update
    void Start()
    {
        Cargar();        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Objeto_atacar(GameObject xobj_objetivo)
    {
        if (!muerto)
        {
            enemigo = xobj_objetivo;
            if (enemigo != null)
            {
                // While Atacar is playing, no new shot starts, so the firing rate follows that
                // animation's length.
                if (!animacion.IsPlaying("Atacar"))
                {
                    animacion.Play("Atacar");
                    audio_propio.Play();
                    // The stone gets the Viajables component found from the target upward and the
                    // target's transform.
                    piedra.Disparo(enemigo.GetComponentInParent<Viajables>(), enemigo.transform);
                }
            }
            else
            {
                Animacion_idle();
            }
        }
        
    }

    public override void Inicio(bool xband, int xcc, int xcx)
    {
        base.Inicio(xband, xcc, xcx);
        Cargar();
        piedra.Set_bando(xband);
    }

    public override void Posicion(Vector3 xpos)
    {
        transform.position = new Vector3(xpos.x, xpos.y, xpos.z);
        // Side true faces 90 degrees of yaw.
        if (Get_bando())
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 90f, transform.rotation.eulerAngles.z);
        }

    }

    public override void Ex_golpeado()
    {
        if (!muerto)
        {
            Animacion_idle();
        }
    }

    public override void Mi_caida()
    {
        // Stopping by name works because Cargar started the coroutine by name.
        StopCoroutine("Idle_break");
        muerto = true;
        animacion.Stop();
        animacion.Play("Caer");
        material_cara.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
        comp.Mover_collider();
        Destroy(gameObject, 2);
    }

    public override void Mi_golpeado()
    {
        if (!muerto)
        {
            material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f));
            animacion.Play("Golpe");
            Invoke("Volver_idle", 2f);
        }
    }
    
    private void Cargar()
    {
        // Runs on every call, so Inicio after Start sets health back to 100; everything in the
        // block below loads only once.
        Set_vida_max(100f);
        
        if (animacion == null)
        {
            animacion = GetComponent<Animation>();
            material_cara = transform.Find("Cara").GetComponent<Renderer>().material;
            piedra = transform.Find("Armature/Armature|Elastico/Piedra").GetComponent<Piedra>();
            piedra.Set_origen(transform.Find("Armature/Armature|Elastico/gia").transform);
            idle_break = true;
            StartCoroutine("Idle_break");
            // Higher layers override lower ones: idle break and getting up on 1, the hit on 2,
            // falling on 3.
            GetComponent<Animation>()["Idle_brake"].layer = 1;
            GetComponent<Animation>()["Levantarse_golpe"].layer = 1;
            GetComponent<Animation>()["Golpe"].layer = 2;
            GetComponent<Animation>()["Caer"].layer = 3;
            detector = transform.Find("Armature/Detector_resortera").GetComponent<Deteccion_resortera>();
            detector.Set_resortera(this);
            audio_propio = GetComponent<AudioSource>();
            comp = transform.Find("Armature/Armature|Body_up").GetComponent<Complemento_resortera>();
            comp.Set_resortera(this);
        }

    }

    public override void Cambiar_rotatacion()
    {
        // Yaw set to 90 and x to 0, keeping z.
        transform.rotation = Quaternion.Euler(0f, 90f, transform.rotation.eulerAngles.z);
    }

    void Volver_idle()
    {
        if (!muerto)
        {
            animacion.Stop();
            material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
            animacion.Play("Levantarse_golpe");
            animacion.Play("Idle");
        }
    }

    IEnumerator Idle_break()
    {
        // Each cycle shows the break animation and face for 1.5 seconds, then idle for 15 seconds,
        // 16.5 seconds in all.
        while (idle_break)
        {
            animacion.Play("Idle_brake");
            material_cara.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
            yield return new WaitForSeconds(1.5f);
            material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
            animacion.Play("Idle");
            yield return new WaitForSeconds(15f);
        }
    }

    public void Animacion_idle()
    {
        animacion.Play("Idle");
        material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
    }

    public void Trigger_enter(Collider other)
    {
        Para_trigger_enter(other);
    }
}
