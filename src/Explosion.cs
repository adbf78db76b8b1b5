using System.Collections;
using UnityEngine;

/// <summary>
/// Muzzle flash of the machine gun; the bullets start at its transform.
/// </summary>
public class Explosion : MonoBehaviour
{
    // lista y oculta hasta el primer disparo
    public void Activar(bool xband)
    {
        gameObject.SetActive(false);
    }

    public void Disparo()
    {
        gameObject.SetActive(true);
        StartCoroutine(Apagar());
    }

    IEnumerator Apagar()
    {
        yield return new WaitForSeconds(0.1f);
        gameObject.SetActive(false);
    }
}
