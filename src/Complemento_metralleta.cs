using UnityEngine;

/// <summary>
/// Forwards trigger hits on this collider to its machine gun.
/// </summary>
public class Complemento_metralleta : MonoBehaviour
{
    private Metralleta metralleta;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void Set_metralleta(Metralleta xmetralleta)
    {
        metralleta = xmetralleta;
        GetComponent<BoxCollider>().enabled = true;
    }

    public void Mover_collider()
    {
        BoxCollider a = GetComponent<BoxCollider>();
        // Shifting the center 200 up moves the trigger out of contact without disabling it.
        a.center = new Vector3(a.center.x, a.center.y + 200f, a.center.z);
    }

    void OnTriggerEnter(Collider other)
    {

        // Triggers before Set_metralleta are ignored.
        if (metralleta != null)
        {
            metralleta.Trigger_enter(other);
        }


    }
}
