/*
 * English strings for Idioma: Texto uses the level set through get_idioma to choose a table, -1
 * for the interface and 0 for the menu, then looks up the numeric id in it.
 */
using UnityEngine;

public class Ingles : Idioma {

    void Start() {
    }

    void Update() {

    }

    public override string Texto(int xid){
        switch (Get_nivel()){
        case -1: return this.Interfaz(xid);
        case 0: return this.Menu(xid);
        }

        // Any other level, like an id outside a table, yields an empty string rather than an
        // error.
        return string.Empty;
    }

    private string Interfaz(int xid) {
        switch (xid) {
            case 0: return "Resume";
            case 1: return "Quit Game";
            case 2: return "Select Levels";
            case 3: return "To begin you must place your \ntotem in a place of the land.";
            case 4: return "It is advisable to start by \nplacing miners to generate money \nfor the units";
        }
        return string.Empty;
    }

    private string Menu(int xid) {
        switch (xid) {
            case 0: return "Resume";
            case 1: return "Quit Game";
            case 2: return "Start";
            case 3: return "Level ";
            case 4: return "Skip";
        }
        return string.Empty;
    }
}
