/*
 * Lays a grid of cells over the object's collider, sized by the width of the shared Borde marker,
 * and tracks the GameObject in each cell. On each frame that Punto_impacto was called, Update
 * turns the hit point into a cell, moves the Borde highlight there and previews the selected
 * object; on the first frame without a call it hides both. Set_id_seleccionado with -1 places the
 * preview into the hovered cell. Buscar_punto_ia picks a random empty or attackable cell for the
 * AI.
 */
using System.Collections.Generic;
using UnityEngine;

public class Superficie : MonoBehaviour,Inter_superficie
{
    /// <summary>
    /// Atributos
    /// </summary>
    private int identificador;
    /// <summary>
    /// Indexed [row along z, column along x]; null marks an empty cell.
    /// </summary>
    private GameObject[,] objetos;
    private Nivel nivel;
    private bool presionado;
    private Vector3 punto_impacto;
    private bool impacto;
    private GameObject borde;
    private float ancho_borde;
    private float ancho_superficie_x;
    private float largo_superficie_z;
    /// <summary>
    /// Set by every hit and cleared only by the cleanup pass, so it means the pointer was over this
    /// surface in the last hit frame.
    /// </summary>
    private bool ultimo_impacto;
    private int espacios_x;
    private int espacios_z;
    private int id_seleccionado;
    private GameObject objeto_seleccionado;
    private bool fuera_cc_cx;
    private AudioSource audio_propio;
    private AudioClip sonido_colocar;
    private float tiempo_toque;
    private List<int> espacios_libres;
    private int cc;
    private int cx;
    private Interfaz interfaz;
    public byte id_sup_mod;
    // Start is called before the first frame update
    void Start()
    {
        Cargar();
        
        borde.GetComponent<Renderer>().enabled=false;
        id_seleccionado=-1;
        audio_propio=GetComponent<AudioSource>();
        sonido_colocar=Resources.Load("Sonidos/Colocar_elemento",typeof(AudioClip))as AudioClip;
        interfaz=GameObject.FindGameObjectWithTag("Logica").GetComponent<Interfaz>();
    }

    // Update is called once per frame
    void Update()
    {
        if(impacto)
        {
            // Cells count down from the +z and +x edges. Example: surface centred at z = 0, 10
            // long, cells 2 wide, hit at z = 3: (0 + 5 - 3) / 2 = 1, so cc = 1.
            cc= Mathf.FloorToInt(((transform.position.z+ (largo_superficie_z/2)-punto_impacto.z)/ancho_borde));
            cx= Mathf.FloorToInt(((transform.position.x+(ancho_superficie_x/2))-punto_impacto.x)/ancho_borde);
            if(cc<espacios_z && cx<espacios_x )
            {
                // The highlight shows on empty cells and on cells whose object reports
                // Objeto_relleno false.
                if(objetos[cc,cx]==null || !objetos[cc,cx].GetComponent<Objeto>().Objeto_relleno())
                {
                    // Cell centre for the example above: 5 - (1*2 + 1) = 2, so z = 2. posx holds
                    // the z coordinate and posz the x coordinate.
                    float posx=((transform.position.z+(largo_superficie_z/2))-(cc*ancho_borde+(ancho_borde/2)));
                    float posz=((transform.position.x+(ancho_superficie_x/2))-(cx*ancho_borde+(ancho_borde/2)));
                    borde.transform.position=new Vector3(posz,transform.position.y+0.01f,posx);
                    

                    borde.GetComponent<Renderer>().enabled=true;
                }
                else
                {
                    borde.GetComponent<Renderer>().enabled=false;
                }
                // A selected object's preview follows the highlight over empty cells and hides
                // over occupied ones.
                if(id_seleccionado>-1)
                {
                    if(objetos[cc,cx]!=null)
                    {
                        
                        objeto_seleccionado.SetActive(false);
                    }
                    else
                    {
                        
                        objeto_seleccionado.SetActive(true);
                        objeto_seleccionado.GetComponent<Objeto>().Posicion(borde.transform.position);
                    }
                }
                else if(id_seleccionado==-1 && interfaz.Toque_rapido() && objetos[cc,cx]!=null && objetos[cc,cx].GetComponent<Objeto>().Accion())
                {
                }
            }
            else
            {
                // A hit past the grid's far edges still gets a cleanup on the next frame without a
                // hit.
                fuera_cc_cx=true;
            }
        }
        else if(ultimo_impacto || fuera_cc_cx)
        {

            if(ultimo_impacto)
            {
                ultimo_impacto=false;
            }
            if(fuera_cc_cx)
            {
                fuera_cc_cx=false;
            }
                borde.GetComponent<Renderer>().enabled=false;
                if(id_seleccionado>-1 && objeto_seleccionado!=null)
                {
                    objeto_seleccionado.SetActive(false);
                }
                else if (id_seleccionado==-1 && objeto_seleccionado!=null)
                {
                    objeto_seleccionado=null;
                }
        }
        // Punto_impacto must renew impacto every frame; clearing it here lets the cleanup branch
        // run once the calls stop.
        impacto=false;          //siempre lo llaman unas veces true y otras false, este me asegura que no me llenan unos dias de true 
    }


