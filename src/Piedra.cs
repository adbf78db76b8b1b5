/*
 * A thrown stone. Disparo records the target and attack point, shows the stone and starts
 * Pro_disparo, which snaps it back to origen and hides it one second later. In between, Update
 * moves the stone toward the attack point at 50 units per second while the target allows it. A
 * trigger hit on an enemy rock projectile or an enemy soldier ends the flight early, and
 * Set_origen must be called before firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Piedra : Proyectil
{
    Transform origen;
    Viajables destino;
    Transform punto_ataque;

    void Start()
    {
        Set_dano(10);
        speed = 10.0f;
        listo = true;
    }

    void Update()
    {
        if (Get_atacando() == true && destino != null)
        {
            // While Atacable_piedra returns false the stone holds still until the timer or a hit
            // resets it.
            if(destino.Atacable_piedra()){
                this.transform.position = Vector3.MoveTowards(this.transform.position, punto_ataque.position, Time.deltaTime * 50.0f);
            }
        }
    }

    public override void Set_bando(bool xbando)
    {
        bando = xbando;
        this.GetComponent<BoxCollider>().enabled = true;
    }

    public override bool Get_mov()
    {
        return Get_atacando();
    }

    public void Disparo(Viajables xdestino, Transform xtf)
    {
        punto_ataque = xtf;
        this.gameObject.SetActive(true);
        Set_atacando(true);
        destino = xdestino;
        StartCoroutine(Pro_disparo());
    }

    IEnumerator Pro_disparo()
    {
        yield return new WaitForSeconds(1.0f);
        this.transform.position = origen.position;
        Set_atacando(false);
        this.gameObject.SetActive(false);
    }

    void Parar_disparo()
    {
        this.transform.position = origen.position;
        Set_atacando(false);
        // Deactivating the object also halts its running coroutines, so the pending one-second
        // reset does not fire later.
        this.gameObject.SetActive(false);
    }

    public void Set_origen(Transform xorigen)
    {
        origen = xorigen;
        this.transform.position = origen.transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Proyectil")
        {
            Proyectil xp = other.transform.GetComponent<Proyectil>();

            if (this.Get_bando() != xp.Get_bando() && xp.Soy_roca())
            {
                // With integers Random.Range excludes the upper bound, so it draws 1, 2 or 3, and
                // the other stone gets Impacto one time in three; this stone stops either way.
                if (Random.Range(1, 4) == 1)
                {
                    xp.Impacto();
                }

                Parar_disparo();
                this.StopCoroutine("Pro_disparo");
            }
        }
        else if (other.gameObject.tag == "Soldado")
        {
            Objeto xobj = other.transform.GetComponentInParent<Objeto>();

            if (xobj.Get_bando() != this.Get_bando())
            {
                Parar_disparo();
                this.StopCoroutine("Pro_disparo");
            }
        }
    }
}
