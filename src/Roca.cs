using UnityEngine;

public class Roca : Proyectil
{
    /// <summary>
    /// Attributes
    /// </summary>
    private int[] alcance;
    private int superficie;
    private int pcx; //punto cuadricula x
    private int pcc;
    /// <summary>
    /// Funciones on Behavior
    /// </summary>
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// 
    /// Get and Set 
    /// 
    protected  void Set_ancance(int[] xalcance)   
    {
        alcance=xalcance;
    }
    protected int[] Get_alcance()
    {
        return alcance;
    }

    protected void Set_superficie(int xsuperficie)  
    {
        superficie=xsuperficie;
    }
    protected int Get_superficie()
    {
        return superficie;
    }

    protected  void Set_pcx(int xpcx)  
    {
        pcx=xpcx;
    }
    protected int Get_pcx()
    {
        return pcx;
    }
    protected void Set_pcc(int xpcc)  
    {
        pcc=xpcc;
    }
    protected int Get_pcc()
    {
        return pcc;
    }
    public override bool Soy_roca()
    {
        return true;
    }
    
    /// <summary>
    /// Returns a point on an arc from start to end at t in 0..1, with the peak of height at t=0.5.
    /// </summary>
    protected Vector3 SampleParabola(Vector3 start, Vector3 end, float height, float t) {
        // Maps t from 0..1 to -1..1, so -p*p+1 is 0 at both ends and 1 at the midpoint (t=0.25
        // gives 0.75).
        float parabolicT = t * 2 - 1;
        //start and end are roughly level, pretty easy to do
        if(Mathf.Abs(start.y - end.y) < 0.1f)
        {
            //travel in an arc, multiplied by the parabola (y = x^2 - 1)
            Vector3 travelDirection = end - start;
            Vector3 result = start + t * travelDirection;
            result.y += (-parabolicT * parabolicT + 1) * height;
            return result;
        }
        else //end and start are not level, gets more complicated
        {
            Vector3 travelDirection = end - start;
            // Direction to the end point at the end's height; crossing it with the travel line
            // gives a sideways axis.
            Vector3 levelDirection = end - new Vector3(start.x, end.y, start.z);
            Vector3 right = Vector3.Cross(travelDirection, levelDirection);
            // Perpendicular to the travel line inside the vertical plane, so the arc bulges off
            // the slope rather than straight up.
            Vector3 up = Vector3.Cross(right, travelDirection);
            // The cross product points down when the end is higher, so it is flipped to keep the
            // arc above the line.
            if (end.y > start.y) {
                up = -up;
            }
            Vector3 result = start + t * travelDirection;
            result = result + (((-parabolicT * parabolicT + 1) * height) * up.normalized);
            return result;
        }
    }
}