    /// <summary>
    /// The null check lets Start and Colocar_vacio both call this; only the first call builds the
    /// grid.
    /// </summary>
    private void Cargar()
    {
        if(objetos==null)
        {
            borde=GameObject.FindGameObjectWithTag("Borde");
            ancho_borde=borde.GetComponent<Collider>().bounds.size.x;
            ancho_superficie_x=GetComponent<Collider>().bounds.size.x;
            largo_superficie_z=GetComponent<Collider>().bounds.size.z;
            // Floor drops partial cells: a 10-wide surface with 3-wide cells gets 3 columns.
            espacios_x=Mathf.FloorToInt(ancho_superficie_x/ancho_borde);
            espacios_z=Mathf.FloorToInt(largo_superficie_z/ancho_borde);
            objetos=new GameObject[espacios_z,espacios_x];
        }
    }
    /// <summary>
    /// With xdesplazado true it picks a random empty cell and returns its world centre; otherwise a
    /// random cell whose object reports Atacable, returning that object's position and grid
    /// indices. With no candidate the Datos_ataque is returned without Cargar_datos.
    /// </summary>
    public  Datos_ataque Buscar_punto_ia(bool xdesplazado)
    {
        Datos_ataque dtmp=new Datos_ataque();
        if(xdesplazado)
        {
            // Candidates are stored flat as row, column pairs.
            espacios_libres=new  List<int>();

            for(int i=0;i<objetos.GetLength(0);i++)
            {
                for(int c=0;c<objetos.GetLength(1);c++)
                {
                    if(objetos[i,c]==null)
                    {
                        espacios_libres.Add(i);
                        espacios_libres.Add(c);
                    }
                }
            }
            if(espacios_libres.Count>0)
            {
                // Random.Range with ints excludes the upper bound, so n_azar runs from 1 to the
                // pair count. Example: 3 cells give 6 entries and n_azar in 1..3; n_azar = 2 reads
                // entries 2 and 3.
                int n_azar=Random.Range(1,espacios_libres.Count/2+1);
                float posz=((transform.position.z+(largo_superficie_z/2))-(espacios_libres[(n_azar*2)-2]*ancho_borde+(ancho_borde/2)));
                // x counts down from the +x edge, as in Update.
                float posx=(transform.position.x+(ancho_superficie_x/2))-(espacios_libres[(n_azar*2)-1]*ancho_borde+(ancho_borde/2));
                dtmp.Cargar_datos(true,new Vector3(posx,transform.position.y+0.01f,posz),identificador,0,0,this);
            }

        }
        else
        {
            espacios_libres=new  List<int>();

            for(int i=0;i<objetos.GetLength(0);i++)
            {
                for(int c=0;c<objetos.GetLength(1);c++)
                {
                    if(objetos[i,c]!=null && objetos[i,c].GetComponent<Objeto>().Atacable())
                    {
                        espacios_libres.Add(i);
                        espacios_libres.Add(c);
                    }
                }
            }
            if(espacios_libres.Count>0)
            {
                int n_azar=Random.Range(1,espacios_libres.Count/2+1);
                Objeto objeto_tmp=objetos[espacios_libres[(n_azar*2)-2],espacios_libres[(n_azar*2)-1]].GetComponent<Objeto>();

                dtmp.Cargar_datos(true,objeto_tmp.My_posicion(),identificador,objeto_tmp.Get_mcx(),objeto_tmp.Get_mcc(),this);
            }
        }
        return dtmp;
    }

    

