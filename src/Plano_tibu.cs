/*
 * Defines a water area from its BoxCollider and gives its child shark a link back to it. On
 * soldier contact it tells the soldier the water height and sets the shark on that soldier. The
 * x/z limits computed in Start back both the random point generator and the position test.
 */
using UnityEngine;

public class Plano_tibu : MonoBehaviour
{
    private S_tiburon tiburon;
    private BoxCollider colider;
    private float min_x;
    private float max_x;
    private float min_z;
    private float max_z;

    // Start is called before the first frame update
    void Start()
    {
        colider = this.GetComponent<BoxCollider>();
        // The limits are centred on the transform position using the collider's world size; for x
        // = 10 and a width of 4 they come out as 8 and 12.
        min_x = this.transform.position.x - colider.bounds.size.x / 2;
        max_x = this.transform.position.x + colider.bounds.size.x / 2;
        min_z = this.transform.position.z - colider.bounds.size.z / 2;
        max_z = this.transform.position.z + colider.bounds.size.z / 2;

        tiburon = this.transform.Find("tiburon").GetComponent<S_tiburon>();
        tiburon.Recibir_plano(this);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public Vector3 Punto_random()
    {
        // Height is 1.8 below this object, the same value passed to soldiers in OnTriggerEnter.
        return new Vector3(Random.Range(min_x, max_x), (this.transform.position.y) - 1.8f, Random.Range(min_z, max_z));
    }

    public bool Soldado_sobre_Agua(Vector3 xpos)
    {
        if ((xpos.x >= min_x && xpos.x <= max_x) && (xpos.z >= min_z && xpos.z <= max_z))
        {
            return true;
        }

        return false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Soldado")
        {
            Soldado xs = other.gameObject.GetComponentInParent<Soldado>();
            xs.Contacto_Agua((this.transform.position.y) - 1.8f);

            tiburon.Atacar(xs);
        }

    }
}
