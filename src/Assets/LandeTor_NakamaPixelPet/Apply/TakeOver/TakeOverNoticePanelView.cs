/*
 * Shows a take-over notice panel: Start sets the shared background's title, and SetData puts the
 * card count into the notice message.
 */
using UnityEngine;

public class TakeOverNoticePanelView : MonoBehaviour
{
    [SerializeField]
    private CommonPanelBackground background;

    [SerializeField]
    private SpriteText noticeMessage;

    public UIButton CloseButton
    {
        get
        {
            // Returns the background's button rather than one of this view's own.
            return background.CloseButton;
        }
    }

    void Start()
    {
        background.Title = TermDefinition.Instance.TakeOverNoticeTitle;
    }

    public void SetData(int cardNum)
    {
        // Adds the same colour markup prefix used in TakeOverWorldView.
        noticeMessage.Text = "[#24162A]" + string.Format(
            TermDefinition.Instance.TakeOverNoticeMessage,
            cardNum);
    }
}
