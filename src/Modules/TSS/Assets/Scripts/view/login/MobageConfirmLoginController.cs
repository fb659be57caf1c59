/*
 * Drives a Mobage-only login screen: if a Mobage user ID is already known it goes straight to the
 * Title scene, otherwise it fades in and opens the Mobage login dialog. A completed login is sent
 * through UpdateLoginInfo; success shows a message whose Close button leads to Title, while a
 * cancelled login steps the scene changer back. A RETENTION error leads either to Title or, when
 * it carries no message, to a logout prompt whose close button logs out and then shows a final
 * dialog leading to Title.
 */
using FennoRo.Models;
using UnityEngine;
using FennoRo.Infrastructure;
using FennoRo.Models.Tasks;

/// <summary>
/// Mobage専用のタイトル画面コントローラ
/// </summary>
public class MobageConfirmLoginController : EventDrivenBehavior
{
    private void Start()
    {
        // Any non-null ID skips both the fade and the dialog, even an empty string.
        if (GameModel.Current.Mobage.MobageUserID != null)
        {
            ChangeSceneToTitle();
        }
        else
        {
            GameModel.Current.Fader.AdjustScreen();
            GameModel.Current.Fader.FadeIn();

            GameModel.Current.Mobage.ShowLoginDialog(
                OnLoginComplete,
                null,
                OnLoginCancel);
        }
    }

    private void ChangeSceneToTitle()
    {
        GameModel.Current.SceneChanger.Change("Title", null);
    }

    private void OnLoginComplete(string userId)
    {
        // The login alone does not move on; the user id is first registered through
        // UpdateLoginInfo, whose outcome decides the next dialog.
        GameModel.Current.Mobage.UpdateLoginInfo(userId, OnUpdateLoginInfoComplete, OnUpdateLoginInfoError);
    }

    private void OnLoginCancel()
    {
        GameModel.Current.SceneChanger.Back();
    }

    private void OnUpdateLoginInfoComplete()
    {
        GameModel.Current.ShowDialog(
            TermDefinition.Instance.MobageLoginCompleteMessage,
            new CommonDialogWindow.ButtonStruct(
                TermDefinition.Instance.Close,
                t =>
                {
                    GameModel.Current.CloseDialog();
                    ChangeSceneToTitle();
                }),
            null);
    }

    private void OnUpdateLoginInfoError(RpcoderException error)
    {
        // Only the RETENTION error type is handled; any other type leaves the screen as it is,
        // with no dialog.
        if (error.ErrorType == "RETENTION")
        {
            if (string.IsNullOrEmpty(error.Message))
            {
                ShowLogoutDialog();
            }
            else
            {
                ChangeSceneToTitle();
            }
        }
    }

    private void ShowLogoutDialog()
    {
        var closeButton = new CommonDialogWindow.ButtonStruct(
            TermDefinition.Instance.Close,
            f =>
            {
                System.Action next = () =>
                {
                    ShowConfirmDialog(
                        TermDefinition.Instance.GoToTitle,
                        () =>
                        {
                            ChangeSceneToTitle();
                        });
                };
                // The same continuation is given as both callbacks, so whichever one Logout
                // invokes leads to the Go-to-Title dialog.
                GameModel.Current.Mobage.Logout(next, next);
                GameModel.Current.CloseDialog();
            });
        GameModel.Current.ShowDialog(
            TermDefinition.Instance.MobageConfirmLogout,
            closeButton,
            null,
            CommonDialogWindow.DialogSize.Wide
            );
    }

    private void ShowConfirmDialog(string text, System.Action onAccept, System.Action onDecline)
    {
        var acceptButton = new CommonDialogWindow.ButtonStruct(
            TermDefinition.Instance.Accept,
            f =>
            {
                // Each button runs its callback, when one is given, before closing the dialog; a
                // null callback just closes it.
                if (onAccept != null)
                {
                    onAccept();
                }
                GameModel.Current.CloseDialog();
            });
        var declineButton = new CommonDialogWindow.ButtonStruct(
            TermDefinition.Instance.Decline,
            f =>
            {
                if (onDecline != null)
                {
                    onDecline();
                }
                GameModel.Current.CloseDialog();
            });
        GameModel.Current.ShowDialog(
            text,
            acceptButton,
            declineButton);
    }

    private void ShowConfirmDialog(string text, System.Action onAccept)
    {
        var closeButton = new CommonDialogWindow.ButtonStruct(
            TermDefinition.Instance.Close,
            f =>
            {
                if (onAccept != null)
                {
                    onAccept();
                }
                GameModel.Current.CloseDialog();
            });
        GameModel.Current.ShowDialog(
            text,
            closeButton,
            null);
    }
}
