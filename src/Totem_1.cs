using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*
*Para las isla
**/
public class Totem_1 : Objeto {

  //comunica con la superficie antes de caerse
  private Inter_superficie super;

  //recargar la magia
  private bool recargando;

  private GameObject magia;

  // Use this for initialization
  void Start ()
  {
  }

  // Update is called once per frame
  void Update ()
  {

  }

  public override void Inicio (bool xband, Inter_superficie xis, int xcc, int xcx)
  {
    super = xis;
    this.Set_vida_max(100);
    // Always passed true, whatever xband holds: this totem belongs to that side.
    base.Inicio(true, xcc, xcx);
    this.GetComponent<BoxCollider>().enabled = true;
    Get_player().Totem_mas();

    //buscar magia
    magia = this.transform.Find("Magia").gameObject;
    //buscar particulas
    Particula_magia[] magias = this.transform.GetComponentsInChildren<Particula_magia>();
    // Particles face the enemy-side camera, found by tag; an object with that tag must exist.
    Transform cam = GameObject.FindGameObjectWithTag("Camara_enemigo").transform;

    foreach (Particula_magia pm in magias)
    {
      pm.Iniciar(cam);
    }

    magia.GetComponent<MeshRenderer>().enabled = true;
    magia.SetActive(false);
  }

  //cuando el totem es eliminado
  public override void Mi_caida ()
  {
    //no suma puntos
    Get_player().Totem_menos();
    BoxCollider bc = this.GetComponent<BoxCollider>();
    // Raising the collider 200 units removes it from hits during the 0.2 s before destruction.
    bc.center = new Vector3(bc.center.x, bc.center.y + 200, bc.center.z);
    //instanciar totem
    GameObject nuevo = player.Nuevo_totem();
    nuevo.transform.position = this.transform.position;
    Humo h = nuevo.transform.Find("Humo").GetComponent<Humo>();
    h.Activar(true);
    // The surface is handed the smoke so it can replace this totem in its cell.
    super.Cambio_totem(this, h);
    Destroy(this.gameObject, 0.2f);
  }
  //recibe golpe, recargar
  public override void Mi_golpeado ()
  {
    if (recargando == false){
      //iniciar recarga de magias
      this.recargando = true;
      StartCoroutine(Recargar_vida());
      magia.SetActive(true);
    }
  }

  IEnumerator Recargar_vida ()
  {
    while (recargando){
      yield return new WaitForSeconds(4);
      // Regains 5 health every 4 seconds, so from 50 it takes 40 seconds to reach 100; the cap
      // then stops the loop.
      Set_vida_max(Get_valor() + 5);
      if (Get_valor() >= 100) {
        Set_vida_max(100);
        StopCoroutine(Recargar_vida());
        magia.SetActive(false);
        this.recargando = false;
        Desactivar_barra();
      }
      Actualizar_barra();

    }
  }

  public override void Cambiar_rotatacion ()
  {
  }
  protected override void Restar_vida (int xdano)
  {
    // Totems take half damage with integer division: a hit of 5 removes 2, and a hit of 1 removes
    // nothing.
    this.valor -= xdano/2;
  }


  public override bool Atacable ()
  {
    //puede ser atacado
    if (Get_valor() > 0)
    {
      return true;
    }
    else return false;
  }


}
