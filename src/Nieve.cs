using UnityEngine;

public class Nieve : MonoBehaviour
{
    // nieve de la camara principal
    public void Ini_nieve()
    {
        GetComponent<Renderer>().enabled = true;
    }

    // nieve de la camara enemiga
    public void Visializar_lluvia()
    {
        GetComponent<Renderer>().enabled = true;
    }
}
