/*
 * Slider whose knob layers stay centred on the knob and can be resized at runtime.
 */
using UnityEngine;

/// <summary>
/// 共通スクロールバー
/// </summary>
public class CommonScrollBar : UISlider
{
    public override void Start()
    {
        base.Start();
        foreach (SpriteRoot layer in knobLayers)
        {
            layer.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    public void SetPosition(float width, float height) {
        knobSize.x = width;
        knobSize.y = height;
        foreach (SpriteRoot layer in knobLayers)
        {
            layer.SetSize(width, height);
            layer.transform.localPosition = new Vector3(0, 0, 0);
            // A zero width hides the layers by scaling them to zero.
            layer.transform.localScale = width != 0 ? Vector3.one : Vector3.zero;
        }

        // Half the width is kept as the edge margin before the knob's start position is
        // recomputed.
        stopKnobFromEdge = width / 2;
        if (knob != null) {
            knob.transform.localPosition = CalcKnobStartPos();
        }
    }

}
