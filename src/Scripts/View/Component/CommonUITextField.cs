/*
 * Adds styling and optional integer-only input to the UITextField on the same object. Awake sizes
 * the border and chooses which SpriteText shows the text. Start collects every UITextField under
 * the parent for focus coloring, sets validation, commit and focus handlers for number-only
 * fields, and starts a per-frame loop that enforces the disabled color. Number-only input keeps
 * digits plus a leading minus sign. An optional CoerceIntValue callback can rewrite the parsed
 * value during focus, commit and validation.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class CommonUITextField : MonoBehaviour
{
    private const float textOffset = 6f;
    [SerializeField] Color normalColor = new Color();
    [SerializeField] Color focusColor = new Color();
    [SerializeField] Color disabledColor = new Color();
    [SerializeField] bool numberOnly = false;

    [SerializeField] SpriteText alphamericText;
    [SerializeField] SpriteText uiText;
    [SerializeField] SimpleSprite border;

    protected List<UITextField> fields = new List<UITextField>();

    private UITextField textField;

    private void Awake()
    {
        // Needs a UITextField on this object and an assigned border, because both are used
        // immediately.
        textField = GetComponent<UITextField>();
        border.SetSize(textField.width, textField.height);
        SetSpriteText();
    }

    private void Start()
    {
        ScanChildren();

        if ( numberOnly )
        {
            textField.SetValidationDelegate(Validate);
            textField.SetCommitDelegate(Commit);
            textField.SetFocusDelegate(Focus);
            textField.commitOnLostFocus = true;
        }

        // This runs for every field, number-only or not, so focusing a field recolors its
        // siblings.
        textField.SetFocusDelegate(OnInput);
        StartCoroutine(CheckControllEnabled());
    }

    private void OnDisabled()
    {
        StopAllCoroutines();
    }

    private void OnInput(UITextField field)
    {
        // Every field under the parent, this one included, is set to the normal or disabled color
        // based on the focused field's enabled flag. The focused field then gets the focus color
        // unless this component's own field is disabled.
        foreach (UITextField t in fields)
        {
            t.SetColor(field.controlIsEnabled ? normalColor : disabledColor);
        }

        field.SetColor(textField.controlIsEnabled ? focusColor : disabledColor);
    }

    public IEnumerator CheckControllEnabled()
    {
        while (true)
        {
            // Runs every frame for as long as the coroutine lives, and sets disabledColor again
            // whenever the field is disabled but showing another color.
            if ( !textField.controlIsEnabled && textField.Color != disabledColor )
            {
                textField.SetColor( disabledColor );
            }
            yield return null;
        }
    }

    private void ScanChildren()
    {
        fields.Clear();

        // With no parent the list stays empty, and OnInput recolors only the focused field.
        if (transform.parent)
        {
            UITextField[] siblings = transform.parent.GetComponentsInChildren<UITextField>();
            foreach (UITextField t in siblings)
            {
                fields.Add(t);
            }
        }
    }

    private void SetSpriteText()
    {
        SpriteText sText;
        Vector3 localPos = new Vector3();

        // Number-only text sits near the right edge and other text near the left. A field 120 wide
        // gives x = 60 - 6 = 54 or -54.
        float fieldWidth = textField.width / 2f - textOffset;

        if (numberOnly)
        {
            sText = alphamericText;
            localPos.x = fieldWidth;
        }
        else
        {
            sText = uiText;
            localPos.x = -fieldWidth;
        }

        localPos.z = -0.1f;
        sText.transform.localPosition = localPos;
        
        // 設定用UI のスプライトテキストを持ってくる
        textField.spriteText = sText;
    }
    
    public int IntValue { get; private set; }

    public Func<int, int> CoerceIntValue { get; set; }

    public void SetText( string str )
    {
        textField.Text = str;
        Validate( null, str );
    }

    private void Coerce()
    {
        // Does nothing when there is no callback or when the current text is not an integer, such
        // as empty text or a lone minus sign. Otherwise it stores the coerced value in IntValue
        // and writes it back as text.
        var coerce = CoerceIntValue;

        if( coerce == null )
        {
            return;
        }

        int oldValue;

        if( !int.TryParse( textField.Text, out oldValue ) )
        {
            return;
        }

        int newValue = coerce( oldValue );

        IntValue = newValue;
        textField.Text = newValue.ToString();
    }

    private void Focus( IKeyFocusable field )
    {
        Coerce();
    }

    private void Commit( IKeyFocusable field )
    {
        Coerce();
    }

    private string Validate(UITextField field, string text, ref int insertionPoint)
    {
        // Keeps each character that passes CheckValidCharacter at its original index, so "-12a3"
        // gives "-123" and "1-2" gives "12". Coerce reads the field's current text, not this
        // filtered result.
        var result = new string( text.Select( ( c, i ) => new { i, c } ).Where( x => CheckValidCharacter( x.i , x.c ) ).Select( x => x.c ).ToArray() );
        Coerce();
        return result;
    }

    // 内部からもよばれる
    private string Validate(UITextField field, string text)
    {
        // SetText also calls this with a null field and throws away the filtered string it
        // returns.
        var result = new string( text.Select( ( c, i ) => new { i, c } ).Where( x => CheckValidCharacter( x.i, x.c ) ).Select( x => x.c ).ToArray() );
        Coerce();
        return result;
    }

    private static bool CheckValidCharacter(int index, char c)
    {
        if( '0' <= c && c <= '9' )
        {
            return true;
        }
        // A minus sign is allowed only as the very first character of the text.
        if( index == 0 && c == '-' )
        {
            return true;
        }

        return false;
    }

}
