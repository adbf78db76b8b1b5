/*
 * Runs a cook unit built on Objeto that adds 1 to its player's generated energy while it stands
 * and removes it when it falls. A coroutine replays the tasting and cooking clips every 10 seconds
 * while probar is true. Mi_golpeado clears probar. Ex_golpeado sets it again and restarts the
 * coroutine if it had ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Chef : Objeto
{

    /// <summary>
    /// Energy added in Inicio and subtracted in Mi_caida; both read this field, so the two amounts
    /// match.
    /// </summary>
    private int cant_energia;
    private Animation animacion;
    private Material material_cara;
    private bool probar;
    /// <summary>
    /// Non-null while Provar_sopa runs; Ex_golpeado checks it so only one loop runs at a time.
    /// </summary>
    private Coroutine rutina_probar;


    // Start is called before the first frame update
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Loops every 10 seconds until probar is false; the last loop still finishes its wait before
    /// the coroutine ends. Ex_golpeado starts it again.
    /// </summary>
    IEnumerator Provar_sopa()
    {
        while (probar)
        {
            animacion.Play("Provar");
            animacion.Play("Cocinar");
            yield return new WaitForSeconds(10f);
        }
        rutina_probar = null;
        yield break;
    }

    public override void Inicio(bool xband, int xcc, int xcx)
    {
        base.Inicio(xband, xcc, xcx);
        cant_energia = 1;
        GetComponent<BoxCollider>().enabled = true;
        Get_player().Sumar_ene_generada(cant_energia);


        // Steam effects get the camera of the unit's side: the object tagged Camara_enemigo for
        // side true, the main camera otherwise.
        Vapor[] ar_ppar = GetComponentsInChildren<Vapor>();
        if (ar_ppar.Length > 0)
        {
            Transform camara;
            if (xband)
            {
                camara = GameObject.FindGameObjectWithTag("Camara_enemigo").transform;
            }
            else
            {
                camara = Camera.main.transform;
            }
            for (int i = 0; i < ar_ppar.Length; i++)
            {
                ar_ppar[i].Activar_vapor(camara, transform.position.y);
            }
        }// if
        Set_vida_max(100);
        probar = true;
        material_cara = transform.Find("Cabeza").GetComponent<Renderer>().material;
        animacion = GetComponent<Animation>();
        rutina_probar = StartCoroutine(Provar_sopa());
        GetComponent<Animation>()["Provar"].layer = 1;
        // Higher layers take precedence, so the fall clip (3) overrides the hit clip (2), which
        // overrides tasting (1).
        GetComponent<Animation>()["Atacado"].layer = 2;
        GetComponent<Animation>()["Caida"].layer = 3;
    }

    public override void Inicio_enemigo(bool xband, Inter_superficie xis, int xcc, int xcx, Vector3 xpos)
    {
        transform.position = new Vector3(xpos.x, xpos.y, xpos.z);
        Inicio(xband, xis, xcc, xcx);
        if (Get_bando())
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 0, transform.rotation.eulerAngles.z);
        }
    }
    public override void Mi_caida()
    {
        animacion.Stop();
        animacion.Play("Caida");
        probar = false;
        // Removes exactly the amount Inicio added, leaving the player's total as it was before
        // this unit.
        Get_player().Sumar_ene_generada(-cant_energia);
        material_cara.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
        BoxCollider a = GetComponent<BoxCollider>();
        // Raising the box 200 units moves it off the unit's spot during the 2 seconds before
        // Destroy.
        a.center = new Vector3(a.center.x, a.center.y + 200f, a.center.z);
        Destroy(gameObject, 2f);
    }
    public override void Mi_golpeado()
    {
        animacion.Play("Atacado");
        probar = false;

    }
    public override void Ex_golpeado()
    {
        animacion.Stop();
        animacion.Play("Cocinar");
        material_cara.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
        probar = true;
        if (rutina_probar == null)
        {
            rutina_probar = StartCoroutine(Provar_sopa());
        }
    }
}
