/*
 * Scrolls a shader by raising the material's _Mov value by 0.003 each frame.
 */
using UnityEngine;

public class Rio_borde : MonoBehaviour
{
    private Material _material;
     private float _crecimiento;
    void Start()
    {
        _material=GetComponent<Renderer>().material;
    }

    void Update()
    {
        _crecimiento+=0.003f;
        _material.SetFloat("_Mov",_crecimiento);
    }
}
