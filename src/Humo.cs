using System.Collections;
using UnityEngine;

public class Humo : MonoBehaviour
{
    // humo sobre el totem roto
    public void Activar(bool xact)
    {
        gameObject.SetActive(xact);
    }

    // bocanada de la explosion de la roca, se apaga sola
    public void Activar_2(bool xact)
    {
        gameObject.SetActive(xact);
        if (xact)
        {
            StartCoroutine(Fin_humo());
        }
    }

    IEnumerator Fin_humo()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
