/*
 * A projectile that, once Disparo is called, shows itself at the gia transform and slides along
 * its own local left axis at speed units per second while attacking. Pro_disparo hides it again
 * 0.4 s later. Set_gia must run before Disparo, because Disparo reads gia.position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bala : Proyectil
{
    private Transform gia;

    // Start is called before the first frame update
    void Start()
    {
        Set_dano(25);
        speed = 20.0f;
        listo = true;
    }
    // Update is called once per frame
    void Update()
    {
    }

    void LateUpdate()
    {
        if (Get_atacando() == true)
        {
            // Translate works in local space by default, so at speed 20 over the 0.4 s window the
            // bullet covers about 8 units along its own left axis.
            this.transform.Translate(Vector3.left * (Time.deltaTime * speed));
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

    public void Disparo()
    {
        this.gameObject.SetActive(true);

        Set_atacando(true);
        this.transform.position = gia.position;

        StartCoroutine(Pro_disparo());
    }

    IEnumerator Pro_disparo()
    {
        yield return new WaitForSeconds(0.4f);
        Set_atacando(false);

        this.gameObject.SetActive(false);
    }

    public void Set_gia(Transform xgia)
    {
        gia = xgia;
        this.transform.position = gia.transform.position;
    }
}
