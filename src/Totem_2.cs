/*
 * Keeps a totem's health and its magic effect. It registers with the player in Inicio, and a hit
 * starts a regeneration loop that shows the magic until health is back at 100. Damage taken is
 * halved. When the totem falls, it hands its surface a replacement totem with smoke and then
 * removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*
*Para las isla
**/
public class Totem_2 : Objeto {

  private Inter_superficie super;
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
    this.Set_vida_max(100);
    super = xis;
    // The side is false here whatever xband is passed.
    base.Inicio(false, xcc, xcx);
    this.GetComponent<BoxCollider>().enabled = true;
    Get_player().Totem_mas();

    //buscar magia
    magia = this.transform.Find("Magia").gameObject;
    //buscar particulas
    Particula_magia[] magias = this.transform.GetComponentsInChildren<Particula_magia>();
    // The particles are given the main camera's transform.
    Transform cam = Camera.main.transform;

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
    // Moves the collider 200 units up so it stops taking hits during the 0.2 s before destruction.
    bc.center = new Vector3(bc.center.x, bc.center.y + 200, bc.center.z);
    //instanciar totem
    GameObject nuevo = player.Nuevo_totem();
    nuevo.transform.position = this.transform.position;
    Humo h = nuevo.transform.Find("Humo").GetComponent<Humo>();
    h.Activar(true);
    super.Cambio_totem(this, h);
    Destroy(this.gameObject, 0.2f);
  }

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
      // Gains 5 every 4 seconds and stops at 100; starting from 60 that takes 8 ticks, or 32
      // seconds.
      yield return new WaitForSeconds(4);
      Set_vida_max(Get_valor() + 5);
      if (Get_valor() >= 100) {
        Set_vida_max(100);
        StopCoroutine(Recargar_vida());
        this.recargando = false;
        Desactivar_barra();
        magia.SetActive(false);
      }
      Actualizar_barra();

    }
  }

  public override void Cambiar_rotatacion ()
  {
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
  protected override void Restar_vida (int xdano)
  {
    // Integer division halves damage rounding down: 9 becomes 4 and 1 becomes 0.
    this.valor -= xdano/2;
  }
}
