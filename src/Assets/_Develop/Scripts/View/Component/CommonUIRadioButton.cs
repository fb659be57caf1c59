/*
 * Radio-button counterpart of CommonUIButton. It keeps a bordered sprite and the caption tint in
 * step with the base radio button's state index, using a CommonUIButtonStateChanger built in
 * Awake. Hide switches to the deactive frame while the button is hidden. SetButtonState is
 * overridden so that applying the state the button is already in runs with the transition
 * suppressed.
 */
using FennoRo.Views;
using UnityEngine;

[AddComponentMenu("TSS/CommonUIRadioButton")]
public class CommonUIRadioBtn : UIRadioBtn, ICommonUIButtonState
{
    [SerializeField] int disabledAtlasIndex = 9;
    [SerializeField] int deactiveAtlasIndex = 10;
    [SerializeField] exSpriteBorder buttonExSprite;
    [SerializeField] exGUIBorder buttonExBorder;
    [SerializeField] exAtlas buttonExAtlas;
    [SerializeField] int normalAtlasIndex;
    [SerializeField] int overAtlasIndex;
    [SerializeField] int activeAtlasIndex;

    private CommonUIButtonStateChanger changer;
    private bool isActive = true;

    // Glow
    private Color defaultColor = new Color(1f, 1f, 1f, 1f);
    private Color disabledColor = new Color(0.78f, 0.78f, 0.78f, 1f);

    public CommonUIButtonState ButtonState { get; private set; }

    protected override void Awake()
    {
        changer = new CommonUIButtonStateChanger(
            buttonExSprite,
            buttonExBorder,
            normalAtlasIndex,
            overAtlasIndex,
            activeAtlasIndex,
            disabledAtlasIndex,
            deactiveAtlasIndex,
            buttonExAtlas,
            width,
            height,
            ButtonState);
        base.Awake();
    }

    public override void Hide(bool tf)
    {
        base.Hide(tf);
        isActive = !tf;
        if (changer != null)
        {
            changer.SetGUIBorder(ButtonState, isActive);
        }
    }

    public override void SetSize(float w, float h)
    {
        base.SetSize(w, h);
        changer.SetSize(w, h);
    }

    /// <summary>
    /// Indices 0 and 4 both map to Active, 1 to Normal, 2 to Disabled and 3 to Over. Any other
    /// index leaves ButtonState and the text color unchanged but still applies the frame again.
    /// </summary>
    public override void SetState(int index)
    {
        base.SetState(index);
        switch (index)
        {
            case 0:
                spriteText.Color = defaultColor;
                ButtonState = CommonUIButtonState.Active;
                break;
            case 1:
                spriteText.Color = defaultColor;
                ButtonState = CommonUIButtonState.Normal;
                break;
            case 2:
                spriteText.Color = disabledColor;
                ButtonState = CommonUIButtonState.Disabled;
                break;
            case 3:
                spriteText.Color = defaultColor;
                ButtonState = CommonUIButtonState.Over;
                break;
            case 4:
                spriteText.Color = defaultColor;
                ButtonState = CommonUIButtonState.Active;
                break;
        }
        changer.SetGUIBorder(ButtonState, isActive);
    }

    protected override void SetButtonState(bool suppressTransition)
    {
        var suppress = suppressTransition;
        var currentState = this.state;
        // Works out the state the base would target. Enabled and true gives True, enabled and
        // false gives False, and disabled gives Disabled.
        var newState = (controlIsEnabled) ? (btnValue ? CONTROL_STATE.True : CONTROL_STATE.False) : (CONTROL_STATE.Disabled);
        // If the button is already in that state, for example True while still selected,
        // suppression is forced on so no transition runs for an unchanged state. Otherwise the
        // caller's flag is passed through.
        if (currentState == newState)
        {
            suppress = true;
        }
        base.SetButtonState(suppress);
    }
}
