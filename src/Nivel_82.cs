/*
 * Runs level 82 as a variant of the basic level script. Start collects tagged waypoints by orden,
 * and FixedUpdate flies the main camera through them and back to its start. On arrival it sets the
 * far clip plane to 200, shows the buttons and destroys the waypoints. It also places the enemy
 * side's random and fixed objects, fills four corner cells with vacio when asked for id 2, and
 * starts only the AI when the level begins.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nivel_82 : Nivel{//Extiende de Nivel

	//ID 82
	private bool script_ini;

	/// <summary>
	/// Sorted waypoints; the flight uses the first four, so fewer than four cannot complete it.
	/// </summary>
	private List<Punto_camara> puntos_despla;
	private Transform camara;
	private Vector3 origen_camara;
	private Quaternion rot_cam;
	public Transform barco;

	/// <summary>
	/// Flight step 0 to 4; each case sets the next punto_a before incrementing.
	/// </summary>
	private int e_s;
	private Vector3 punto_a;
	void Start(){//Iniciar

		Inicio();//Empezar datos

		script_ini=true;

		GameObject[] copia=GameObject.FindGameObjectsWithTag("Agua_basica");
		puntos_despla=new List<Punto_camara>();

		// For each rank a+1, every point whose orden matches is appended, so equal ranks are kept
		// and ranks beyond Length are ignored.
		for(int a=0;a<copia.Length;a++){
			for(int b=0;b<copia.Length;b++){
				if(copia[b].GetComponent<Punto_camara>().orden==a+1){
					puntos_despla.Add(copia[b].GetComponent<Punto_camara>());
				}
			}
		}

		camara=Camera.main.transform;
		origen_camara=camara.transform.position;
		rot_cam=camara.transform.rotation;

		e_s=0;
	}


	void FixedUpdate(){//Fisica
		if(script_ini){
			switch(e_s){
			case 0:
				camara.transform.position=puntos_despla[0].transform.position;
				camara.LookAt(barco.position);
				e_s++;
				punto_a=puntos_despla[1].transform.position;
				break;
				
			case 1:
				// Fraction divided by the remaining distance: with 2 units left and a 0.02 s step,
				// t = 0.16/2 = 0.08. The step ends under 0.5 units.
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
				// Fourth-waypoint leg: the camera eases its rotation toward its direction of
				// travel instead of looking at the ship.
				camara.transform.position=Vector3.Slerp(camara.transform.position,punto_a,Time.deltaTime*12f/Vector3.Distance(camara.transform.position,punto_a));
				camara.transform.rotation=Quaternion.Slerp(camara.transform.rotation,Quaternion.LookRotation(punto_a-camara.transform.position),Time.deltaTime);
				if(Vector3.Distance(camara.transform.position,punto_a)<0.5f){
					punto_a=origen_camara;
					e_s++;
				}
				break;
				
			case 4:
				camara.transform.position=Vector3.Slerp(camara.transform.position,punto_a,Time.deltaTime*16f/Vector3.Distance(camara.transform.position,punto_a));
				camara.transform.rotation=Quaternion.Slerp(camara.transform.rotation,rot_cam,Time.deltaTime*1.3f);
				// Repeated on every physics step until arrival.
				GetComponent<Interfaz>().Iniciar_ini_mov(true);
				
				// Final threshold is 0.2, tighter than the 0.5 of earlier legs. On arrival the
				// rotation snaps to rot_cam, the far clip becomes 200, the buttons show and the
				// waypoints are destroyed last to first.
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
		// Uniform pick among six kinds; a kind whose d_ threshold exceeds xdin leaves obj_random
		// null and the call returns 0.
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

		return 0;
	}

	public override void Iniciar_objetos_enemigo() {//Inicializar los objetos en las posiciones deseadas para los enemigos
		// Opening layout, all on superficie_enemigo[0], with fixed coordinates for each object.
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
		// Reports 8, the same number Nivel_8 returns.
		return 8;
	}

	public override void Llenar_espacios(byte xid,Inter_superficie xsup) {
		// Only id 2 is handled: vacio goes into the four corner cells (0,0), (0,2), (2,0) and
		// (2,2) of xsup; other ids leave xsup untouched.
		if(xid==2){
			xsup.Colocar_vacio(0,2,vacio);
			xsup.Colocar_vacio(2,2,vacio);
			xsup.Colocar_vacio(0,0,vacio);
			xsup.Colocar_vacio(2,0,vacio);
		}
	}

	public override void Empezar_nivel() {
		// Starts the AI only; no rain or other effect is triggered here.
		ia.Empezar_nivel();
	}
}
