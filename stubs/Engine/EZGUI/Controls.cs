// Stand-in for EZ GUI: the controls - AutoSpriteControlBase, UIButton, UIListItem, UIScrollKnob, UIRadioBtn,
// UIStateToggleBtn, UISlider, UIProgressBar and UITextField. They keep their state (text, data, enabled, hidden,
// value, toggle state) and their delegates. Host-facing: Tap() on every control delivers PRESS, TAP, RELEASE through
// the virtual OnInput(ref POINTER_INFO); UITextField.Type(string) enters text as the on-screen keyboard would.
using System.Collections.Generic;
using UnityEngine;

public class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
    public string text = "";
    public SpriteText spriteText;
    public object data;
    [SerializeField]
    protected bool m_controlIsEnabled = true;
    protected EZInputDelegate inputDelegate;
    protected EZValueChangedDelegate changeDelegate;
    // Set once Awake has run; before that, state changes are only stored (subclasses draw in their overrides).
    protected bool m_started;

    protected override void Awake()
    {
        base.Awake();
        if (spriteText == null)
        {
            MakeSpriteText();
        }
        m_started = true;
        ShowState();
    }

    // Applies the stored state through the (overridable) state setters.
    protected virtual void ShowState()
    {
    }

    private void MakeSpriteText()
    {
        var go = new GameObject("spriteText");
        go.transform.parent = transform;
        spriteText = go.AddComponent<SpriteText>();
        spriteText.Text = text;
    }

    public virtual string Text
    {
        get { return spriteText != null ? spriteText.Text : text; }
        set
        {
            text = value ?? "";
            if (spriteText == null)
            {
                MakeSpriteText();
            }
            spriteText.Text = text;
        }
    }

    public object Data
    {
        get { return data; }
        set { data = value; }
    }

    public virtual bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { m_controlIsEnabled = value; }
    }

    public override void Hide(bool tf)
    {
        base.Hide(tf);
        if (spriteText != null)
        {
            spriteText.Hide(tf);
        }
    }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        EZInput.ToContainer(this, ref ptr);
        if (inputDelegate != null)
        {
            inputDelegate(ref ptr);
        }
    }

    public void OnInput(POINTER_INFO ptr)
    {
        OnInput(ref ptr);
    }

    // Host-facing: a finger tap (PRESS, TAP, RELEASE with targetObj = this), at a screen point when given. Ignored,
    // returning false, when the control is disabled, hidden or its GameObject inactive.
    public bool Tap(Vector3 devicePos = default(Vector3))
    {
        return EZInput.Tap(this, IsHidden(), devicePos);
    }

    public void SetInputDelegate(EZInputDelegate del)
    {
        inputDelegate = del;
    }

    public void AddInputDelegate(EZInputDelegate del)
    {
        inputDelegate += del;
    }

    public void RemoveInputDelegate(EZInputDelegate del)
    {
        inputDelegate -= del;
    }

    public void SetValueChangedDelegate(EZValueChangedDelegate del)
    {
        changeDelegate = del;
    }

    public void AddValueChangedDelegate(EZValueChangedDelegate del)
    {
        changeDelegate += del;
    }

    public void RemoveValueChangedDelegate(EZValueChangedDelegate del)
    {
        changeDelegate -= del;
    }

    protected void ValueChanged()
    {
        if (changeDelegate != null)
        {
            changeDelegate(this);
        }
    }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE
    {
        NORMAL,
        OVER,
        ACTIVE,
        DISABLED
    }

    public SpriteRoot[] layers = new SpriteRoot[1];
    protected CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;

    // What a prefab wires without code: the method of a script that the button calls on an input event.
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;

    public CONTROL_STATE controlState
    {
        get { return m_ctrlState; }
    }

    protected override void ShowState()
    {
        var s = m_ctrlState == CONTROL_STATE.DISABLED ? CONTROL_STATE.NORMAL : m_ctrlState;
        SetControlState(m_controlIsEnabled ? s : CONTROL_STATE.DISABLED);
    }

    public override bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set
        {
            m_controlIsEnabled = value;
            if (!m_started)
            {
                return;
            }
            if (!value)
            {
                DisableMe();
            }
            else
            {
                SetControlState(CONTROL_STATE.NORMAL);
            }
        }
    }

    protected virtual void DisableMe()
    {
        SetControlState(CONTROL_STATE.DISABLED);
    }

    public virtual void SetControlState(CONTROL_STATE s)
    {
        m_ctrlState = s;
        if (m_started)
        {
            SetState((int)s);
        }
    }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (m_controlIsEnabled && !IsHidden())
        {
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
            {
                SetControlState(CONTROL_STATE.ACTIVE);
            }
            else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
                     || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
            {
                SetControlState(CONTROL_STATE.NORMAL);
            }
        }
        base.OnInput(ref ptr);
        if (ptr.evt == whenToInvoke && scriptWithMethodToInvoke != null && methodToInvoke != "")
        {
            scriptWithMethodToInvoke.SendMessage(methodToInvoke);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            ValueChanged();
        }
    }
}

