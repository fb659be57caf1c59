/*
 * Shows a choice between logging in through Mobage and starting without logging in, and moves to
 * the Title scene once either path finishes. Start fades the screen in, fills the labels and tap
 * handlers from TermDefinition, then hides the panel's close button so the player has to pick one
 * of the two buttons.
 */
using FennoRo.Models;
using UnityEngine;

public class CheckMobageLogin : MonoBehaviour
{
    #region SerializeField

    [SerializeField]
    private CommonPanelBackground commonPanelBackground;

    [SerializeField]
    private SpriteText descriptionText;

    [SerializeField]
    private CommonUIButton loginStartButton;

    [SerializeField]
    private CommonUIButton lightServiceStartButton;
    #endregion

    void Start()
    {
        GameModel.Current.Fader.AdjustScreen();
        GameModel.Current.Fader.FadeIn();
        ShowSelectDialog();
        this.commonPanelBackground.CloseButton.Hide(true);
    }

    private void ShowSelectDialog()
    {
        this.descriptionText.Text = TermDefinition.Instance.MobageLoginSelectDescription;
        this.loginStartButton.Text = TermDefinition.Instance.MobageLoginOrMobageRegist;
        this.lightServiceStartButton.Text = TermDefinition.Instance.DontLoginStart;
        loginStartButton.SetInputDelegate(this.OnLoginStartButton);
        lightServiceStartButton.SetInputDelegate(this.OnLightServiceStartButton);
    }

    /// ---------------------------
    /// Login Button delegate method
    /// ---------------------------
    private void OnLoginStartButton(ref POINTER_INFO ptr)
    {
        // Only a TAP event acts; other pointer events reaching the delegate are ignored. The scene
        // changes only from the success callback, which receives the user id but does not use it.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.Mobage.ShowLoginDialog(
            (string id) =>
            {
                GameModel.Current.SceneChanger.Change("Title");
                GameModel.Current.CloseDialog();
            },
            () =>
            {
            }
        );

        }
    }

    /// ----------------------------------
    /// Light Service Button delegate method
    /// ----------------------------------
    private void OnLightServiceStartButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Unlike the login path, this changes scene at once with no Mobage call.
            GameModel.Current.SceneChanger.Change("Title");
            GameModel.Current.CloseDialog();
        }
    }
} 
