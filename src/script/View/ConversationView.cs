/*
 * Shows a dialog message typed out one character at a time and split into pages at each '%'.
 * SetMessage resets the state and splits the text, and FixedUpdate appends characters of the
 * current page. Taps complete the current page, move to the next one, or, after the last page,
 * raise Completed. WindowSize and Modal lay out the frame and toggle the modal screen.
 */
using UnityEngine;

public class ConversationView : MonoBehaviour
{
    #region define
    //ウインドウの下部から入れる場合のウインドウサイズのパディング
    const float windowBottomPadding = 10.0f;

    //ウインドウ下部からテキストの出力場所までの間隔
    const float textOffsetY = 8.0f;
    #endregion

    [SerializeField]
    private SpriteText dialogText;

    //ただのタップを受け取る為に必要
    [SerializeField]
    private UIButton tapButton;

    [SerializeField]
    private SimpleSprite modalScreen;

    [SerializeField]
    private GameObject window;

    /// <summary>
    /// Number of fixed steps counted since the last typed character.
    /// </summary>
    private int fps;

    private string[] words;

    private int index;

    private bool isFinish;

    private char[] typingChar;

    /// <summary>
    /// Index of the next character in the current page.
    /// </summary>
    private int count;

    /// <summary>
    /// A character is typed when fps reaches this rate. Because fps is reset to 0 and then
    /// incremented in the same step, one character appears every third fixed step.
    /// </summary>
    private int fpsRate = 3;

    /// <summary>
    /// True while a page is fully shown and waiting for a tap; it starts true so nothing is typed
    /// before SetMessage.
    /// </summary>
    private bool isStop = true;

    private void Awake()
    {
        this.tapButton.SetInputDelegate(this.OnTap);
    }

    public event System.Action Completed;

    /// <summary>
    /// ダイアログの大きさを設定する。
    /// </summary>
    public Vector2 WindowSize
    {
        set
        {
            this.SetWindow(value);
        }
    }

    /// <summary>
    /// モーダルスクリーンの有無を設定する。
    /// </summary>
    public bool Modal
    {
        set
        {
            this.SetModal(value);
        }
    }

    private void SetWindow(Vector2 size)
    {
        var frame = this.window.GetComponent<exSpriteBorder>();
        frame.width = size.x;
        frame.height = size.y;

        var pos = new Vector3();
        // The window's bottom edge stays at y = -150 whatever its height, and the text y works out
        // to height - 152. A height of 96 gives a window center of -102 and text at -56.
        pos.y = -(150f - size.y / 2f);
        this.window.transform.localPosition = pos;

        var textPos = new Vector3(-171f, -56f, -0.02f);
        textPos.y = -(150f + windowBottomPadding - textOffsetY - size.y);
        this.dialogText.transform.localPosition = textPos;
    }

    private void SetModal(bool modal)
    {
        var ms = this.modalScreen;
        ms.Hide(!modal);
        ms.gameObject.SetActiveRecursively(modal);
    }

    private void RaiseCompleted()
    {
        var ev = this.Completed;
        if (ev != null)
        {
            ev();
        }
    }

    private void OnTap(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            count = 0;
            if (words != null)
            {
                if (!isFinish)
                {
                    // Before the last page, a tap while typing shows the whole page, and a tap on
                    // a finished page clears the text and starts typing the next one.
                    if (index < words.Length - 1)
                    {
                        if (!isStop)
                        {
                            dialogText.Text = words[index];
                            isStop = true;
                        }
                        else
                        {
                            dialogText.Text = string.Empty;
                            index++;
                            isStop = false;
                        }
                    }
                    else
                    {
                        // On the last page, a tap shows the page in full and marks the message
                        // finished; the next tap raises Completed.
                        index = words.Length - 1;
                        dialogText.Text = words[index];
                        isStop = true;
                        isFinish = true;
                    }
                }
                else
                {
                    RaiseCompleted();
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (!isStop && fps >= fpsRate && words != null)
        {
            if (count < words[index].Length)
            {
                dialogText.Text = dialogText.Text + words[index].ToCharArray()[count];
            }
            // Example: for the page "Hi", count 0 types 'H' and advances, and count 1 types 'i'
            // and stops. An empty page stops without typing anything.
            if (count >= words[index].ToCharArray().Length - 1)
            {
                isStop = true;
                count = 0;
                if (index == (words.Length - 1))
                {
                    isFinish = true;
                }

            }
            else
            {
                count++;
            }
            fps = 0;
        }

        fps++;
    }

    public void SetMessage(string txt)
    {
        this.Reset();
        // Example: "Hello%Bye" gives two pages.
        this.words = txt.Split('%');
    }

    public void Reset()
    {
        dialogText.Text = string.Empty;
        isFinish = false;
        index = 0;
        count = 0;
        isStop = false;
    }
}
