/*
 * Keeps one shared instance per language, chosen by idioma (1 for Espanol, 2 for Ingles, 0 until
 * first chosen), and hands it out with a level number that subclasses use to pick which text table
 * Texto reads. get_idioma picks the language from the system language on first use, and
 * Cambio_idioma switches language while carrying the current level across.
 */
using UnityEngine;

public class Idioma {

    protected int nivel;
    static byte idioma;
    static Idioma espanol;
    static Idioma ingles;

    void Start() {
        Inicializar();
    }

    protected void Set_nivel(int xnivel) {
        nivel = xnivel;
    }

    static void Inicializar() {
        // idioma 0 means the language is not yet decided; any system language other than Spanish
        // falls to English.
        if (idioma == 0) {
            if (Application.systemLanguage.ToString().Equals("Spanish")) {
                idioma = 1;
                if (espanol == null) {
                    espanol = new Espanol();
                }
            }
            else {
                idioma = 2;
                if (ingles == null) {
                    ingles = new Ingles();
                }
            }
        }
        else if (idioma == 1) {
            if (espanol == null) {
                espanol = new Espanol();
            }
        }
        else if (idioma == 2) {
            if (ingles == null) {
                ingles = new Ingles();
            }
        }
    }

    protected int Get_nivel() {
        return nivel;
    }

    public static Idioma get_idioma(int xNivel) {
        Inicializar();
        if (idioma == 1) {
            // The level is stored on the shared instance, so every caller holding it sees the
            // latest level set.
            espanol.Set_nivel(xNivel);
            return espanol;
        }

        ingles.Set_nivel(xNivel);
        return ingles;
    }

    public virtual string Texto(int xid){
        return string.Empty;
    }

    public static Idioma Cambio_idioma(int xidi) {
        Idioma actual = idioma == 1 ? espanol : ingles;
        if (xidi == 1) {
            idioma = 1;
            if (espanol == null) {
                espanol = new Espanol();
            }
            espanol.nivel = actual.nivel;
            return espanol;
        }

        idioma = 2;
        if (ingles == null) {
            ingles = new Ingles();
        }
        ingles.nivel = actual.nivel;
        return ingles;
    }

    public static byte Get_idioma() {
        return idioma;
    }
}
