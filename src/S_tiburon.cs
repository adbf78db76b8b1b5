/*
 * Drives a shark that patrols random points of its Plano_tibu and chases soldiers. State 1 turns
 * toward v_destino, glides there and picks a new random point on arrival or from an animation
 * event. State 2 chases destino with faster turning and movement and plays the attack clip within
 * 0.1 units. Atacar switches between the two states, and any collider tagged Soldado entering the
 * trigger sphere is killed.
 */
using System.Collections.Generic;
using UnityEngine;

public class S_tiburon : MonoBehaviour
{
    private Plano_tibu plano;
    private int estado;
    private Soldado destino;    // donde quiero ir parsea transform
    private Vector3 v_destino;
    private Transform cuerpo;
    private Quaternion rotacion;
    private Animation animacion;
    private float distancia;
    private bool rotar;
    private List<Soldado> destinos;
    // Start is called before the first frame update
    void Start()
    {
        estado=1;
        cuerpo=transform.Find("Armature");
        animacion=GetComponent<Animation>();
        rotar=true;
        destinos=new List<Soldado>();
        SphereCollider collider=GetComponent<SphereCollider>();
        // A trigger radius of 3 sets how close a soldier must come to be killed.
        collider.radius=3f;
    }

    // Update is called once per frame
    void Update()
    {
        switch(estado)
        {
            case 1:
                if(rotar)
                {
                    rotacion = Quaternion.LookRotation(v_destino-transform.position);
                    // Only the yaw comes from the look rotation, offset by 90 degrees; pitch and
                    // roll keep their current values.
                    rotacion=Quaternion.Euler(transform.rotation.eulerAngles.x,rotacion.eulerAngles.y+90,transform.rotation.eulerAngles.z);
                    transform.rotation=Quaternion.Slerp(transform.rotation,rotacion,Time.deltaTime*2);
                    // Turning stops within 10 degrees, so up to that much offset can remain until
                    // rotar is set again.
                    if(Quaternion.Angle(transform.rotation,rotacion)<10f)
                    {
                        rotar=false;
                    }
                }
                // Dividing by the distance makes the Slerp step close to a fixed speed of about 5
                // units per second, not a fixed share of the remaining gap.
                transform.position = Vector3.Slerp(transform.position,v_destino,Time.deltaTime / Vector3.Distance(transform.position,v_destino)*5);//vuelvo a comprobar el tiempo que tarda yendo con velocidad lenta
                // Arrival is tested by the angle between the two position vectors as seen from the
                // world origin, not by their distance.
                if(Vector3.Angle(transform.position,v_destino)<0.1f)
                {
                    v_destino = plano.Punto_random();
                    rotar=true;
                }
            break;
            case 2:
                if(rotar)
                {
                    rotacion = Quaternion.LookRotation(destino.transform.position-transform.position);
                    rotacion=Quaternion.Euler(transform.rotation.eulerAngles.x,rotacion.eulerAngles.y+90,transform.rotation.eulerAngles.z);
                    transform.rotation=Quaternion.Slerp(transform.rotation,rotacion,Time.deltaTime*15);
                    if(Quaternion.Angle(transform.rotation,rotacion)<10f)
                    {
                        rotar=false;
                    }
                }
                // Same distance scaling as the patrol, at about 10 units per second.
                transform.position = Vector3.Slerp(transform.position,destino.transform.position,Time.deltaTime * 10 / Vector3.Distance(transform.position,destino.transform.position));
                distancia=Vector3.Distance(transform.position,destino.transform.position);
                // The IsPlaying check keeps the attack clip from restarting every frame while the
                // shark stays in reach.
                if(distancia<0.1f && !animacion.IsPlaying("Ataque"))
                {   
                    animacion.Play("Ataque");
                }
            break;
        }
    }

    /// <summary>
    /// Needed before patrol reaches a point, since picking the next one reads plano.
    /// </summary>
    public void Recibir_plano(Plano_tibu xplano)
    {
        plano=xplano;
        v_destino = plano.Punto_random();
    }


    private void Nuevo_punto_destino()        //<-------------ani event
    {
        v_destino = plano.Punto_random();
        rotar=true;
    }

    private void OnTriggerEnter(Collider other) 
    {
        if(other.tag=="Soldado")
        {
            Soldado soldado=(other.gameObject.GetComponentInParent<Soldado>());
            soldado.Muerto_tiburon();
        }
    }

    /// <summary>
    /// Calling with a soldier already in destinos removes it; calling with a new one adds it.
    /// Example: chasing A with [A, B], Atacar(A) leaves [B] and retargets to B; Atacar(B) then
    /// empties the list and returns to slow patrol.
    /// </summary>
    public void Atacar(Soldado xp)
    {
        bool nuevo_obj=true;
        
        if(destinos.Count>0)
        {
            for(int i=0;i<destinos.Count;i++)
            {
                Soldado comparador=destinos[i];
                if(comparador.GetInstanceID()==xp.GetInstanceID())
                {
                    nuevo_obj=false;
                    destinos.Remove(comparador);
                    if(destino.GetInstanceID()==xp.GetInstanceID())
                    {
                        if(destinos.Count==0)
                        {
                            estado=1;
                            rotar=true;
                            animacion.Play("Nado_lento");
                            v_destino = plano.Punto_random();
                        }
                        else
                        {
                            destino=destinos[0];
                            rotar=true;
                        }
                    }
                }
            }
            if(nuevo_obj)
            {
                destinos.Add(xp);
            }
        }
        else
        {
            // With an empty list the new soldier becomes the target and the chase starts at once.
            destinos.Add(xp);
            destino=xp;
            animacion.Play("Nado_rapido");
            estado=2;
            rotar=true;
        }
    }
}
