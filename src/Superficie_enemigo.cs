using System.Collections.Generic;
using UnityEngine;

//este script es para la tierra de los enemigos
public class Superficie_enemigo : MonoBehaviour, Inter_superficie {

    int identificador;//id de la superficie
    GameObject[,] objetos;//aqui se guardan los datos de nuestros objetos en la superficie
    Nivel nivel;

    private Vector3 punto_impacto;//donde impacto el rayo
    private bool impacto;//para saber si la tierra es impactada por un rayo

    GameObject borde;
    private float ancho_borde;//contiene el ancho del borde/espacio, todos son iguales.
    private float ancho_superficie_x;
    private float largo_superficie_z;
    private bool ultimo_impacto;//para saber cuando sale del impacto
    private int espacios_x;//cuantos espacioses para los objetos, 2 espacios es medio espacio
    private int espacios_z;
    private bool fuera_cc_cx;
    private static Jugador jugador;
    AudioSource audio_propio;
    private AudioClip sonido_error;
    private List<int> espacios_libres;
    private float sobra;
    Interfaz interfaz; //script Interfaz_movil o Interfaz_computadora

    public byte id_sup_mod;//hay un id en Nivel que las guarda a todas, este se usa cuando se cambian las superficies

    void Start(){

        Cargar();
        if (jugador == null) {//jugador solo se busca la primera vez, porque es estatico
            jugador = GameObject.FindGameObjectWithTag ("Logica").GetComponent <Jugador>();
        }
        audio_propio = GetComponent <AudioSource> ();
        sonido_error = Resources.Load("Sonidos/Sonido_error", typeof(AudioClip)) as AudioClip;
        interfaz = GameObject.FindGameObjectWithTag ("Logica").GetComponent<Interfaz> ();
    }

    void Update(){

        //si recibe el impacto del rayo, sacara cual borde corresponde,  coordenadas para colocar los objetos...
        if (impacto) {
            // The cell index counts from the far edge of the surface, so row 0 is the cell at the
            // highest z; a point outside the surface can give a negative or too-large index.
            int xzona_cc = Mathf.FloorToInt(((transform.position.z + largo_superficie_z / 2f) - punto_impacto.z) / ancho_borde);//z
            int xzona_cx = Mathf.FloorToInt(((transform.position.x + ancho_superficie_x / 2f) - punto_impacto.x) / ancho_borde);//x
            // Only the upper x bound and the z count are checked, so a negative z index or one
            // past the x edge is not caught here.
            if(xzona_cc<espacios_z && espacios_x-1-xzona_cx>-1){
                // The x index is mirrored (espacios_x-1-xzona_cx) so the array column runs from
                // the low-x side, matching how Agregar_objeto_random and Colocar_objeto place
                // units.
                if (objetos [espacios_x-1-xzona_cx, xzona_cc] == null || !objetos [espacios_x-1-xzona_cx, xzona_cc].GetComponent<Objeto>().Objeto_relleno ()) {//este if para saber si el espacio esta vacio
                    //colocar el borde en el espacio seleccionado
                    float xcc = (transform.position.z + largo_superficie_z/2f) - ((xzona_cc * ancho_borde) + ancho_borde / 2);
                    // Centre of the cell measured back from the high-x edge, e.g. edge at 5, width
                    // 1, index 2 gives 5-2.5=2.5.
                    float xcx = (transform.position.x + ancho_superficie_x/2f) - ((xzona_cx * ancho_borde) + ancho_borde / 2);
                    // Lifted 0.01 above the surface so the highlight does not z-fight with the
                    // ground.
                    borde.transform.position = new Vector3(xcx,transform.position.y+0.01f,xcc);
                    //activar renderer del borde y limpiar cosas
                    borde.GetComponent<Renderer> ().enabled = true;
                } else {
                    borde.GetComponent<Renderer> ().enabled=false;
                }
                if (interfaz.Toque_rapido ()) {
                    // In attack mode only an empty cell can be chosen; an occupied one plays the
                    // error sound instead.
                    if (!jugador.Quien_ataca () || (jugador.Quien_ataca () && objetos [espacios_x - 1 - xzona_cx, xzona_cc] == null)) {
                        GameObject xobjeto = jugador.recibir_coor_ene (borde.transform.position, identificador, xzona_cc, espacios_x - 1 - xzona_cx, this);
                        // A null return means nothing was placed, so the cell keeps its old
                        // content.
                        if (xobjeto != null) {
                            objetos [espacios_x - 1 - xzona_cx, xzona_cc] = xobjeto;
                        }
                    } else {
                        audio_propio.clip = sonido_error;
                        audio_propio.Play ();
                    }
                }
            }else {
                // Remembers that the pointer left the grid so the next frame without a hit hides
                // the highlight.
                fuera_cc_cx = true;
            }
        } else if(ultimo_impacto || fuera_cc_cx){
            if (ultimo_impacto) {
                ultimo_impacto = false;
            }
            if(fuera_cc_cx){
                fuera_cc_cx = false;
            }
            borde.GetComponent<Renderer> ().enabled = false;
        }
        // The hit flag lasts one frame; Punto_impacto must set it again every frame the ray
        // touches the surface.
        impacto = false;
    }
    //para cargar los datos iniciales
    void Cargar(){
        
       // Guarded so Colocar_objeto can build the grid before Start runs, and a second call keeps
       // the stored objects.
       if (objetos == null) {//se hace esto por si se necesitan los datos antes de que se llame Start()
            borde = GameObject.FindGameObjectWithTag("Borde");//toma el borde
            ancho_borde = borde.GetComponent<Collider>().bounds.size.x;//contiene el ancho del borde/espacio, todos son iguales.
            ancho_superficie_x = GetComponent<Collider>().bounds.size.x;//contiene el ancho de la superficie en x
            largo_superficie_z = GetComponent<Collider>().bounds.size.z;//contiene el largo de la superficie en z
            // Whole cells only, e.g. 10.5 wide with cells of 2 gives 5 cells and leaves sobra =
            // 0.5.
            espacios_x = Mathf.FloorToInt(ancho_superficie_x / ancho_borde);//nos dice cuantos espacios tendra
            espacios_z = Mathf.FloorToInt(largo_superficie_z / ancho_borde);
            sobra = ancho_superficie_x - ((float)espacios_x * ancho_borde);
            objetos = new GameObject[espacios_x,espacios_z];
            borde.GetComponent<Renderer> ().enabled = false;
        }
    }

