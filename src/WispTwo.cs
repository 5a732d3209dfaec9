/*
 * WispTwo is a UI wisp that keeps a random base colour and pulses its alpha between 0 and 1 at 1
 * unit per second, reversing at each end. Saving stores local position, the direction flag and the
 * current colour including alpha. Restoring rebuilds the base colour from the saved RGB, so the
 * pulse resumes from the saved alpha.
 */
using System.Collections.Generic;
using CoreEngine.SaveManager;
using UnityEngine;
using UnityEngine.UI;

using SampleCoder = CoreEngine.SaveManager.SampleCoder;

public class WispTwo : AbstractWisp
{
    private Image img;
    private Color startColor;
    private bool increaseAlpha;

    private const float AlphaChangeSpeed = 1f;

    public override void InitWisp()
    {
        this.img = this.GetComponent<Image>();
        this.startColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        this.img.color = this.startColor;
        this.enabled = true;
    }

    private void Update()
    {
        float newAlpha;
        // increaseAlpha starts false and the base colour starts opaque, so a new wisp begins by
        // fading out.
        if (this.increaseAlpha)
            newAlpha = this.img.color.a + AlphaChangeSpeed * Time.deltaTime;
        else
            newAlpha = this.img.color.a - AlphaChangeSpeed * Time.deltaTime;
        // Clamping makes exactly 0 and 1 reachable, which the equality checks below need. For
        // example, alpha 0.99 plus a step of 0.02 gives 1.01, which is clamped to 1 and reverses
        // the direction.
        newAlpha = Mathf.Clamp01(newAlpha);
        if (newAlpha == 1f) this.increaseAlpha = false;
        if (newAlpha == 0f) this.increaseAlpha = true;
        this.img.color = new Color(this.startColor.r, this.startColor.g, this.startColor.b, newAlpha);
    }

    protected override string[] PreservedStrings()
    {
        var p = SampleCoder.Convert.VecToString(this.transform.localPosition);
        var b = SampleCoder.Convert.BoolToString(this.increaseAlpha);
        var c = SampleCoder.Convert.ColorToString(this.img.color);
        // The order must match indices 0 to 2 in RestoreStrings.
        return new[] {p, b, c};
    }

    protected override List<PreservableObject>[] PreservedSubjects()
    {
        return null;
    }

    protected override void RestoreStrings(string[] stored)
    {
        this.transform.localPosition = SampleCoder.Convert.StringToVec(stored[0]);
        this.increaseAlpha = SampleCoder.Convert.StringToBool(stored[1]);
        this.img = this.GetComponent<Image>();
        this.img.color = SampleCoder.Convert.StringToColor(stored[2]);
        // Alpha is forced to 1 because only the RGB channels of startColor are used, and Update
        // writes alpha separately.
        this.startColor = new Color(this.img.color.r, this.img.color.g, this.img.color.b, 1f);
    }

    protected override void RestoreSubjects(List<int>[] records)
    {
        
    }
}