public class UIListItem : UIButton, IUIListObject
{
    private int index;
    private UIScrollList list;

    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public UIScrollList List
    {
        get { return list; }
        set { list = value; }
    }
}

public class UIScrollKnob : UIButton
{
}

public class UIRadioBtn : AutoSpriteControlBase
{
    public enum CONTROL_STATE
    {
        True,
        False,
        Disabled
    }

    private static readonly List<UIRadioBtn> buttons = new List<UIRadioBtn>();

    public bool useParentForGrouping = true;
    public int radioGroup;
    public bool defaultValue;
    protected bool btnValue;
    protected CONTROL_STATE state = CONTROL_STATE.False;

    protected override void Awake()
    {
        btnValue = btnValue || defaultValue;
        buttons.Add(this);
        base.Awake();
    }

    protected virtual void OnDestroy()
    {
        buttons.Remove(this);
    }

    protected override void ShowState()
    {
        SetButtonState(true);
    }

    public bool Value
    {
        get { return btnValue; }
        set
        {
            bool previous = btnValue;
            btnValue = value;
            if (value)
            {
                PopOtherButtonsInGroup();
            }
            SetButtonState(false);
            if (previous != value)
            {
                ValueChanged();
            }
        }
    }

    public void SetGroup(int groupID)
    {
        radioGroup = groupID;
    }

    private object GroupKey
    {
        get { return useParentForGrouping ? (object)transform.parent : radioGroup; }
    }

    private void PopOtherButtonsInGroup()
    {
        buttons.RemoveAll(b => b == null);
        foreach (var other in buttons.ToArray())
        {
            if (!ReferenceEquals(other, this) && other.btnValue && Equals(other.GroupKey, GroupKey))
            {
                other.Value = false;
            }
        }
    }

    public override bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set
        {
            m_controlIsEnabled = value;
            SetButtonState(false);
        }
    }

    protected virtual void SetButtonState(bool suppressTransition)
    {
        state = m_controlIsEnabled ? (btnValue ? CONTROL_STATE.True : CONTROL_STATE.False) : CONTROL_STATE.Disabled;
        if (m_started)
        {
            SetState((int)state);
        }
    }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && m_controlIsEnabled && !IsHidden())
        {
            Value = true;
        }
        base.OnInput(ref ptr);
    }
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
    // State names come from the prefab in EZ GUI; here two by default, and a name asked for that is unknown
    // is added as a new state.
    public string[] stateNames = { "Normal", "Selected" };
    public int defaultState;
    protected int curStateIndex;

    // What a prefab wires without code: the method of a script that the button calls when tapped.
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";

    protected override void Awake()
    {
        curStateIndex = defaultState;
        base.Awake();
    }

    protected override void ShowState()
    {
        if (m_controlIsEnabled)
        {
            SetToggleState(curStateIndex, true);
        }
        else
        {
            DisableMe();
        }
    }

    public int StateNum
    {
        get { return curStateIndex; }
    }

    public string StateName
    {
        get { return curStateIndex < stateNames.Length ? stateNames[curStateIndex] : ""; }
    }

    public override bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set
        {
            m_controlIsEnabled = value;
            if (!m_started)
            {
                return;
            }
            if (!value)
            {
                DisableMe();
            }
            else
            {
                SetToggleState(curStateIndex);
            }
        }
    }

    protected virtual void DisableMe()
    {
        if (m_started)
        {
            SetState(stateNames.Length);
        }
    }

    public int ToggleState()
    {
        SetToggleState((curStateIndex + 1) % stateNames.Length);
        return curStateIndex;
    }

    public void SetToggleState(int s)
    {
        SetToggleState(s, false);
    }

    public virtual void SetToggleState(int s, bool suppressTransition)
    {
        curStateIndex = Mathf.Clamp(s, 0, stateNames.Length - 1);
        if (m_started)
        {
            SetState(curStateIndex);
        }
    }

    public void SetToggleState(string stateName)
    {
        SetToggleState(stateName, false);
    }

    public void SetToggleState(string stateName, bool suppressTransition)
    {
        int i = System.Array.IndexOf(stateNames, stateName);
        if (i < 0)
        {
            var names = new List<string>(stateNames);
            names.Add(stateName);
            stateNames = names.ToArray();
            i = stateNames.Length - 1;
        }
        SetToggleState(i, suppressTransition);
    }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && m_controlIsEnabled && !IsHidden())
        {
            ToggleState();
            ValueChanged();
            if (scriptWithMethodToInvoke != null && methodToInvoke != "")
            {
                scriptWithMethodToInvoke.SendMessage(methodToInvoke);
            }
        }
        base.OnInput(ref ptr);
    }
}

