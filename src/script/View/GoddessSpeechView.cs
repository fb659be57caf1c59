/*
 * Shows a speech message in a ConversationView inside a panel brought in by the scene's
 * UIPanelManager, and runs a callback when the conversation completes.
 */
using UnityEngine;

public class GoddessSpeechView : MonoBehaviour
{

    UIPanelManager panelManager;

    [SerializeField]
    ConversationView conversationView;

    System.Action _completeFunction;

    void Awake()
    {
        panelManager = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
    }

    void OnEnable()
    {
        // Removing the handler before adding it keeps a single subscription however often the
        // object is enabled.
        conversationView.Completed -= Completed;
        conversationView.Completed += Completed;
        var size = new Vector2(452, 96);
        conversationView.WindowSize = size;
        conversationView.gameObject.SetActiveRecursively(true);
        conversationView.Modal = false;
    }

    //会話が終終わると呼ばれる
    void Completed()
    {
        if (_completeFunction != null)
        {
            this._completeFunction();
            // Unsubscribes after the callback runs, so one call finishes one conversation.
            conversationView.Completed -= Completed;
        }
    }

    public void Call(string msg, System.Action completeFunc)
    {

        if (panelManager == null)
        {
            // Looks up the panel manager when Call runs before Awake has.
            Awake();
        }
        panelManager.BringIn(GetComponent<UIPanel>());

        _completeFunction = completeFunc;
        conversationView.Completed -= Completed;
        conversationView.Completed += Completed;
        conversationView.SetMessage(msg);
    }
}
