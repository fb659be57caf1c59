/*
 * Extends the UI button so every control-state change also updates a bordered sprite frame and the
 * caption tint, and can optionally drop taps that arrive soon after an accepted one. Awake builds
 * a CommonUIButtonStateChanger from the serialized sprite, border, atlas and frame indices before
 * running the base Awake. SetControlState maps the base control state to a CommonUIButtonState,
 * and Hide records visibility so that a hidden button shows the deactive frame. The
 * tap-suppression flag is set and cleared by a coroutine started through
 * GameModel.Current.StartTask.
 */
using System.Collections;
using FennoRo.Models;
using FennoRo.Views;
using UnityEngine;

[AddComponentMenu("TSS/CommonUIButton")]
public class CommonUIButton : UIButton, ICommonUIButtonState
{
    /// <summary>
    /// Atlas frame indices. Disabled and deactive default to 9 and 10; the other three are 0 unless
    /// set in the inspector.
    /// </summary>
    [SerializeField] int disabledAtlasIndex = 9;
    [SerializeField] int deactiveAtlasIndex = 10;
    [SerializeField] exSpriteBorder buttonExSprite;
    [SerializeField] exGUIBorder buttonExBorder;
    [SerializeField] exAtlas buttonExAtlas;
    [SerializeField] int normalAtlasIndex;
    [SerializeField] int overAtlasIndex;
    [SerializeField] int activeAtlasIndex;

    [SerializeField] bool suppressButtonMashing = true;
    /// <summary>
    /// Seconds after an accepted tap during which later taps are ignored.
    /// </summary>
    [SerializeField] float invlidTime = 0.5f;

    private CommonUIButtonStateChanger changer;
    private bool isActive = true;
    private bool isSuppressing;

    // Glow
    private Color defaultColor = new Color(1f, 1f, 1f, 1f);
    private Color disabledColor = new Color(0.78f, 0.78f, 0.78f, 1f);

    public CommonUIButtonState ButtonState { get; private set; }

    protected override void Awake()
    {
        // Built before base.Awake. ButtonState still holds its enum default here, so the first
        // frame applied is the one for that default state.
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
        // Hidden means not active, and SetGUIBorder then shows the deactive frame whatever
        // ButtonState is. The null check covers Hide being called before Awake has created the
        // changer.
        isActive = !tf;
        if (changer != null)
        {
            changer.SetGUIBorder(ButtonState, isActive);
        }
    }

    public override void SetSize(float w, float h)
    {
        base.SetSize(w, h);
        // Keeps the bordered sprite the same size as the control. The changer must already exist,
        // so this works only after Awake.
        changer.SetSize(w, h);
    }

    public override void SetControlState(CONTROL_STATE s)
    {
        base.SetControlState(s);
        // Any state other than OVER, ACTIVE or DISABLED falls through to Normal. Only DISABLED
        // dims the caption to the grey disabledColor.
        if (s == CONTROL_STATE.OVER)
        {
            spriteText.Color = defaultColor;
            ButtonState = CommonUIButtonState.Over;
        }
        else if (s == CONTROL_STATE.ACTIVE)
        {
            spriteText.Color = defaultColor;
            ButtonState = CommonUIButtonState.Active;
        }
        else if (s == CONTROL_STATE.DISABLED)
        {
            spriteText.Color = disabledColor;
            ButtonState = CommonUIButtonState.Disabled;
        }
        else
        {
            spriteText.Color = defaultColor;
            ButtonState = CommonUIButtonState.Normal;
        }
        changer.SetGUIBorder(ButtonState, isActive);
    }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        // Only TAP events are throttled, and every other pointer event goes straight to the base.
        // While suppressing, a tap returns early and never reaches base.OnInput.
        if (suppressButtonMashing && ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (isSuppressing)
            {
                return;
            }
            // With invlidTime at 0.5, a second tap 0.3 seconds after the first is dropped, and one
            // at 0.6 seconds goes through.
            GameModel.Current.StartTask(new Solleren.IteratorTasks.Task(SuppressButtonMashing()));
        }
        base.OnInput(ref ptr);
    }

    private IEnumerator SuppressButtonMashing()
    {
        isSuppressing = true;
        yield return new WaitForSeconds(invlidTime);
        isSuppressing = false;
    }
}
