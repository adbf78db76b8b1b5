using UnityEngine;

/// <summary>
/// Forwards trigger hits on this capsule to its soldier.
/// </summary>
public class Complemento_soldado : MonoBehaviour
{
    private Soldado soldado;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void Set_soldado(Soldado xsoldado)
    {
        soldado = xsoldado;
        GetComponent<CapsuleCollider>().enabled = true;
    }

    public void Mover_collider()
    {
        CapsuleCollider a = GetComponent<CapsuleCollider>();
        // Moves the capsule 200 units up so it stops overlapping anything.
        a.center = new Vector3(a.center.x, a.center.y + 200f, a.center.z);
    }

    void OnTriggerEnter(Collider other)
    {

        if (soldado != null)
        {
            soldado.Trigger_enter(other);
        }


    }
}
