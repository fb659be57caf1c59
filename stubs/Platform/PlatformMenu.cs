// Stand-in for the account platform's menu (PlatformMenuController, a component of the vendor SDK's
// account-link panel, not rebuilt): it shows the messages the game sets and closes with its back
// button. The platform's own sign-in is not there; its answer reaches the game as the device plugin
// would send it (the host's `hook ReceivedActivation true`).
using UnityEngine;

public class PlatformMenuController : MonoBehaviour
{
    [SerializeField]
    SpriteText headerMessage;
    [SerializeField]
    SpriteText subMessage;
    [SerializeField]
    UIButton backButton;

    bool isClearCache;

    void Awake()
    {
        backButton.SetInputDelegate(OnBackButton);
    }

    public void SetBackButtonMessage(string message)
    {
        backButton.Text = message;
    }

    public void SetHeaderMessage(string message)
    {
        headerMessage.Text = message;
    }

    public void SetSubMessage(string message)
    {
        subMessage.Text = message;
    }

    // whether the platform's sign-in page starts without the web view's cookies
    public void SetIsClearCache(bool clear)
    {
        isClearCache = clear;
    }

    void OnBackButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GetComponent<UIPanel>().Dismiss();
        }
    }
}
