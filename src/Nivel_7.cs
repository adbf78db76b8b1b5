/*
 * Runs level 7. On start it gathers the tagged camera waypoints in orden order. FixedUpdate then
 * flies the main camera through four of them and back to its starting pose, shows the buttons and
 * destroys the waypoints. Meanwhile a coroutine cycles four thunder clips and flashes a light, and
 * OnGUI covers the screen with a rain texture. Colocar_random and Iniciar_objetos_enemigo supply
 * the enemy side's random and fixed placements, and Empezar_nivel starts the AI and shows the
 * enemy camera's rain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Nivel_7 : Nivel {//Extiende de Nivel

	//ID 7
	private bool script_ini;

	/// <summary>
	/// Waypoints sorted by their orden value; the flight reads indices 0 to 3, so at least four
	/// must exist.
	/// </summary>
	private List<Punto_camara> puntos_despla;
	private Transform camara;
	/// <summary>
	/// Pose of the main camera at Start; the flight returns here and snaps to rot_cam at the end.
	/// </summary>
	private Vector3 origen_camara;
	private Quaternion rot_cam;
	public Transform barco;

	/// <summary>
	/// Step of the camera flight, 0 to 4; it only ever increases.
	/// </summary>
	private int e_s;
	private Vector3 punto_a;
	public Texture lluvia;

	//Audios truenos
	public AudioClip trueno_1,trueno_2,trueno_3,trueno_4;
	/// <summary>
	/// Seconds to wait before the next thunder, redrawn in the range 5 to 10 after each one.
	/// </summary>
	private float tiempo_trueno;
	/// <summary>
	/// Which clip plays next, cycling 1, 2, 3, 4, 1.
	/// </summary>
	private byte id_trueno;
	public Light rayo;
	void Start(){//Iniciar

		Inicio();//Empezar datos

		script_ini=true;

		GameObject[] copia=GameObject.FindGameObjectsWithTag("Agua_basica");
		puntos_despla=new List<Punto_camara>();

		// Sort by orden: for each rank a+1 the inner loop adds every point with that value.
		// Repeated orden values are all added in array order, and values outside 1..Length are
		// dropped. Every tagged object needs a Punto_camara, because GetComponent's result is used
		// directly.
		for(int a=0;a<copia.Length;a++){
			for(int b=0;b<copia.Length;b++){
				if(copia[b].GetComponent<Punto_camara>().orden==a+1){
					puntos_despla.Add(copia[b].GetComponent<Punto_camara>());
				}
			}
		}

		camara=Camera.main.transform;
		// Captured before any movement so the flight can end where the scene placed the camera.
		origen_camara=camara.transform.position;
		rot_cam=camara.transform.rotation;

		e_s=0;

		//Inicializar audios truenos
		tiempo_trueno=Random.Range(5f,10f);
		id_trueno=1;
		StartCoroutine(Truenos());
	}

	/// <summary>
	/// Endless loop: wait, play the current clip, draw the next delay, light rayo at intensity 8
	/// for one second, then advance the clip. Because the lit second follows the wait, thunders
	/// come 6 to 11 seconds apart.
	/// </summary>
	IEnumerator Truenos(){
		while(true){
			yield return new WaitForSeconds(tiempo_trueno);
			switch(id_trueno){
			case 1:
				mi_audio.clip=trueno_1;
				mi_audio.Play();
				tiempo_trueno=Random.Range(5f,10f);
				rayo.intensity=8f;
				yield return new WaitForSeconds(1);
				rayo.intensity=0f;
				break;
		
			case 2:
				mi_audio.clip=trueno_2;
				mi_audio.Play();
				tiempo_trueno=Random.Range(5f,10f);
				rayo.intensity=8f;
				yield return new WaitForSeconds(1);
				rayo.intensity=0f;
				break;

			case 3:
				mi_audio.clip=trueno_3;
				mi_audio.Play();
				tiempo_trueno=Random.Range(5f,10f);
				rayo.intensity=8f;
				yield return new WaitForSeconds(1);
				rayo.intensity=0f;
				break;

			case 4:
				mi_audio.clip=trueno_4;
				mi_audio.Play();
				tiempo_trueno=Random.Range(5f,10f);
				rayo.intensity=8f;
				yield return new WaitForSeconds(1);
				rayo.intensity=0f;
				break;
			}
			id_trueno++;
			if(id_trueno>4){
				id_trueno=1;
			}
		}
	}

	void FixedUpdate(){//Fisica
		if(script_ini){
			switch(e_s){
			case 0:
				// Step 0 lasts one physics step: it jumps to the first waypoint facing the ship
				// and targets the second.
				camara.transform.position=puntos_despla[0].transform.position;
				camara.LookAt(barco.position);
				e_s++;
				punto_a=puntos_despla[1].transform.position;
				break;

			case 1:
				// The Slerp fraction is divided by the remaining distance. With a 0.02 s step and
				// 4 units left, t = 0.02*8/4 = 0.04. The step ends once the camera is within 0.5
				// units.
				camara.transform.position=Vector3.Slerp(camara.transform.position,punto_a,Time.deltaTime*8f/Vector3.Distance(camara.transform.position,punto_a));
				camara.LookAt(barco.position);

				if(Vector3.Distance(camara.transform.position,punto_a)<0.5f){
					punto_a=puntos_despla[2].transform.position;
					e_s++;
				}
				break;

			case 2:
				camara.transform.position=Vector3.Slerp(camara.transform.position,punto_a,Time.deltaTime*8f/Vector3.Distance(camara.transform.position,punto_a));
				camara.LookAt(barco.position);

				if(Vector3.Distance(camara.transform.position,punto_a)<0.5f){
					punto_a=puntos_despla[3].transform.position;
					e_s++;
				}
				break;

			case 3:
				// Faster leg to the fourth waypoint; the camera turns toward where it is heading
				// instead of tracking the ship.
				camara.transform.position=Vector3.Slerp(camara.transform.position,punto_a,Time.deltaTime*12f/Vector3.Distance(camara.transform.position,punto_a));
				camara.transform.rotation=Quaternion.Slerp(camara.transform.rotation,Quaternion.LookRotation(punto_a-camara.transform.position),Time.deltaTime);
				if(Vector3.Distance(camara.transform.position,punto_a)<0.5f){
					punto_a=origen_camara;
					e_s++;
				}
				break;

			case 4:
				// Return leg to origen_camara while easing back to rot_cam; Iniciar_ini_mov(true)
				// is called on every step of this leg.
				camara.transform.position=Vector3.Slerp(camara.transform.position,punto_a,Time.deltaTime*16f/Vector3.Distance(camara.transform.position,punto_a));
				camara.transform.rotation=Quaternion.Slerp(camara.transform.rotation,rot_cam,Time.deltaTime*1.3f);
				GetComponent<Interfaz>().Iniciar_ini_mov(true);

				// Tighter 0.2 threshold. On arrival the rotation snaps to rot_cam, the far clip
				// plane becomes 200, the buttons appear and the waypoints are destroyed from last
				// to first. After that, script_ini keeps FixedUpdate idle.
				if(Vector3.Distance(camara.transform.position,punto_a)<0.2f){
					script_ini=false;
					camara.transform.rotation=rot_cam;
					Camera.main.farClipPlane=200f;
					GetComponent<Interfaz>().Mostrar_botones(true);

					//Destruir puntos de desplazamiento
					for(int a=puntos_despla.Count-1;a>-1;a--){
						Destroy(puntos_despla[a].gameObject);
					}

				}
				break;
			}
			
			
		}
	}

	public override int Colocar_random(int xdin) {
		// Picks one of six enemy kinds with equal chance; the kind is only used if xdin reaches
		// its d_ threshold, and the target surface is drawn at random from superficie_enemigo.
		int temp=Random.Range(0,6);
		obj_random=null;
		switch(temp){
		case 0:
			if(xdin>=d_catapulta){//Si alcanza
				obj_random=catapulta_ene;
			}
			break;

		case 1:
			if(xdin>=d_chef){//Si alcanza
				obj_random=chef_ene;
			}
			break;
		
		case 2:
			if(xdin>=d_metralleta){//Si alcanza
				obj_random=metralleta;
			}
			break;
		
		case 3:
			if(xdin>=d_minero){//Si alcanza
				obj_random=minero_ene;
			}
			break;
		
		case 4:
			if(xdin>=d_resortera){//Si alcanza
				obj_random=resortera_ene;
			}
			break;
		
		case 5:
			if(xdin>=d_soldado){//Si alcanza
				obj_random=soldado_ene;
			}
			break;
		default:
			print("Error 'Colocar_random' 1");
			break;
		}

		//Comprobar si no es null y si hay espacio para el objeto en la superficie
		if(obj_random!=null && superficie_enemigo[Random.Range(0,superficie_enemigo.Length)].Agregar_objeto_random(obj_random)){
			//Retornar valor a restar
			switch(temp){
			case 0:
				return e_catapulta;
			case 1:
				return e_chef;
			case 2:
				return e_metralleta;
			case 3:
				return e_minero;
			case 4:
				return e_resortera;
			case 5:
				return e_soldado;
			default:
				print("Error 'Colocar_random' 2");
				return 0;
			}
		}

		// Reached when the kind needed more than xdin or the chosen surface refused it; 0 means
		// nothing was placed.
		return 0;
	}

	public override void Iniciar_objetos_enemigo() {//Inicializar los objetos en las posiciones deseadas para los enemigos
		// Fixed opening layout on the first enemy surface: the totem plus seven objects at set
		// coordinates, with metralleta and chef_ene placed twice each.
		superficie_enemigo[0].Colocar_objeto(Instantiate(totem_1),0,0);

		superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta),1,0);
		superficie_enemigo[0].Colocar_objeto(Instantiate(catapulta_ene),2,0);
		superficie_enemigo[0].Colocar_objeto(Instantiate(resortera_ene),3,0);

		superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene),0,1);
		superficie_enemigo[0].Colocar_objeto(Instantiate(metralleta),1,2);
		superficie_enemigo[0].Colocar_objeto(Instantiate(chef_ene),2,1);
		superficie_enemigo[0].Colocar_objeto(Instantiate(minero_ene),3,2);
	}

	public override int Num_nivel() {
		return 7;
	}

	void OnGUI(){
		// Runs on every GUI event, so the rain texture covers the whole screen for the life of the
		// level.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),lluvia);
	}

	public override void Empezar_nivel() {
		ia.Empezar_nivel();
		// Looks up the child by path on each call; it must exist and carry a Lluvia component.
		Lluvia carga=GameObject.Find("Camera Enemigo/Lluvia_ene").GetComponent<Lluvia>();
		carga.Visializar_lluvia();
	}
}
