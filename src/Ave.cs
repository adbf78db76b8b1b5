/*
 * Moves a bird on an errand for one Soldado. It flies from a stored rest point to just above the
 * soldier, rises out of sight, comes back down onto the soldier and then flies back to rest.
 * Update steps through estado_anim 0 to 3, but only while mov is true. Each leg clears mov when it
 * arrives, so the next leg waits for a public call such as Subir_desaparecer, Aparecer_bajar or
 * Cambiar_rotacion to set it again. Recibir_soldado must run before legs 0 and 2, because they
 * read the soldier's position.
 */
using UnityEngine;

public class Ave : MonoBehaviour
{
    /// <summary>
    /// Rest point set by Guardar_punto; leg 3 flies back here and snaps onto it.
    /// </summary>
    private Vector3 punto_origen;
    /// <summary>
    /// Lerp factor per second for leg 3 only; legs 0 and 2 use 2. At 0.2 each frame closes only
    /// deltaTime*0.2 of the gap, so the return is slow and ends by snapping once within 3 units.
    /// </summary>
    private float speed;
    private bool mov;
    /// <summary>
    /// Baseline height for leg 1, which ends once the bird is more than 15 units above it.
    /// </summary>
    private float distancia;
    private byte estado_anim;
    private Soldado soldado;
    /// <summary>
    /// Copied from the soldier in Recibir_soldado; it picks the side offsets and the yaw used
    /// throughout.
    /// </summary>
    private bool bando;
    private Vector3 destino;

    void Start()
    {
        speed = 0.2f;
        estado_anim = 0;
        destino = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (mov)
        {
            switch (estado_anim)
            {
                case 0://mover al soldado

                    // Aims 0.25 to one side of the soldier (toward negative x when bando is true)
                    // and 1.8 above. Lerp moves a fixed share of the remaining gap each frame, so
                    // the bird slows near the end and needs the 0.2 tolerance to finish.
                    destino = new Vector3(soldado.transform.position.x + (bando ? -0.25f : 0.25f), soldado.transform.position.y + 1.8f, soldado.transform.position.z);
                    transform.position = Vector3.Lerp(transform.position, destino, Time.deltaTime * 2f);

                    if (Vector3.Distance(transform.position, destino) < 0.2f)
                    {
                        mov = false;
                        estado_anim++;
                        // Clearing mov parks the bird above the soldier until Subir_desaparecer or
                        // Soldado_muerto starts leg 1.
                        soldado.Desplazamiento();
                    }
                    break;

                case 1://va arriba

                    transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime * 5f, transform.position.z);

                    // Example: after Subir_desaparecer at y = 3, distancia is 3, so the bird
                    // climbs until y > 18, about 3 seconds at 5 units per second. After
                    // Soldado_muerto distancia is y + 50, so it climbs 65 units.
                    if (transform.position.y - distancia > 15)
                    {
                        estado_anim++;
                        mov = false;
                        // Deactivating stops Update, so leg 2 runs only after Aparecer_bajar
                        // reactivates the object.
                        gameObject.SetActive(false);
                    }
                    break;

                case 2://baja hacia el soldado
                    // Unlike leg 0 there is no side offset, and the looser 0.4 tolerance ends the
                    // descent.
                    destino = new Vector3(soldado.transform.position.x, soldado.transform.position.y + 1.8f, soldado.transform.position.z);
                    transform.position = Vector3.Lerp(transform.position, destino, Time.deltaTime * 2f);

                    if (Vector3.Distance(transform.position, destino) < 0.4f)
                    {
                        estado_anim++;
                        // Leg 3 waits for mov to be set again; the yaw set here points the bird
                        // for the flight back.
                        soldado.preparado_volver();
                        if (bando)
                        {
                            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 90, transform.rotation.eulerAngles.z);
                        }
                        else
                        {
                            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 270, transform.rotation.eulerAngles.z);
                        }
                        mov = false;
                    }

                    break;
                case 3://va atras
                    transform.position = Vector3.Lerp(transform.position, punto_origen, Time.deltaTime * speed);

                    if (Vector3.Distance(transform.position, punto_origen) < 3f)
                    {
                        // Snapping skips the long slow tail of the Lerp, and state 0 makes
                        // Ave_lista report ready again.
                        transform.position = punto_origen;
                        estado_anim = 0;
                        mov = false;
                        if (bando)
                        {
                            // At rest the yaw is the opposite of the flying yaw, which is 90 when
                            // bando is true.
                            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 270, transform.rotation.eulerAngles.z);
                        }
                        else
                        {
                            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 90, transform.rotation.eulerAngles.z);
                        }
                        gameObject.SetActive(false);
                    }
                    break;


            }
        }

    }

    public int Estado_anim()
    {
        return estado_anim;
    }
    /// <summary>
    /// True only while leg 2, the descent onto the soldier, is in progress.
    /// </summary>
    public bool Ave_desiendo()
    {
        if (estado_anim == 2 && mov)
        {
            return true;
        }
        return false;
    }
    public bool Ave_lista()
    {
        if (!mov && estado_anim == 0)
        {
            return true;
        }
        return false;
    }
    public void Cambiar_rotacion()
    {
        if (bando)
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 90, transform.rotation.eulerAngles.z);
        }
        else
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 270, transform.rotation.eulerAngles.z);
        }
        // Starts whichever leg estado_anim currently holds, with the flying yaw.
        mov = true;
    }//primera

    public void ver_ave()
    {
        gameObject.SetActive(true);
    }

    public void ocultar_ave()
    {
        gameObject.SetActive(false);
    }
    public void Guardar_punto()
    {//segunda
        // Moves the bird 25 units sideways and 10 up from where it was placed, then records that
        // spot as the rest point. A second call shifts it again.
        if (bando)
        {
            transform.position = new Vector3(transform.position.x + 25f, transform.position.y + 10f, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(transform.position.x - 25f, transform.position.y + 10, transform.position.z);
        }
        punto_origen = transform.position;
    }
    public void Desplazarse_soldado()
    {//tercero
        ver_ave();
        mov = true;
    }

    public void Recibir_soldado(Soldado xsol)
    {
        soldado = xsol;
        bando = soldado.Get_bando();
        Guardar_punto();
    }

    public void Subir_desaparecer()
    {
        mov = true;
        distancia = transform.position.y;
    }
    /// <summary>
    /// Jumps straight to leg 1 from any leg, with a baseline 50 above the current height, so the
    /// climb is longer before the bird hides.
    /// </summary>
    public void Soldado_muerto()
    {
        mov = true;
        estado_anim = 1;
        distancia = transform.position.y + 50f;
    }

    public void Aparecer_bajar()
    {
        gameObject.SetActive(true);
        if (bando)
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 90, transform.rotation.eulerAngles.z);
        }
        else
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 270, transform.rotation.eulerAngles.z);
        }
        mov = true;
    }


}
