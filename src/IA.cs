/*
 * Runs a computer opponent in a Unity level. Start caches scene objects and registers this
 * opponent with the level logic. Empezar_nivel seeds energy and money, schedules periodic income
 * and starts a loop. The loop alternates a random placement and an attack, each after a delay, and
 * pays each one's returned cost. Detener_logica halts the loop.
 */
using UnityEngine;
using System.Collections;

public class IA : Player
{
    Objeto objeto;
    GameObject totem_roto;
    /// <summary>
    /// Seconds waited before each placement and before each attack, so one full cycle takes twice
    /// this value.
    /// </summary>
    public float dificultad;
    Nivel nivel;
    bool ejecucion;
    Coroutine rutina;

	// Use this for initialization
	void Start ()
    {
        intefaz = GetComponent<Interfaz>();
        Inicio_nivel = true;
        agua = GameObject.FindGameObjectWithTag("Agua_tibu").GetComponent<Plano_tibu>();
        totem_roto = Resources.Load("Modelos/Totem_roto", typeof(GameObject)) as GameObject;
        nivel = GameObject.FindGameObjectWithTag("Logica").GetComponent<Nivel>();
        nivel.Set_ia(this);
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    //Se inicializan los bonos de tio, por ahora es cable duro
    public override void Empezar_nivel()
    {
        Set_energia(50);
        Sumar_ene_generada(1);
        Set_dinero(50);
        Sumar_dinero_generado(1);
        // The string must match a method name; it is first called after 2 seconds and then every 2
        // seconds.
        InvokeRepeating("Sumar_dinero_energia", 2, 2);
        ejecucion = true;
        // The handle is kept so Detener_logica can stop this coroutine.
        rutina = StartCoroutine(Ejecutar());
    }
    // crea un nuevo totem
    public override GameObject Nuevo_totem()
    {
        return Instantiate(totem_roto);
    }
    protected override void Sin_totems()
    {
        GetComponent<Nivel>().Nivel_terminado(true);
    }
    public void Detener_logica()
    {
        if (rutina != null)
        {
            StopCoroutine(rutina);
            rutina = null;
        }
        ejecucion = false;
    }
    IEnumerator Ejecutar ()
    {
        while (ejecucion)
        {
            yield return new WaitForSeconds(dificultad);
            int costo = 0;
            // Checked again after every wait because Detener_logica may clear the flag during the
            // delay.
            if (ejecucion)
            {
                // All current money is offered, and only a positive cost is subtracted. For
                // example, money 50 and cost 20 leave 30.
                costo = nivel.Colocar_random(Get_dinero());
                if (costo > 0)
                {
                    Set_dinero(Get_dinero() - costo);
                }
            }
            yield return new WaitForSeconds(dificultad);
            if (ejecucion)
            {
                // Energy works the same way as money: the full amount is offered and only a
                // positive cost is deducted.
                costo = nivel.Ataque_IA(Get_energia());
                if (costo > 0)
                {
                    Set_energia(Get_energia() - costo);
                }
            }
        }
   }
    public void Restar_ene_din(int xene, int xdin)
    {
    }
}