    public void Cambio_totem(Objeto tot_vie, Humo tot_nuevo){ // reemplaza el objeto viejo por el nuevo en su espacio
        objetos [tot_vie.Get_mcc(), tot_vie.Get_mcx()] = tot_nuevo.gameObject;
    }
   
    //metodo para agregar objetos de forma random para la IA
    public bool Agregar_objeto_random(GameObject xobj){
        
        // Free cells are stored as flat pairs (x, z), so pair k sits at indices 2k-2 and 2k-1.
        espacios_libres = new List<int> ();
        for (int i = 0; i < objetos.GetLength (0); i++) {
            for (int x = 0; x < objetos.GetLength (1); x++) {
                if (objetos [i, x] == null) {
                    espacios_libres.Add (i);
                    espacios_libres.Add (x);
                }
            }
        }

        if (espacios_libres.Count > 0) {
            // Picks a pair number from 1 to the number of free cells; Range with ints excludes the
            // upper bound.
            int xrandom = Random.Range (1, (espacios_libres.Count / 2) + 1);
            objetos [espacios_libres [(xrandom * 2) - 2], espacios_libres [(xrandom * 2) - 1]] = Instantiate (xobj);
            float xcc = (transform.position.z + (largo_superficie_z / 2f)) - ((espacios_libres [(xrandom * 2) - 1] * ancho_borde) + (ancho_borde / 2));
            // Placement counts from the low-x edge and adds sobra, so units sit flush against the
            // high-x side like the highlight.
            float xcx = (transform.position.x - (ancho_superficie_x / 2f)) + ((espacios_libres [(xrandom * 2) - 2] * ancho_borde) + (ancho_borde / 2)+sobra);
            objetos [espacios_libres [(xrandom * 2) - 2], espacios_libres [(xrandom * 2) - 1]].GetComponent<Objeto> ().Inicio_enemigo (true, this, espacios_libres [(xrandom * 2) - 2], espacios_libres [(xrandom * 2) - 1], new Vector3 (xcx, transform.position.y + 0.01f, xcc));
            return true;
        }
       return false;
    }

