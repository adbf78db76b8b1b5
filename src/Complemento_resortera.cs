/*
 * Forwards each trigger entry on this collider to its Resortera once Set_resortera has linked one;
 * entries before that are ignored. Mover_collider lifts the box 200 units away.
 */
using UnityEngine;

public class Complemento_resortera : MonoBehaviour
{
    private Resortera resortera;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void Set_resortera(Resortera xresortera)
    {
        resortera = xresortera;
        GetComponent<BoxCollider>().enabled = true;
    }

    public void Mover_collider()
    {
        BoxCollider a = GetComponent<BoxCollider>();
        a.center = new Vector3(a.center.x, a.center.y + 200f, a.center.z);
    }

    void OnTriggerEnter(Collider other)
    {

        if (resortera != null)
        {
            resortera.Trigger_enter(other);
        }


    }
}
