/*
 * Toggle-button counterpart of CommonUIButton. It maps the toggle's state index to the Normal or
 * Active frame and handles disabling through the controlIsEnabled setter. Awake builds the shared
 * CommonUIButtonStateChanger, Hide marks the button inactive so the deactive frame shows, and size
 * changes are copied onto the bordered sprite.
 */
using FennoRo.Views;
using UnityEngine;

[AddComponentMenu("TSS/CommonUIToggleButton")]
public class CommonUIStateToggleBtn : UIStateToggleBtn, ICommonUIButtonState
{
    /// <summary>
    /// Toggle index 0 counts as Normal, and every other index counts as selected.
    /// </summary>
    enum ToggleControlState { Normal, Selected }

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

    public override bool controlIsEnabled
    {
        get { return this.m_controlIsEnabled; }
        set
        {
            this.m_controlIsEnabled = value;

            // Disabling calls DisableMe, greys the caption and shows the disabled frame.
            // Re-enabling sends the current toggle index back through the base class instead of
            // setting ButtonState here.
            if (!value)
            {
                DisableMe();
                spriteText.Color = disabledColor;
                ButtonState = CommonUIButtonState.Disabled;
                changer.SetGUIBorder(ButtonState, isActive);
            }
            else
            {
                base.SetToggleState(curStateIndex);
            }
        }
    }

    public override void SetToggleState(int s, bool suppressTransition)
    {
        base.SetToggleState(s, suppressTransition);

        spriteText.Color = defaultColor;
        // curStateIndex 0 gives Normal, and 1 or any higher index gives Active. The caption is
        // reset to the default color on every call.
        ButtonState = (curStateIndex == (int) ToggleControlState.Normal)
            ? CommonUIButtonState.Normal : CommonUIButtonState.Active;
        changer.SetGUIBorder(ButtonState, isActive);
    }
}