public class UISlider : AutoSpriteControlBase
{
    public float defaultValue;
    public Vector2 knobSize = new Vector2(16f, 16f);
    public SpriteRoot[] knobLayers = new SpriteRoot[0];
    public float stopKnobFromEdge;
    protected UIScrollKnob knob;
    protected float m_value;

    /// <summary>
    /// Start here only sets the value from defaultValue and never creates a knob, so knob stays
    /// null in this stub, unlike EZ GUI's slider, which builds its scroll knob when it starts.
    /// </summary>
    public override void Start()
    {
        base.Start();
        m_value = Mathf.Clamp01(defaultValue);
    }

    public float Value
    {
        get { return m_value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v != m_value)
            {
                m_value = v;
                ValueChanged();
            }
        }
    }

    public Vector3 CalcKnobStartPos()
    {
        return new Vector3(-width / 2f + stopKnobFromEdge, 0f, 0f);
    }
}

public class UIProgressBar : AutoSpriteControlBase
{
    protected float m_value;

    public float Value
    {
        get { return m_value; }
        // Setting the value here only stores it clamped to 0..1 and draws nothing, unlike EZ GUI's
        // progress bar, which also resizes its filled part to match.
        set { m_value = Mathf.Clamp01(value); }
    }
}

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
    public delegate string ValidationDelegate(UITextField field, string text, ref int insertionPoint);

    public delegate void FocusDelegate(UITextField field);

    public int maxLength;
    public bool multiline;
    public bool password;
    public bool commitOnLostFocus;
    public TouchScreenKeyboardType type;
    protected ValidationDelegate validationDelegate;
    protected FocusDelegate focusDelegate;
    protected EZKeyboardCommitDelegate commitDelegate;

    public string Content
    {
        get { return Text; }
    }

    public void SetValidationDelegate(ValidationDelegate del)
    {
        validationDelegate = del;
    }

    public void SetFocusDelegate(FocusDelegate del)
    {
        focusDelegate = del;
    }

    public void SetCommitDelegate(EZKeyboardCommitDelegate del)
    {
        commitDelegate = del;
    }

    // Keyboard input as EZ GUI takes it: length limit, validation, then the text and the value-changed delegates.
    public string SetInputText(string input, ref int insert)
    {
        string s = input ?? "";
        if (maxLength > 0 && s.Length > maxLength)
        {
            s = s.Substring(0, maxLength);
        }
        insert = Mathf.Min(insert, s.Length);
        if (validationDelegate != null)
        {
            s = validationDelegate(this, s, ref insert);
        }
        Text = s;
        ValueChanged();
        return s;
    }

    public void Commit()
    {
        if (commitDelegate != null)
        {
            commitDelegate(this);
        }
    }

    // Host-facing: focus the field (focus delegate), enter the whole text through SetInputText and commit
    // (commit delegate), as the on-screen keyboard does when the player presses Done. Ignored, returning false,
    // when the field is disabled, hidden or its GameObject inactive.
    public bool Type(string input)
    {
        if (!m_controlIsEnabled || IsHidden() || !gameObject.active)
        {
            return false;
        }
        if (focusDelegate != null)
        {
            focusDelegate(this);
        }
        int insert = (input ?? "").Length;
        SetInputText(input, ref insert);
        Commit();
        return true;
    }
}