    //esta podria ser la logica del modo ataque, con esta escoge quienes deberian atacar
    public int Ataque_random(int xene){
        espacios_libres = new List<int> ();
        int xcostoAtaque = 0;
        for (int i = 0; i < objetos.GetLength (0); i++) {
            for (int x = 0; x < objetos.GetLength (1); x++) {
                if (objetos [i, x] != null && (objetos [i, x].GetComponent<Objeto> ().Pronto_ataque ())) {
                    espacios_libres.Add (i);
                    espacios_libres.Add (x);
                }
            }
        }
        if (espacios_libres.Count > 0) {
            int xlimite;
            // Fewer than four candidates allows up to that many attacks; four or more caps it at
            // four, since the upper bound is exclusive.
            if(espacios_libres.Count < 8){//mientras mas posibles objetos, mas posibilidades de ataque
                xlimite = (espacios_libres.Count / 2)+1;
            }else{
                xlimite = 5;
            }
            int xjugadas = Random.Range (1, xlimite);
            for (int z = 0; z < xjugadas;z++){
                int xrandom = Random.Range (1, (espacios_libres.Count / 2)+1);
                Objeto xobjeto = objetos [espacios_libres [(xrandom * 2) - 2], espacios_libres [(xrandom * 2) - 1]].GetComponent<Objeto> ();
                if (xobjeto.Desplazado()) {
                    // An attack only happens when what is left of the budget, after the attacks
                    // already launched here, covers its cost.
                    if (xene - xcostoAtaque >= nivel.Ene_soldado ()) {
                        Datos_ataque xdato_ataque = nivel.Donde_atacar (xobjeto.Desplazado());
                        if (xdato_ataque.seleccionado) {
                            xobjeto.Ataque_IA (xdato_ataque);
                            xcostoAtaque += nivel.Ene_soldado ();
                        }
                    }
                }else{
                    if (xene - xcostoAtaque >= nivel.Ene_catapulta ()) {
                        Datos_ataque xdato_ataque = nivel.Donde_atacar (xobjeto.Desplazado());
                        if (xdato_ataque.seleccionado) {
                            xobjeto.Ataque_IA (xdato_ataque);
                            xcostoAtaque += nivel.Ene_catapulta ();
                        }
                    }
                }
                // The higher index is removed first so the lower one still points at the same
                // pair.
                espacios_libres.RemoveAt ((xrandom * 2) - 1);
                espacios_libres.RemoveAt ((xrandom * 2) - 2);
            }

        }
        // Total cost of the attacks actually launched, 0 when no unit is ready.
        return xcostoAtaque; 
    }

    //aqui recibe del rayo las coordenadas de lo que impacto y actualiza
    public void Punto_impacto(Vector3 xpi){
        punto_impacto = xpi;
        impacto = true;
        ultimo_impacto = true;
    }
    //asigna el identificador de la superficie. Sera para saber cual de todas fue impactada.
    public void Set_id(byte xid){
        identificador = xid;
    }
   // el id de la superficie
    public int Get_id(){
        return identificador;
    }
    public void Inicializar(int xid, Nivel xnivel){
        identificador = xid;
        nivel = xnivel;
    }

    //se encarga de colocar los soldados enemigos
    public void Colocar_objeto(GameObject xobj, int xcc, int xcx){
        Cargar ();
        objetos [xcx, xcc] = xobj;
        float xcc2 =(transform.position.z + (largo_superficie_z / 2f)) - ((xcc * ancho_borde) + (ancho_borde / 2));
        float xcx2 = (transform.position.x - (ancho_superficie_x / 2f)) + ((xcx * ancho_borde) + (ancho_borde / 2)+sobra);
        xobj.GetComponent<Objeto> ().Inicio_enemigo (true, this, xcx, xcc, new Vector3 (xcx2, transform.position.y + 0.01f, xcc2));
    }
    
