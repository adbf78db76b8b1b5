/*
 * Once activated, turns toward the camera every frame and rises a third of a unit per second,
 * looping back below its ceiling.
 */
using UnityEngine;

public class Vapor : MonoBehaviour {

	Transform t_cam;//referencia a la camara para sacar rotacion
	bool activo;
	float altura;
	private Vector3 pos;

	void Start(){

	}

	void Update(){
		if (activo) {
			transform.LookAt(t_cam.position, -Vector3.left);
            pos.y+=(Time.deltaTime/3f);
			if(pos.y > altura){
                // With xalt 2 the ceiling is 3.1, so passing it resets y to 2.3.
                pos.y = altura-0.8f;
			}
			transform.position = pos;
		}
	}

	public void Activar_vapor(Transform x_cam, float xalt){
		t_cam = x_cam;
		activo = true;
        altura = xalt+1.1f;
        pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        GetComponent<MeshRenderer>().enabled = true;
	}
}
