/*
 * Maps a numeric text id to its Spanish string, picking the table by Get_nivel(); an unknown level
 * or id returns an empty string.
 */
using UnityEngine;

public class Espanol : Idioma {

    void Start() {
    }

    void Update() {

    }

    public override string Texto(int xid){
        // Nivel -1 son los textos de la interfaz, 0 los del menu.
        switch (Get_nivel()){
        case -1: return this.Interfaz(xid);
        case 0: return this.Menu(xid);
        }

        return string.Empty;
    }

    private string Interfaz(int xid) {
        switch (xid) {
            case 0: return "Continuar";
            case 1: return "Salir del juego";
            case 2: return "Seleccionar niveles";
            // The embedded newlines split this hint over several lines.
            case 3: return "Para comenzar debes colocar tu \ntótem en un lugar del terreno.";
            case 4: return "Es recomendable comenzar \ncolocando mineros para generar dinero \npara las unidades";
        }
        return string.Empty;
    }

    /// <summary>
    /// Ids 0 and 1 hold the same words as in Interfaz; changing one table leaves the other as it
    /// was.
    /// </summary>
    private string Menu(int xid) {
        switch (xid) {
            case 0: return "Continuar";
            case 1: return "Salir del juego";
            case 2: return "Comenzar";
            case 3: return "Nivel ";
            case 4: return "Saltar";
        }
        return string.Empty;
    }
}
