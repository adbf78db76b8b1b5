/*
 * Flies a rock along a 40-unit-high parabola from its origin to its target, then explodes with
 * smoke and sound and resets itself for reuse. Movimiento starts the flight with a launch sound.
 * Update ends the flight at t = 1.2, Impacto ends it early, and both run the same explosion steps
 * before starting Roca_reseteo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roca_pequena : Roca,Viajables
{
    private Humo humo;
    private AudioSource audio_propio;
    public AudioClip disparo;
    public AudioClip explosion;
    void Start()
    {
        Set_dano(40);
        Set_ancance(new int[1]);
        // speed is the flight time in seconds: tiempo grows by deltaTime/speed, so with speed 4
        // the rock reaches the target (t = 1) after 4 s.
        speed=Random.Range(3f,5f);
        listo=true;
        audio_propio=GetComponent<AudioSource>();
        humo=transform.Find("Humo").GetComponent<Humo>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if(mov)
        {
            transform.position = SampleParabola(punto_origen, punto, 40f, (tiempo += (Time.deltaTime/speed) ));   // go from start to end prabolically 
            // The flight continues past the target up to t = 1.2, where the parabola has dropped
            // below the target point, before exploding.
            if(tiempo>1.2f)
            {
                humo.gameObject.SetActive(true);
                humo.Activar_2(true);
                audio_propio.clip=explosion;
                audio_propio.Play();

                mov=false;
                StartCoroutine(Roca_reseteo());
            }
        }
    }
    public override void Set_bando(bool xbando)
    {
        bando=xbando;
        GetComponent<BoxCollider>().enabled=true;
    }
    public override bool Movimiento()
    {
        if(listo)
        {
            mov=true;
            listo=false;
            audio_propio.clip=disparo;
            audio_propio.Play();
            return true;
        }
        return false;
    }

    public override void Impacto()
    {
        if(mov)
        {
            humo.gameObject.SetActive(true);
            humo.Activar_2(true);
            audio_propio.clip=explosion;
            audio_propio.Play();
            mov=false;
            StartCoroutine(Roca_reseteo());
        }       
    }
    public override bool Atacable_resortera()         // proyectil bajo techo
    {
        // Only the part of the flight before t reaches 1 counts as attackable.
        if(mov && tiempo<1f)
        {
            return true;
        }
        return false;
    }
    private void Resetar_valores()
    {
        transform.position=punto_origen;
        tiempo=0f;
    }//fin resetar_valores


    /// <summary>
    /// From impact to ready takes 8.7 s: the mesh hides after 0.2 s, the rock moves back to its
    /// origin 1.5 s later, and it becomes ready and visible after 7 s more.
    /// </summary>
    IEnumerator Roca_reseteo()
    {
        yield return new WaitForSeconds(0.2f);
        GetComponent<MeshRenderer>().enabled=false;
        yield return new WaitForSeconds(1.5f);
        transform.position=punto_origen;
        tiempo=0f;
        yield return new WaitForSeconds(7f);
        listo=true;
        GetComponent<MeshRenderer>().enabled=true;
    }

    /// <summary>
    /// interface:Viajables
    /// </summary>
    public void Muerte_cata()
    {
        BoxCollider collideer=GetComponent<BoxCollider>();
        GetComponent<MeshRenderer>().enabled=false;
        // Hides the mesh and moves the collider centre 800 units down, away from the rock's
        // visible position.
        collideer.center=new Vector3(collideer.center.x,collideer.center.y-800,collideer.center.z);
    }
    public bool Atacable_piedra()
    {
        return mov;
    }
    public override bool Coincidencia_punto(int xx, int xc)
    {
        // cc is compared with xx and cx with xc.
        if(cc==xx && cx==xc)
        {
            return true;
        }
        return false;
    }
}
