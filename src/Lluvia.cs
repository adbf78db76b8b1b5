/*
 * Makes the rain visible by turning on this object's renderer.
 */
using UnityEngine;

public class Lluvia : MonoBehaviour
{
    public void Visializar_lluvia()
    {
        GetComponent<Renderer>().enabled = true;
    }
}