    //se encarga de limpiar los soldados que puedan fallar de alguna manera
    public void Limpiar_soldado(int xcc, int xcx){
        objetos [xcx, xcc] = null;
    }

    //se encarga de atacar con los soldados enemigos
    public void Punto_ataque_soldado(Objeto xobj, int xcc, int xcx){
        GameObject vobjetivo=null;
        // Holds the highest rival value found; 0 means no target yet.
        byte xrival_masC = 0;

        // Largest distance from the soldier to any grid edge, which bounds how many bands are
        // searched.
        int distancia;
        if (xcx > (espacios_x-1) / 2) {
            distancia = xcx;
        } else {
            distancia = (espacios_x - 1) - xcx;
        }
        if(xcc > (espacios_z-1) / 2 && xcc > distancia){
            distancia = xcc;
        }else if((espacios_z - 1) - xcc > distancia){
            distancia = (espacios_z - 1) - xcc;
        }
        bool xsalir = false;
        //busca por bandas alrededor del soldado
        for(int vdist = 1, vcont, limite,recorrido1 = 0;recorrido1 <= vdist && !xsalir;recorrido1++){//bandas
            vcont = recorrido1;
            int jugador = 2;
            if(recorrido1 == 0 || recorrido1 == Mathf.Abs(vdist)){//esquinas
                limite = 4;
            }else{
                limite = 8;
            }
            for(int recorrido2 = 0;recorrido2 < limite && !xsalir;recorrido2++){//todos los objetos de la banda
                int xx,yy;
                if(recorrido2 >= limite/2){//de arriba hacia abajo
                    if(recorrido2 == jugador){
                        vdist *= -1;
                        jugador += 2;
                    }
                    if(recorrido1==0 && recorrido2==3){//puntito inicial por mirar ya
                        vdist*=-1;
                    }
                    vcont *= -1;
                    yy = vdist;
                    xx = vcont;
                }else{//de izquierda a derecha
                    if(recorrido2 == jugador){
                        vcont *= -1;
                        jugador += 2;
                    }
                    vdist *= -1;
                    yy = vcont;
                    xx = vdist;
                }
                if(xcx+yy>=0 && xcc+xx>=0 && xcx+yy<espacios_x && xcc+xx<espacios_z && objetos[xcx+yy, xcc+xx]!=null){
                    Objeto xobjeto = objetos[xcx+yy, xcc+xx].GetComponent<Objeto> ();
                    // Keeps the strongest standing unit of the other side within the current ring.
                    if(xobjeto.Get_bando() && xobjeto.Valor_rival() > xrival_masC && !xobjeto.Get_caido()){//si encontro un objeto distinto hacia el a)que esta arriba, b)algun valor mayor y c)que no este caido. Y lo ordena de mayor a menor
                        vobjetivo = objetos[xcx+yy, xcc+xx];
                        xrival_masC = xobjeto.Valor_rival();
                    }
                }
            }
            if(recorrido1==distancia){
                xsalir =true;
            }else if(recorrido1==Mathf.Abs(vdist)){
                vdist = Mathf.Abs(vdist)+1;
                // Set to -1 so the loop increment restarts the next ring at 0.
                recorrido1 = -1;
            }
            if(xrival_masC > 0){
                xsalir = true;
                // With no soldier given, the one stored at the cell attacks and its cell is
                // cleared.
                if (xobj == null) {
                    objetos [xcx, xcc].GetComponent<Objeto>().coor_ataque(vobjetivo.transform.position);
                    objetos [xcx, xcc] = null;
                }else{
                    xobj.coor_ataque (vobjetivo.transform.position);
                }
            }
        }
    }

    //para los movimientos de los objetos sin tener que cambiar las referencias
    public void Colocar_vacio(int x, int c, GameObject xo){
        // Indexed [c,x], the reverse of the parameter order.
        objetos [c,x]=xo;
    }

    void OnTriggerEnter(Collider other){//este metodo permite detectar cuando le dispararon a la superfice, para destruir el objeto directamente
        if (other.tag == "Proyectil") {
            Proyectil xproyectil = other.transform.GetComponent<Proyectil> ();
            xproyectil.Impacto ();
        }
    }
}
