/*
 * A short dust burst. Activar_Polvo stores the camera and shows the mesh. Each later Activar then
 * grows the effect from scale 10 at 100 units per second for 0.18 s while it faces the camera,
 * after which it shrinks to zero and resets.
 */
using UnityEngine;

public class Polvo : MonoBehaviour
{
    private bool activo;
    private Vector3 pos;
    private float tiempo;
    private Transform t_cam;
    private float rot;
    private Vector3 escala;

    // Start is called before the first frame update
    void Start()
    {
        pos = new Vector3(0.0f, 1.0f, 0.0f);
        rot = 10.0f;
        escala = new Vector3(10.0f, 10.0f, 10.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (activo == true)
        {
            rot += Time.deltaTime * 100;
            escala.Set(rot, rot, rot);
            this.transform.localScale = escala;
            this.transform.LookAt(t_cam.position, -Vector3.left);

            // By the end, rot has reached about 10 + 0.18 × 100 = 28, depending on frame timing.
            if (tiempo + 0.18f < Time.time)
            {
                activo = false;
                this.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                rot = 10.0f;
            }
        }
    }

    public void Activar_Polvo(Transform x_cam)
    {
        t_cam = x_cam;
        
        this.GetComponent<MeshRenderer>().enabled = true;
    }

    public void Activar(){
        activo = true;
        tiempo = Time.time;
    }
}
