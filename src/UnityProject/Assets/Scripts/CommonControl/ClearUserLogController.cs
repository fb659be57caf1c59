/*
 * Shows a red caution message with a back button and a clear-log button. Start wires both buttons
 * and fades the scene in. Tapping clear empties the stored login token, clears the web view cache,
 * shows the finished message and hides the clear button. Tapping back changes to the Title scene.
 */
using UnityEngine;
using FennoRo.Models;

public class ClearUserLogController : MonoBehaviour
{
    // インスペクタで設定する
    [SerializeField]
    private SpriteText message;
    [SerializeField]
    private UIButton backButton;
    [SerializeField]
    private UIButton clearLogButton;

    //--------------------------
    // Use this for initialization
    //--------------------------
    void Start()
    {
        clearLogButton.SetInputDelegate(ClearLogButtonDelegate);
        backButton.SetInputDelegate(BackButtonDelegate);
        GameModel.Current.SceneChanger.FadeIn();

        // The bracketed prefix is a color tag inside the SpriteText string, so the caution is
        // drawn in that color rather than the default.
        message.Text = "[#FF3C3C]" + TermDefinition.Instance.ClearUserLogCaution;
        backButton.Text = TermDefinition.Instance.Back;
        clearLogButton.Text = TermDefinition.Instance.TakeActionClearUserLog;
    }

    //ログクリアボタンデリゲート
    void ClearLogButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.LoginInfo.LoginToken = string.Empty;
            GameModel.Current.WebViewController.ClearWebCache();
            message.Text = "[#FF3C3C]" + TermDefinition.Instance.ClearUserLogFinished;
            // Once the button is hidden, only back remains, so the clear can be triggered once per
            // time this screen is shown.
            clearLogButton.Hide(true);
        }
    }

    //戻るボタンデリゲート
    void BackButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Change("Title");
        }
    }

}
