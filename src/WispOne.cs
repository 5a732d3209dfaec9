/*
 * WispOne is a UI wisp that spins about its forward axis at 20 degrees per second and switches to
 * a random colour every 2 seconds. InitWisp randomizes its starting angle and colour and enables
 * it. Saving stores local position, local Euler angles, the colour timer and the colour as four
 * strings, and RestoreStrings reads them back by the same indices.
 */
using System.Collections.Generic;
using CoreEngine.SaveManager;
using UnityEngine;
using UnityEngine.UI;

using SampleCoder = CoreEngine.SaveManager.SampleCoder;

public class WispOne : AbstractWisp
{
    private Image img;
    private float changeColorTimer;

    private const float ChangeColorPeriod = 2f;
    private const float RotateSpeed = 20f;


    public override void InitWisp()
    {
        // The integer overload excludes the maximum, so the starting angle is a whole number from
        // 0 to 358.
        this.transform.localRotation = Quaternion.Euler(0, 0, Random.Range(0, 359));
        this.img = this.GetComponent<Image>();
        this.img.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        this.changeColorTimer = 0f;
        this.enabled = true;
    }

    private void Update()
    {
        this.changeColorTimer += Time.deltaTime;
        // The test is strictly greater than, and resetting to zero drops the overshoot; a timer of
        // 2.03 restarts at 0.
        if (this.changeColorTimer > ChangeColorPeriod)
        {
            this.changeColorTimer = 0f;
            this.img.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        }

        // At 20 degrees per second a full turn takes 18 seconds.
        this.transform.Rotate(Vector3.forward, RotateSpeed * Time.deltaTime);
    }

    protected override string[] PreservedStrings()
    {
        var v1 = SampleCoder.Convert.VecToString(this.transform.localPosition);
        var v2 = SampleCoder.Convert.VecToString(this.transform.localEulerAngles);
        var f1 = SampleCoder.Convert.FloatToString(this.changeColorTimer);
        var c1 = SampleCoder.Convert.ColorToString(this.img.color);
        // The order here must match indices 0 to 3 in RestoreStrings.
        return new[] {v1, v2, f1, c1};
    }

    protected override List<PreservableObject>[] PreservedSubjects()
    {
        return null;
    }

    protected override void RestoreStrings(string[] stored)
    {
        this.transform.localPosition = SampleCoder.Convert.StringToVec(stored[0]);
        this.transform.localEulerAngles = SampleCoder.Convert.StringToVec(stored[1]);
        this.changeColorTimer = SampleCoder.Convert.StringToFloat(stored[2]);
        // InitWisp is the only other place that assigns img, so fetching it here lets a restored
        // wisp set its colour without InitWisp.
        this.img = GetComponent<Image>();
        this.img.color = SampleCoder.Convert.StringToColor(stored[3]);
    }

    protected override void RestoreSubjects(List<int>[] records)
    {
        
    }
}
