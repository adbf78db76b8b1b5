/*
 * Money-producing unit: Inicio adds one unit to its player's generated money, and falling takes it
 * back. While untouched, it loops a digging animation and a drying animation through Idle_break. A
 * hit clears the loop flag, and Ex_golpeado starts the loop again after the hit delay unless the
 * old coroutine is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Minero : Objeto
{
    Animation animacion;
    int cant_dinero;
    AudioSource audio_propio;
    Material material_cara;
    bool idle_break;
    Coroutine rutina_idle;
    Polvo polvo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Idle_break()
    {
        // The loop checks idle_break only once per full 12.5-second cycle. Clearing the flag ends
        // the coroutine after the current waits finish; Ex_golpeado starts it again.
        while (idle_break)
        {
            animacion.Play("Cabar_2");
            yield return new WaitForSeconds(10f);
            animacion.Play("Secarse");
            yield return new WaitForSeconds(2.5f);
        }
        // Cleared so that Ex_golpeado can tell the loop has ended and start a new one.
        rutina_idle = null;
    }

    private void Cargar()
    {
        audio_propio = GetComponent<AudioSource>();
        animacion = GetComponent<Animation>();
        Set_vida_max(100f);
        idle_break = true;
        rutina_idle = StartCoroutine(Idle_break());
        material_cara = transform.Find("Cara").GetComponent<Renderer>().material;
        // Higher layers take precedence, so falling overrides being hit, and being hit overrides
        // drying.
        GetComponent<Animation>()["Secarse"].layer = 2;
        GetComponent<Animation>()["Atacado"].layer = 3;
        GetComponent<Animation>()["Caer"].layer = 4;
    }

    public void Simbolo_dinero()
    {
        audio_propio.Play();
        // polvo is assigned in Inicio, so this must not run before Inicio.
        polvo.Activar();
    }

    public override void Inicio(bool xband, int xcc, int xcx)
    {
        base.Inicio(xband, xcc, xcx);
        cant_dinero = 1;
        GetComponent<BoxCollider>().enabled = true;
        Get_player().Sumar_dinero_generado(cant_dinero);
        Cargar();
        // Side true uses the camera tagged Camara_enemigo; side false uses the main camera.
        polvo = transform.Find("Polvo").GetComponent<Polvo>();
        if (xband)
        {
            polvo.Activar_Polvo(GameObject.FindGameObjectWithTag("Camara_enemigo").transform);
        }
        else
        {
            polvo.Activar_Polvo(Camera.main.transform);
        }
    }

    public override void Inicio_enemigo(bool xband, Inter_superficie xis, int xcc, int xcx, Vector3 xv)
    {
        // Shifts 0.15 on x, so (2, 0, 1) becomes (1.85, 0, 1); this override calls neither
        // Posicion nor Cambiar_rotatacion.
        transform.position = new Vector3(xv.x - 0.15f, xv.y, xv.z);
        Inicio(xband, xis, xcc, xcx);
        if (Get_bando())
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 0f, transform.rotation.eulerAngles.z);
        }
    }

    public override void Mi_caida()
    {
        animacion.Stop();
        animacion.Play("Caer");
        idle_break = false;
        Get_player().Sumar_dinero_generado(-cant_dinero);
        material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0.5f));
        BoxCollider comp = GetComponent<BoxCollider>();
        comp.center = new Vector3(comp.center.x, comp.center.y + 200f, comp.center.z);
        Destroy(gameObject, 2);
    }

    public override void Mi_golpeado()
    {
        animacion.Play("Atacado");
        idle_break = false;
    }

    public override void Ex_golpeado()
    {
        animacion.Stop();
        material_cara.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        animacion.Play("Cabar_2");
        idle_break = true;
        // If the flag was set again before the old loop reached its check, that loop just carries
        // on, and no second coroutine is started.
        if (rutina_idle == null)
        {
            rutina_idle = StartCoroutine(Idle_break());
        }
    }
}
