/*
 * Drives one soldier through a phase machine (fase) ticked in Update: a parabolic flight carried
 * by its bird, melee against a target picked by its detector, a walk back to its start point, and
 * a fall into the sea. Inicio must run first, since it wires the bird, club, detector, body
 * collider helper and shadow object that later calls use. Attacks start through Accion or
 * Ataque_IA, and the bird then calls Desplazamiento to begin the flight. Landing is decided either
 * by the flight timer in Update or by surface tags in Trigger_enter. Readiness to attack returns
 * only after a ten-second wait once the soldier is back home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//enum de fases
  //0 nada
  //1 desplazamiento
  //2 ataque
  //3 volver
  //4 cayendo mar
  //5 golpeado en el mar
public class Soldado : Objeto, Viajables
{
  private Animation animacion;
  private Ave ave;
  private Vector3 punto_destino;
  private int pcx, pcc; //pos de los cuadrados objetivos
  private Vector3 punto_origen;
  /// <summary>
  /// During phase 1 it holds the flight parameter, from 0 to about 1.1; in phases 4 and 5 it holds
  /// the water height set by Contacto_Agua instead.
  /// </summary>
  private float tiempo; //info del tiempo
  private Garrote garrote; //arma del soldado
  private GameObject frasada; //la sombra del soldado
  private Deteccion_soldados detector; //area de deteccion
  private Objeto obj_objetivo; //objetivo a atacar
  private Complemento_soldado comp; //para que el soldado tenga un collider caerse

  //ataque al enemigo
  private Inter_superficie super_ene;
  /// <summary>
  /// Cell coordinates on super_ene that this soldier has reserved; they are set to -1 when none is
  /// held.
  /// </summary>
  private int ene_mcx;
  private int ene_mcc;
  //posicion inicial
  private Quaternion rot_inicio;
  //estado
  private int fase;
  private bool muerto;
  /// <summary>
  /// False from launch until Espera_ataque finishes; Accion and Pronto_ataque refuse while it is
  /// false, and it picks "Idle_preparado" over "idle".
  /// </summary>
  private bool listo_atacar;
  //sonidos
  public AudioClip disparo;
  public AudioClip grito;

  private AudioSource audio_propio;

  void Start ()
  {
  }

  void Update ()
  {
    //Si no esta muerto
    if (muerto == false)
    {
      switch (fase)
      {
        //desplazarse a cuadrado enemigo
        case 1:
          // tiempo grows by deltaTime/6, so t reaches 1 after about six seconds; for level points
          // the height added is (1 - (2t-1)^2)*15, which gives 0 at t=0, 15 at t=0.5 and 0 at t=1.
          Mover_objeto(SampleParabola(punto_origen, punto_destino, 15, tiempo += Time.deltaTime/6));

          // Fallback landing when no surface trigger fired: past 1.1 (about 6.6 s) it lands on the
          // enemy if a target surface is still set, otherwise it returns home.
          if (tiempo > 1.1f){
            if (super_ene != null){
              Llega_a_enemigo();
            } else{
              Volver_a_casa();
            }
          }
        break;

        //va a atacar al objeto designado
        case 2:
          // Closes in until within 2 units, then starts the attack clip only when it is not
          // already playing and arms the club; walking disarms it. When the target stops being
          // attackable and is neither displaced nor flying to an enemy, the detector is asked for
          // a new one.
          if (obj_objetivo.Atacable()){
            if (Vector3.Distance(this.transform.position, obj_objetivo.transform.position) < 2f){
              this.transform.LookAt(obj_objetivo.transform.position);
              if (!animacion.IsPlaying("atacar")){
                this.audio_propio.clip = disparo;
                this.audio_propio.Play();
                this.animacion.Play("atacar");
                this.garrote.Set_atacando(true);
              }
            } else{
              this.transform.LookAt(obj_objetivo.transform.position);
              if (!animacion.IsPlaying("caminar")){
                this.animacion.Play("caminar");
                this.garrote.Set_atacando(false);
              }
              // Lerp by deltaTime/2 covers a fraction of the remaining gap each frame, so the
              // approach slows near the target.
              Mover_objeto(Vector3.Lerp(this.transform.position, obj_objetivo.transform.position, Time.deltaTime/2));
            }
          }else if (!obj_objetivo.Desplazado() && !obj_objetivo.Viajando_a_enemigo())
          {
            detector.Nuevo_enemigo();
          }
        break;

        //volviendo a casa
        case 3:
          if (!animacion.IsPlaying("caminar")){
            this.animacion.Play("caminar");
            this.transform.LookAt(punto_origen);
          }
          Mover_objeto(Vector3.Lerp(this.transform.position, punto_origen, Time.deltaTime/2));
          // Within 1.5 units it snaps to the exact origin and restores the starting rotation,
          // ending in phase 0.
          if (Vector3.Distance(this.transform.position, punto_origen) < 1.5f){
            if (listo_atacar)
            {
              animacion.Play("Idle_preparado");
            }else{
              animacion.Play("idle");
            }
            this.Mover_objeto(punto_origen);
            this.transform.rotation = rot_inicio;
            fase = 0;
          }
        break;

        //warp gate -> cayda
        case 4:
          // Sinks 35 units per second; tiempo stays at -99999 until Contacto_Agua sets the water
          // height, so the fall continues until then.
          this.transform.Translate(Vector3.down * Time.deltaTime*35);
          if (!animacion.IsPlaying("volando"))
          {
            animacion.Play("volando");
          }

          // Clamps onto the water height and switches to phase 5, where "atacado" keeps looping.
          if (this.transform.position.y <= tiempo)
          {
            this.transform.position = new Vector3(this.transform.position.x, tiempo, this.transform.position.z);
            animacion.Play("atacado");
            fase = 5;
          }
        break;
      //golpeado
        case 5:
          if (!animacion.IsPlaying("atacado"))
          {
            animacion.Play("atacado");
          }
        break;
      }
    }
  }

  public override void Inicio (bool xband, int xcc, int xcx)
  {
    // The rotation is saved before anything else so that later returns home can restore it.
    rot_inicio = this.transform.rotation;
    base.Inicio(xband, xcc, xcx);
    ave = this.transform.Find("ave").GetComponent<Ave>();
    ave.Recibir_soldado(this);
    garrote = this.transform.GetComponentInChildren<Garrote>();
    garrote.Set_soldado(this, xband);
    // The spawn position becomes the home point for phase 3 and the start of the flight.
    punto_origen = this.transform.position;

    //se crea la frasada
    frasada = (GameObject) Instantiate(Resources.Load("Modelos/Frasada", typeof(GameObject)));
    frasada.transform.position = this.transform.position;

    //get de animated
    animacion = this.GetComponent<Animation>();
    garrote = this.transform.GetComponentInChildren<Garrote>();

    //vida

    Set_vida_max(100);

    //sonido
    audio_propio = this.GetComponent<AudioSource>();

    //detecta enemigos
    detector = this.transform.Find("Deteccion_soldados").GetComponent<Deteccion_soldados>();
    detector.enabled = true;
    detector.Set_soldado(this);
    comp = this.transform.Find("Armature/cuerpo").GetComponent<Complemento_soldado>();
    comp.Set_soldado(this);
    // Energy cost of one attack, passed to player.Nuevo_ataque in Accion.
    Set_ene_const(50);
    listo_atacar = true;
    // On its own animation layer, "atacado" keeps playing when idle clips are started on the base
    // layer afterwards, as Mi_golpeado does.
    animacion["atacado"].layer = 3;

  }


  void Cargar ()
  {
  }

  public override bool Accion ()
  {
    // Starts an attack only if none is pending, the soldier is ready and the player accepts the
    // cost; otherwise it returns false and changes nothing.
    if (mov_ataque == false && listo_atacar && player.Nuevo_ataque(Get_ene_const()))
    {
      this.animacion.Play("preparado");
      this.mov_ataque = true;
      player.Atacar(this);
      return true;
    }
    else return false;
  }

  public override bool Atacable ()
  {
    //inconsciente
    if (Get_valor() > 0 && fase != 1)
    {
      return true;
    }
    else return false;
  }
  /// <summary>
  /// Counterpart of Atacable: a live soldier counts for Atacable only when not in flight (phase 1),
  /// and for Atacable_resortera only during it.
  /// </summary>
  public bool Atacable_resortera ()
  {
    //inconsciente
    if (Get_valor() > 0 && fase == 1)
    {
      return true;
    }
    else return false;
  }

 /// <summary>
 /// Stores the target cell, surface and landing point; the flight itself begins later, when
 /// Desplazamiento is called.
 /// </summary>
 public override void Punto_ataque (Vector3 xpunto, int id_super, int xcc, int xcx, Inter_superficie xsuper)
 {
   this.ene_mcc = xcc;
   this.ene_mcx = xcx;
   this.super_ene = xsuper;
   this.punto_destino = xpunto;
 }

 /// <summary>
 /// Clears the pending flag set in Accion, sends the bird off, and keeps the soldier unready until
 /// Espera_ataque.
 /// </summary>
 public override void Atacar ()
 {
   this.mov_ataque = false;
   ave.Desplazarse_soldado();
   listo_atacar = false;
 }
 public override bool Desplazado(){
   return true;
 }

 /// <summary>
 /// Reports the shadow's position rather than the soldier's own transform.
 /// </summary>
 public override Vector3 My_posicion ()
 {
   return frasada.transform.position;
 }

 public override byte Valor_rival ()
 {
   return 5;
 }
 /// <summary>
 /// Reacts only while idle in phase 0; "atacado" plays on its higher layer and the idle clip then
 /// resumes below it.
 /// </summary>
 public override void Mi_golpeado ()
 {
   if (fase == 0)
   {
     animacion.Play("atacado");
     if (listo_atacar)
     {
       animacion.Play("Idle_preparado");
     }else{
       animacion.Play("idle");
     }
   }
 }
 //si llega al objetivo o no tiene estamina
 public override void Cancelar_atacar ()
 {
   // Releases the reserved cell before the coordinates reset to -1, so the surface does not keep
   // it occupied.
   if (super_ene != null)
   {
     super_ene.Limpiar_soldado(this.ene_mcc, this.ene_mcx);
   }
   this.mov_ataque = false;
   ene_mcc = -1;
   ene_mcx = -1;
   this.super_ene = null;

   if (!muerto)
   {
     if (listo_atacar)
     {
       animacion.Play("Idle_preparado");
     }else{
       animacion.Play("idle");
     }
   }


 }
  public override void Cambiar_rotatacion ()
  {
    this.transform.rotation = Quaternion.Euler(0, 270, 0);
  }



  public override void Mi_caida ()
  {
    // Only an attack still pending launch is reported to the player through Restar_ene.
    if (mov_ataque)
    {
      this.Get_player().Restar_ene(true, this);
    }
    ave.Soldado_muerto();

    animacion.Stop();
    animacion.Play("inconciencia");
    // Then frees the cell, disarms the club, and removes the soldier and its shadow after 3
    // seconds; muerto stops Update and most callbacks.
    comp.Mover_collider();
    if (super_ene != null)
    {
      super_ene.Limpiar_soldado(ene_mcc, ene_mcx);
    }
    muerto = true;
    garrote.Set_atacando(false);

    //eliminar gameobject
    Destroy(frasada.gameObject, 3);
    Destroy(this.gameObject, 3);
  }

  /// <summary>
  /// Sea death: the same collapse as Mi_caida but with a scream, no bird or cell cleanup, and
  /// removal after 1 second.
  /// </summary>
  public void Muerto_tiburon ()
  {
    animacion.Stop();
    animacion.Play("inconciencia");
    audio_propio.clip = grito;
    audio_propio.Play();
    comp.Mover_collider();
    this.muerto = true;
    Destroy(frasada.gameObject, 1);
    Destroy(this.gameObject, 1);
  }
  public override bool Pronto_ataque ()
  {
    if (mov_ataque == false && listo_atacar)
    {
      return true;
    }
    else return false;
  }
  public override void Ataque_IA(Datos_ataque xda)
  {
    // AI path: does the work of Punto_ataque and Atacar in one call, taking the target from xda.
    this.ene_mcc = xda.cc;
    this.ene_mcx = xda.cx;
    this.super_ene = xda.super;
    this.punto_destino = xda.punto;
    if (!muerto)
    {
      animacion.Play("preparado");
    }
    this.mov_ataque = false;
    // As in Atacar: not ready again until its wait at home.
    listo_atacar = false;
    ave.Desplazarse_soldado();
  }
  public override void Inicio_enemigo (bool xband, Inter_superficie xis, int xcc, int xcx, Vector3 xv)
  {
    // Places the soldier at xv and turns it to 270 degrees before running initialisation.
    Posicion(xv);
    this.Cambiar_rotatacion();
    this.Inicio(xband, xis, xcc, xcx);
  }
  public override bool Viajando_a_enemigo(){
    return ave.Estado_anim() == 1;
  }

  private void Mover_objeto (Vector3 xp)
  {
    this.transform.position = xp;
  }

  //recibe el objeto que debe atacar, indicando que ya no hay nada
  public Objeto Recibir_enemigo (Objeto xobj)
  {
    if (!muerto)
    {
      // A null target means the detector found nothing. With the bird in state 0 or 3 the soldier
      // walks home (phase 3), otherwise it waits ready in phase 0; during flight the phase is
      // kept.
      if (xobj == null) {
        if (ave.Estado_anim() == 0 || ave.Estado_anim() == 3)
        {
          if (fase != 1)
          {
            animacion.Play("idle");
            fase = 3;
          }
        }else{
          if (fase != 1)
          {
            animacion.Play("Idle_preparado");
            fase = 0;
          }
        }
        obj_objetivo = null;
        return null;
      }else{
        // A new target is accepted only when the soldier is not flying; during flight the caller
        // gets null and obj_objetivo stays unchanged.
        if (fase != 1)
        {
          obj_objetivo = xobj;
          fase = 2;
          return obj_objetivo;
        }
      }
    }
    return null;

  }

  public void Desplazamiento ()
  {
    // Starts the flight; resetting tiempo restarts the parabola at punto_origen.
    fase = 1;
    tiempo = 0;
  }

  public void preparado_volver ()
  {
    if (!muerto)
    {
      animacion.Play("preparado");
      // Swaps the ends so the next phase 1 flight runs from the current position back to the old
      // origin, facing 90 or 270 degrees depending on the side.
      punto_destino = punto_origen;
      punto_origen = this.transform.position;
      if (this.Get_bando())
      {
        this.transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x, 90 , this.transform.rotation.eulerAngles.z);
      }else{
        this.transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x, 270 , this.transform.rotation.eulerAngles.z);
      }

      fase = 1;
      tiempo = 0;
    }
  }

  //comprobacion de la llegada
  public void Trigger_enter (Collider other)
  {
    //llega a enemigo
    if (fase == 1)
    {
      // tiempo above 0.85 ignores surfaces touched early in the flight. Which tag means arrival
      // depends on the side: for bando true "Superficie" is the enemy and "Superficie_enemigo" is
      // home, and the reverse holds for false.
      if (other.gameObject.tag == "Superficie_enemigo" && tiempo > 0.85f)
      {
        if (this.Get_bando())
        {
          Volver_a_casa();
        }else{
          Llega_a_enemigo();
        }
      }
      //llega al origen sano y salvo favor
      else if (other.gameObject.tag == "Superficie" && tiempo > 0.85f)
      {
        if (this.Get_bando())
        {
          Llega_a_enemigo();
        }else{
          Volver_a_casa();
        }
      }
      //IA
      else if (other.gameObject.tag == "Proyectil")
      {
        Proyectil proy = other.transform.GetComponent<Proyectil>();
        // Only enemy projectiles over water can knock it down, and then with a one in five chance,
        // since Random.Range(1, 6) returns an integer from 1 to 5.
        if (proy.Get_bando() != this.Get_bando() && player.Soldado_sobre_Agua(this.transform.position) && Random.Range(1, 6) == 1)
        {
          //desactiva deteccion
          fase = 4;
          // Value far below any water, so the phase 4 fall runs until Contacto_Agua supplies the
          // real height.
          tiempo = - 99999f;
          detector.gameObject.SetActive(false);
          ave.Subir_desaparecer();
          animacion.Play("volando");
        }

      }
    }
    else if (fase == 2 && other.gameObject.tag == "Soldado")
    {
      Soldado bal = other.transform.GetComponent<Soldado>();

      if (bal != null && bal.Get_bando() == this.Get_bando())
      {
        //desplaza para que no se cruce
        if (!garrote.Get_atacando())
        {
          // While the club is not swinging, moves by a step of 0.32 minus half the gap to the
          // other ally; for example, a gap of 0.4 gives a step of 0.12.
          Mover_objeto(Vector3.MoveTowards(this.transform.position, bal.transform.position, 0.32f - Vector3.Distance(this.transform.position, bal.transform.position) / 2));
        }


        // When two allies line up along x with nearly equal z, each sidesteps 1.3 on z in opposite
        // directions, chosen by which one has the larger x; the else branch does the same on x for
        // a line along z.
        if (Mathf.Abs(this.transform.position.x - bal.transform.position.x) > 0.1f)
        {
          if (Mathf.Abs(this.transform.position.z - bal.transform.position.z) < 0.02f)
          {
            if (this.transform.position.x > bal.transform.position.x)
            {
              Mover_objeto(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 1.3f));
            }else{
              Mover_objeto(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 1.3f));
            }
          }

        }else if (Mathf.Abs(this.transform.position.z - bal.transform.position.z) > 0.1f)
        {
          if (Mathf.Abs(this.transform.position.x - bal.transform.position.x) < 0.02f)
          {
            if (this.transform.position.z > bal.transform.position.z)
            {
              Mover_objeto(new Vector3(this.transform.position.x + 1.3f, this.transform.position.y, this.transform.position.z));
            }else{
              Mover_objeto(new Vector3(this.transform.position.x - 1.3f, this.transform.position.y, this.transform.position.z));
            }
          }
        }
  		}
    }
    //si lo golpea un soldado de otro equipo y el objetivo actual no esta desplazado
    else if (other.tag == "Garrote" && obj_objetivo != null && !obj_objetivo.Desplazado())
    {
      // A hit from an enemy club makes that soldier the new target, unless the current target is
      // displaced, and the detector is told.
      Soldado nuevo_obj = other.transform.GetComponent<Garrote>().Get_soldado();
      if (nuevo_obj.Get_bando() != this.Get_bando())
      {
        obj_objetivo = nuevo_obj;
        fase = 2;
        detector.Objetivo_de_soldado(obj_objetivo);
      }

    }

    // Runs for every trigger, whichever branch above was taken.
    this.Para_trigger_enter(other);

  }

  //si llega al enemigo
  private void Llega_a_enemigo ()
  {
    // Snaps to the exact landing point, dismisses the bird and looks for a target; volver_isla
    // brings the bird back ten seconds later.
    this.Mover_objeto(punto_destino);
    ave.Subir_desaparecer();

    fase = 0;
    detector.Nuevo_enemigo();
    // The cell is released on landing, so other attackers can target it while this soldier fights;
    // it is released once, and the flight home is not taken for another landing.
    super_ene.Limpiar_soldado(ene_mcc, ene_mcx);
    super_ene = null;


    //restart time
    tiempo = 0;

    //apariscion ave
    Invoke("volver_isla", 10);
  }

  private void Volver_a_casa ()
  {
    // Home becomes the landing point, so later phase 3 walks lead back here.
    punto_origen = punto_destino;
    garrote.Set_atacando(false);
    Mover_objeto(punto_origen);
    this.transform.rotation = rot_inicio;
    super_ene = null;
    ave.Cambiar_rotacion();
    fase = 0;
    tiempo = 0;
    detector.Nuevo_enemigo();
    // The soldier stays unready for ten seconds; Espera_ataque then restores readiness and shows
    // the ready idle only if it is still in phase 0.
    StartCoroutine(Espera_ataque());

  }

  IEnumerator Espera_ataque ()
  {
    yield return new WaitForSeconds(10f);
    this.listo_atacar = true;

    if (fase == 0)
    {
      animacion.Play("Idle_preparado");
    }

  }

  //devuelve el ave
  void volver_isla ()
  {
    // Skipped if the soldier died in the meantime; the idle clip is not forced over an ongoing
    // attack.
    if (!muerto)
    {
      ave.Aparecer_bajar();
      if (!garrote.Get_atacando())
      {
        animacion.Play("Idle_preparado");
      }
    }
  }

  //cuando se cae la superficie enemiga
  public void Objeto_caido (int xcc, int xcx)
  {
      // A fallen surface object ends any swing, and a live soldier asks for a new target.
      garrote.Set_atacando(false);
      if (!muerto)
      {
        detector.Nuevo_enemigo();
      }
  }

  //para caida en el mar
  public void Contacto_Agua (float xt)
  {
    // Sets the water height that ends the phase 4 fall.
    this.tiempo = xt;
  }
  protected Vector3 SampleParabola(Vector3 start, Vector3 end, float height, float t)
  {
    // Maps t from 0..1 to -1..1 so the height term peaks at t = 0.5.
    float parabolicT = t * 2 - 1;

    if (Mathf.Abs(start.y - end.y) < 0.1f)
    {
      //start and end are roughly level, pretend they are - simpler solution with less steps
      Vector3 travelDirection = end - start;
      Vector3 result = start + t * travelDirection;
      result.y += (-parabolicT * parabolicT + 1) * height;
      return result;
    }
    else
    {
      //start and end are not level, gets more complicated
      Vector3 travelDirection = end - start;
      // For unequal heights the arc is pushed along a direction perpendicular to the straight path
      // within its vertical plane, with the sign flipped when the end is higher.
      Vector3 levelDirection = end - new Vector3(start.x, end.y, start.z);
      Vector3 right = Vector3.Cross(travelDirection, levelDirection);
      Vector3 up = Vector3.Cross(right, travelDirection);
      if (end.y > start.y)
       up = -up;

      Vector3 result = start + t * travelDirection;
      result += ((-parabolicT * parabolicT + 1) * height) * up.normalized;

      return result;
    }
  }
  public bool Atacable_piedra (){
    return true;
  }
}