    public void Cambio_totem(Objeto tot_vie,Humo tot_nuevo)
    {
            // The new object takes over the old one's cell, found from the old object's mcc and
            // mcx.
            objetos[tot_vie.Get_mcc(),tot_vie.Get_mcx()]=tot_nuevo.gameObject;
    }


    public void Limpiar_soldado(int xcc,int xcx)
    {
    }
    public void Set_id(byte xid)
    {
        identificador=xid;
    }
    public int Get_id()
    {
        return identificador;
    }
    public void Inicializar(int xid,Nivel xnivel)
    {
        identificador=xid;
        nivel=xnivel;
        // A nonzero id_sup_mod hands this surface to nivel to fill preset cells.
        if(id_sup_mod >0 )
        {
            nivel.Llenar_espacios(id_sup_mod,this);
        }
    }

    public void Set_presionado(bool xbool)
    {
        presionado=xbool;
    }
     public void Punto_impacto(Vector3 xpi)
    {
        punto_impacto=xpi;
        impacto=true;
        ultimo_impacto=true;
    }

    /// <summary>
    /// A value above -1 fetches the preview object from nivel. -1 is the release: it places the
    /// preview in the last hovered cell if a selection was active, the cell is inside the grid and
    /// empty, and the pointer is not on the button side. It returns true only when that placement
    /// happens.
    /// </summary>
    public bool Set_id_seleccionado(int xid)
    {
        bool realizada_ac=false;
        if(xid>-1)
        {
            objeto_seleccionado=nivel.Obj_Sel();
        }
        else
        {
            
            // id_seleccionado still holds the previous selection here, since it is overwritten
            // only after this block.
            if(ultimo_impacto && id_seleccionado>-1 && cc<espacios_z && cx<espacios_x && objetos[cc,cx]==null && objeto_seleccionado!=null && !interfaz.Lado_botones())
            {
                objetos[cc,cx]=objeto_seleccionado;
                float posx=((transform.position.z+(largo_superficie_z/2))-(cc*ancho_borde+(ancho_borde/2)));
                float posz=((transform.position.x+(ancho_superficie_x/2))-(cx*ancho_borde+(ancho_borde/2)));
                objeto_seleccionado.GetComponent<Objeto>().Posicion(new Vector3(posz,transform.position.y+0.01f,posx));
                objeto_seleccionado.GetComponent<Objeto>().Inicio(false,this,cc,cx);
                nivel.Objeto_colocado(id_seleccionado);
                audio_propio.clip=sonido_colocar;
                audio_propio.Play();
                realizada_ac=true;
            }
           
            // The reference is dropped even when nothing was placed.
            objeto_seleccionado=null;
        }
        id_seleccionado =xid;
        return realizada_ac;
    }
    private void Nuevo_elemento()
    {
        if(nivel.Objeto_a_colocar()!=null)
        {
            objeto_seleccionado=Instantiate(nivel.Objeto_a_colocar());
        }
    }
    private void OnTriggerEnter(Collider other) 
    {
        if(other.tag=="Proyectil")
        {
            Proyectil pro=other.transform.GetComponent<Proyectil>();
            // Only projectiles whose bando is true are told they hit.
            if(pro.Get_bando())
            {
                pro.Impacto();
            }
        }
    }
    public void Colocar_vacio(int x,int c, GameObject xo)
    {
        // Builds the grid first in case this runs before Start.
        Cargar();
        objetos[x,c]=xo;
    }
}
