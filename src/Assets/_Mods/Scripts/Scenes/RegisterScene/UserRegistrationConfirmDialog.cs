/*
 * Confirmation dialog for registration with accept, retry, close and select-position buttons. Show
 * activates it, sets the text and stores the two callbacks. Close and decline only hide it. Accept
 * and select-position call the stored callbacks, which must hide the dialog themselves.
 * IsSelectPosition records that the last action was select-position, and Show resets it.
 */
using UnityEngine;

public class UserRegistrationConfirmDialog : MonoBehaviour {

    private System.Action OnAccept;
    private System.Action OnSelectPosition;

    [SerializeField]
    SpriteText dialogText;
    [SerializeField]
    SpriteText naviText;
    [SerializeField]
    UIButton AcceptButton;
    [SerializeField]
    UIButton DeclineButton;
    [SerializeField]
    UIButton CloseButton;
    [SerializeField]
    UIButton SelectPositionButton;

    /// <summary>
    /// Read by the name entry view's OnEnable to decide whether to reopen this dialog.
    /// </summary>
    public bool IsSelectPosition { get; set; }

    void Start()
    {
        AcceptButton.Text = TermDefinition.Instance.Confirm;
        DeclineButton.Text = TermDefinition.Instance.Retry;
        SelectPositionButton.Text = TermDefinition.Instance.SelectPosition;
        naviText.Text = "[#24162A]"+ TermDefinition.Instance.SelectPositionNaviText;
        CloseButton.SetInputDelegate(OnCloseButton);
        DeclineButton.SetInputDelegate(OnDeclineButton);
        AcceptButton.SetInputDelegate(OnAcceptButton);
        SelectPositionButton.SetInputDelegate(OnSelectPositionButton);
        IsSelectPosition = false;
    }

    public void Show(string text, System.Action onAccept, System.Action onSelectPosition)
    {
        gameObject.SetActiveRecursively(true);
        // Reset on every show, so only a select-position tap after this point sets the flag.
        IsSelectPosition = false;
        dialogText.Text = "[#24162A]" + text;
        OnAccept = onAccept;
        OnSelectPosition = onSelectPosition;
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            Hide();
        }
    }

    private void OnAcceptButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The callback is set only by Show, so Show must run before this button can work.
            OnAccept();
        }
    }

    private void OnDeclineButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            Hide();
        }
    }
    private void OnSelectPositionButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Set before the callback so the view enabled by the callback already sees it.
            IsSelectPosition = true;
            OnSelectPosition();
        }
    }

}
