using UnityEngine;

public class Mi_canvas : MonoBehaviour
{
    // Las barras de vida de la IA miran a la camara enemiga
    public void Asignar_camara()
    {
        GetComponent<Canvas>().worldCamera = GameObject.FindGameObjectWithTag("Camara_enemigo").GetComponent<Camera>();
    }
}
