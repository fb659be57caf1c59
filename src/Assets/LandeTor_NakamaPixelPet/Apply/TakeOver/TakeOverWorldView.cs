/*
 * Fills the take-over screen's header and caution labels, putting the card count into the caution
 * text, and can blank both labels again.
 */
using UnityEngine;

public class TakeOverWorldView : MonoBehaviour
{
    [SerializeField]
    private SpriteText headerMessage;

    [SerializeField]
    private SpriteText cautionMessage;

    public void SetData(int takingOverCardNum)
    {
        headerMessage.Text = "[#24162A]" + TermDefinition.Instance.TakeOverHeaderMessage;

        cautionMessage.Text = "[#24162A]" + string.Format(
            TermDefinition.Instance.TakeOverCautionMessage,
            takingOverCardNum);
    }

    /// <summary>
    /// Clears both labels until SetData fills them again.
    /// </summary>
    public void ClearString()
    {
        headerMessage.Text = string.Empty;
        cautionMessage.Text = string.Empty;
    }
}
