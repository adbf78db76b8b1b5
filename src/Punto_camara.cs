using UnityEngine;

public class Punto_camara : MonoBehaviour
{
    /// <summary>
    /// Position of this marker in the camera's order of points.
    /// </summary>
    public int orden;
    /// <summary>
    /// Funciones on Behavior
    /// </summary>
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
