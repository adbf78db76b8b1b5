/*
 * A camera-facing particle that, after Iniciar, climbs one unit per second from its parent's
 * height and wraps back down once it is more than two units up, giving a loop of about two
 * seconds. Mostrar pauses or resumes that motion and leaves the renderer as it is.
 */
using UnityEngine;

public class Particula_magia : MonoBehaviour
{
    bool activo;
    private float vel;
    private float punto_bajo;
    private float punto_alto;
    private Transform t_cam;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (activo == true)
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + Time.deltaTime, this.transform.position.z);
            // Aims the forward axis along the camera's back direction, with the camera's down as
            // up, so the particle stays turned toward the view.
            this.transform.LookAt(this.transform.position + t_cam.rotation * Vector3.back, t_cam.rotation * Vector3.down);

            if (this.transform.position.y > punto_alto)
            {
                this.transform.position = new Vector3(this.transform.position.x, punto_bajo, this.transform.position.z);
            }
        }

    }

    public void Iniciar(Transform xt)
    {
        // Needs a parent, and reads the parent's height only at this call, so later parent
        // movement does not shift the range.
        punto_bajo = this.transform.parent.position.y;
        punto_alto = punto_bajo + 2.0f;
        t_cam = xt;
        activo = true;

        this.GetComponent<MeshRenderer>().enabled = true;
    }

    public void Mostrar(bool xactivo)
    {
        activo = xactivo;
    }
}
