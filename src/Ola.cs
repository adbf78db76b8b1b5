/*
 * Animates this object's material with two endless coroutines. Wave, started from Start, steps
 * mainTextureOffset in 0.25 increments on each axis, out and back, and switches the _Arena float
 * to 0 at the start of each pass and to 1 at the turnaround. Olas, reached through Olass after a
 * two-second wait, pulses the vertical offset, vertical tiling and alpha up to a peak and back
 * down. Both write to the single material instance fetched in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ola : MonoBehaviour
{
    
    /// <summary>
    /// Per-renderer material instance shared by Wave and Olas; every animated value is written
    /// straight into it.
    /// </summary>
    private Material material;
    private float xx;
    private bool sube;

    // Start is called before the first frame update
    void Start()
    {
        // Reading Renderer.material gives this renderer its own copy of the material, so the
        // offset, tiling and colour changes made here do not spread to other objects using the
        // same material asset.
        material = this.GetComponent<Renderer>().material;

        // Wave never returns, so it keeps running for as long as this object stays active.
        this.StartCoroutine(Wave());
    }

    private IEnumerator Olass()
    {
        // Olas starts only after this two-second wait and then loops on its own schedule alongside
        // Wave.
        yield return new WaitForSeconds(2.0f);

        this.StartCoroutine(Olas());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// One pass has 29 timed steps lasting 0.4 + 0.64 + 0.3 + 0.36 + 0.8 + 0.36 = 2.86 s. It walks
    /// the x offset from 0.75 down to 0 and back, while y climbs from 0 to 0.75 within each x value
    /// on the way out and falls back on the way in.
    /// </summary>
    IEnumerator Wave()
    {
        while (true)
        {
            // Each wait comes before its change, so the previous offset stays visible for that
            // long; on the very first pass the material's own offset shows for the first 0.1 s.
            yield return new WaitForSeconds(0.1f);
            material.mainTextureOffset = new Vector2(0.75f, 0f);
            // _Arena is cleared once per pass, at the start, and stays 0 through the whole outward
            // sweep until the turnaround sets it to 1.
            material.SetFloat("_Arena", 0f);

            yield return new WaitForSeconds(0.1f);
            material.mainTextureOffset = new Vector2(0.75f, 0.25f);

            yield return new WaitForSeconds(0.1f);
            material.mainTextureOffset = new Vector2(0.75f, 0.5f);

            yield return new WaitForSeconds(0.1f);
            material.mainTextureOffset = new Vector2(0.75f, 0.75f);

            // The middle two x values, 0.5 and 0.25, use shorter 0.08 s steps on the way out:
            // eight steps, 0.64 s in total.
            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0.5f, 0f);

            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0.5f, 0.25f);

            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0.5f, 0.5f);

            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0.5f, 0.75f);

            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0.25f, 0f);

            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0.25f, 0.25f);

            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0.25f, 0.5f);

            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0.25f, 0.75f);

            // The x = 0 offsets use 0.10 s steps and stop at y = 0.5, so the outward sweep never
            // reaches (0, 0.75).
            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0f, 0f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0f, 0.25f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0f, 0.5f);

            // Rewrites the same (0, 0.5) offset, so that frame stays on screen for 0.10 + 0.12 =
            // 0.22 s, and flips _Arena to 1 for the whole return sweep.
            yield return new WaitForSeconds(0.12f);
            material.mainTextureOffset = new Vector2(0f, 0.5f);
            material.SetFloat("_Arena", 1f);

            // The return sweep begins here and retraces the outward path in reverse order.
            yield return new WaitForSeconds(0.12f);
            material.mainTextureOffset = new Vector2(0f, 0.25f);

            yield return new WaitForSeconds(0.12f);
            material.mainTextureOffset = new Vector2(0f, 0f);

            // On the way back, x = 0.25 and x = 0.5 use 0.10 s steps, slower than the 0.08 s steps
            // used going out.
            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0.25f, 0.75f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0.25f, 0.5f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0.25f, 0.25f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0.25f, 0f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0.5f, 0.75f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0.5f, 0.5f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0.5f, 0.25f);

            yield return new WaitForSeconds(0.10f);
            material.mainTextureOffset = new Vector2(0.5f, 0f);

            // The last three steps climb x = 0.75 back from y 0.75 to 0.25; the next pass then
            // opens at (0.75, 0), which completes the back-and-forth.
            yield return new WaitForSeconds(0.12f);
            material.mainTextureOffset = new Vector2(0.75f, 0.75f);

            yield return new WaitForSeconds(0.12f);
            material.mainTextureOffset = new Vector2(0.75f, 0.5f);

            yield return new WaitForSeconds(0.12f);
            material.mainTextureOffset = new Vector2(0.75f, 0.25f);
        }
    }

    /// <summary>
    /// Forty keyframes per pass: frames 0 to 19 ramp linearly toward a peak, frame 20 holds it, and
    /// frames 21 to 39 mirror the ramp back. One pass takes 0.1 + 20 × 0.05 + 0.1 + 3 × 0.08 + 15 ×
    /// 0.05 = 2.19 s.
    /// </summary>
    IEnumerator Olas()
    {
        // There is no exit condition, so the pulse repeats until the object is deactivated or
        // destroyed.
        while (true)
        {

            // 0
            yield return new WaitForSeconds(0.1f);
            // Frame 0 resets the tiling to 1 and the alpha to zero, so the pulse starts from the
            // unstretched texture.
            material.mainTextureOffset = new Vector2(0f, 0f);
            material.mainTextureScale = new Vector2(1f, 1f);
            material.color = new Color(1, 1, 1, 0f);

            // 1
            yield return new WaitForSeconds(0.05f);
            // Each outward frame moves offset y by -0.21/19 ≈ -0.01105, tiling y by -0.55/19 ≈
            // -0.02895 and alpha by 1/19 ≈ 0.05263. Frame 10, for example, gives 1 − 10 × 0.02895
            // ≈ 0.7105 tiling and 10/19 ≈ 0.5263 alpha.
            material.mainTextureOffset = new Vector2(0f, -0.011052f);
            // A tiling below 1 maps a smaller part of the texture across the surface, so the
            // texture stretches vertically as the pulse builds.
            material.mainTextureScale = new Vector2(1f, 0.9710526f);
            material.color = new Color(1, 1, 1, 0.05263158f);

            // 2
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.02210526f);
            material.mainTextureScale = new Vector2(1f, 0.9421052f);
            material.color = new Color(1, 1, 1, 0.1052632f);

            // 3
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.0331579f);
            material.mainTextureScale = new Vector2(1f, 0.9131579f);
            material.color = new Color(1, 1, 1, 0.1578947f);

            // 4
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.04421053f);
            material.mainTextureScale = new Vector2(1f, 0.8842105f);
            material.color = new Color(1, 1, 1, 0.2105263f);

            // 5
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.05526316f);
            material.mainTextureScale = new Vector2(1f, 0.8552632f);
            material.color = new Color(1, 1, 1, 0.2631579f);

            // 6
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.06631579f);
            material.mainTextureScale = new Vector2(1f, 0.8263158f);
            material.color = new Color(1, 1, 1, 0.3157895f);

            // 7
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.07736842f);
            material.mainTextureScale = new Vector2(1f, 0.7973684f);
            material.color = new Color(1, 1, 1, 0.368421f);

            // 8
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.08842105f);
            material.mainTextureScale = new Vector2(1f, 0.7684211f);
            material.color = new Color(1, 1, 1, 0.4210526f);

            // 9
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.09947369f);
            material.mainTextureScale = new Vector2(1f, 0.7394737f);
            material.color = new Color(1, 1, 1, 0.4736842f);

            // 10
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1105263f);
            material.mainTextureScale = new Vector2(1f, 0.7105263f);
            material.color = new Color(1, 1, 1, 0.5263158f);

            // 11
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1215789f);
            material.mainTextureScale = new Vector2(1f, 0.6815789f);
            material.color = new Color(1, 1, 1, 0.5789474f);

            // 12
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1326316f);
            material.mainTextureScale = new Vector2(1f, 0.6526316f);
            material.color = new Color(1, 1, 1, 0.6315789f);

            // 13
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1436842f);
            material.mainTextureScale = new Vector2(1f, 0.6236842f);
            material.color = new Color(1, 1, 1, 0.6842105f);

            // 14
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1547368f);
            material.mainTextureScale = new Vector2(1f, 0.5947368f);
            material.color = new Color(1, 1, 1, 0.7368421f);

            // 15
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1657895f);
            material.mainTextureScale = new Vector2(1f, 0.5657895f);
            material.color = new Color(1, 1, 1, 0.7894737f);

            // 16
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1768421f);
            material.mainTextureScale = new Vector2(1f, 0.5368421f);
            material.color = new Color(1, 1, 1, 0.8421053f);

            // 17
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1878947f);
            material.mainTextureScale = new Vector2(1f, 0.5078948f);
            material.color = new Color(1, 1, 1, 0.8947368f);

            // 18
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1989474f);
            material.mainTextureScale = new Vector2(1f, 0.4789474f);
            material.color = new Color(1, 1, 1, 0.9473684f);

            // 19
            yield return new WaitForSeconds(0.05f);
            // Frame 19 is the peak: offset y -0.21, tiling y 0.45 and full alpha.
            material.mainTextureOffset = new Vector2(0f, -0.21f);
            material.mainTextureScale = new Vector2(1f, 0.45f);
            material.color = new Color(1, 1, 1, 1f);

            // 20
            yield return new WaitForSeconds(0.05f);
            // Frame 20 repeats the peak values, so together with the 0.1 s wait before frame 21
            // the peak stays on screen for 0.15 s.
            material.mainTextureOffset = new Vector2(0f, -0.21f);
            material.mainTextureScale = new Vector2(1f, 0.45f);
            material.color = new Color(1, 1, 1, 1f);

            // 21
            yield return new WaitForSeconds(0.1f);
            // From here each frame copies an outward frame in reverse, with frame 21 matching 18
            // down to frame 38 matching 1.
            material.mainTextureOffset = new Vector2(0f, -0.1989474f);
            material.mainTextureScale = new Vector2(1f, 0.4789474f);
            material.color = new Color(1, 1, 1, 0.9473684f);

            // 22
            yield return new WaitForSeconds(0.08f);
            // Frames 22 to 24 wait 0.08 s each, so the first part of the fade-out runs slower than
            // the ramp up.
            material.mainTextureOffset = new Vector2(0f, -0.1878947f);
            material.mainTextureScale = new Vector2(1f, 0.5078948f);
            material.color = new Color(1, 1, 1, 0.8947368f);

            // 23
            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0f, -0.1768421f);
            material.mainTextureScale = new Vector2(1f, 0.5368421f);
            material.color = new Color(1, 1, 1, 0.8421053f);

            // 24
            yield return new WaitForSeconds(0.08f);
            material.mainTextureOffset = new Vector2(0f, -0.1657895f);
            material.mainTextureScale = new Vector2(1f, 0.5657895f);
            material.color = new Color(1, 1, 1, 0.7894737f);

            // 25
            yield return new WaitForSeconds(0.05f);
            // The remaining fifteen frames go back to 0.05 s steps.
            material.mainTextureOffset = new Vector2(0f, -0.1547368f);
            material.mainTextureScale = new Vector2(1f, 0.5947368f);
            material.color = new Color(1, 1, 1, 0.7368421f);

            // 26
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1436842f);
            material.mainTextureScale = new Vector2(1f, 0.6236842f);
            material.color = new Color(1, 1, 1, 0.6842105f);

            // 27
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1326316f);
            material.mainTextureScale = new Vector2(1f, 0.6526316f);
            material.color = new Color(1, 1, 1, 0.6315789f);

            // 28
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1215789f);
            material.mainTextureScale = new Vector2(1f, 0.6815789f);
            material.color = new Color(1, 1, 1, 0.5789474f);

            // 29
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.1105263f);
            material.mainTextureScale = new Vector2(1f, 0.7105263f);
            material.color = new Color(1, 1, 1, 0.5263158f);

            // 30
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.09947369f);
            material.mainTextureScale = new Vector2(1f, 0.7394737f);
            material.color = new Color(1, 1, 1, 0.4736842f);

            // 31
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.08842105f);
            material.mainTextureScale = new Vector2(1f, 0.7684211f);
            material.color = new Color(1, 1, 1, 0.4210526f);

            // 32
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.07736842f);
            material.mainTextureScale = new Vector2(1f, 0.7973684f);
            material.color = new Color(1, 1, 1, 0.368421f);

            // 33
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.06631579f);
            material.mainTextureScale = new Vector2(1f, 0.8263158f);
            material.color = new Color(1, 1, 1, 0.3157895f);

            // 34
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.05526316f);
            material.mainTextureScale = new Vector2(1f, 0.8552632f);
            material.color = new Color(1, 1, 1, 0.2631579f);

            // 35
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.04421053f);
            material.mainTextureScale = new Vector2(1f, 0.8842105f);
            material.color = new Color(1, 1, 1, 0.2105263f);

            // 36
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.0331579f);
            material.mainTextureScale = new Vector2(1f, 0.9131579f);
            material.color = new Color(1, 1, 1, 0.1578947f);

            // 37
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.02210526f);
            material.mainTextureScale = new Vector2(1f, 0.9421052f);
            material.color = new Color(1, 1, 1, 0.1052632f);

            // 38
            yield return new WaitForSeconds(0.05f);
            material.mainTextureOffset = new Vector2(0f, -0.011052f);
            material.mainTextureScale = new Vector2(1f, 0.9710526f);
            material.color = new Color(1, 1, 1, 0.05263158f);

            // 39
            yield return new WaitForSeconds(0.05f);
            // Frame 39 equals frame 0. The loop then waits 0.1 s and writes frame 0 again, leaving
            // about 0.15 s at zero alpha between pulses.
            material.mainTextureOffset = new Vector2(0f, 0f);
            material.mainTextureScale = new Vector2(1f, 1f);
            material.color = new Color(1, 1, 1, 0f);
        }
    }
}
