/*
 * Shows one- or two-button dialogs through an IDialogManager. Every button runs an optional
 * callback and then closes the dialog. The OK and accept/decline helpers all go through ShowDialog
 * and take their button labels from TermDefinition.Instance. The async variant turns the button
 * clicks into a Task<bool> by way of a TaskCompletionSource.
 */
using System;
using Solleren.IteratorTasks;

namespace FennoRo.Models
{
    public static class DialogExtensions
    {
        public static void ShowOkDialog(this IDialogManager manager, string message)
        {
            ShowDialog(manager, message, TermDefinition.Instance.Ok, null, null, null);
        }

        /// <summary>
        /// The task completes with true on accept and false on decline. If manager is null,
        /// ShowDialog returns early and the task never completes.
        /// </summary>
        public static Task<bool> ShowAcceptDeclineDialogAsync(this IDialogManager manager, string confirmText)
        {
            var tcs = new TaskCompletionSource<bool>();
            ShowDialog(manager, confirmText,
                TermDefinition.Instance.Accept, () => tcs.SetResult(true),
                TermDefinition.Instance.Decline, () => tcs.SetResult(false));
            return tcs.Task;
        }

        public static void ShowAcceptDeclineDialog(this IDialogManager manager, string confirmText, Action acceptAction)
        {
            ShowDialog(manager, confirmText,
                TermDefinition.Instance.Accept, acceptAction,
                TermDefinition.Instance.Decline, null);
        }

        public static void ShowDialog(this IDialogManager manager, string message,
            string rightText, Action rightAction,
            string leftText, Action leftAction)
        {
            // A null manager makes every helper here do nothing.
            if (manager == null)
                return;

            // The caller's action runs first, and the dialog is closed afterward whether or not an
            // action was given.
            var rightButton = new CommonDialogWindow.ButtonStruct(rightText, f =>
            {
                if (rightAction != null)
                    rightAction();
                manager.CloseDialog();
            }, null);
            CommonDialogWindow.ButtonStruct leftButton = null;

            // Without leftText, leftButton stays null and is passed to the manager as null. This
            // is how ShowOkDialog and the other helpers give a single button.
            if (leftText != null)
            {
                leftButton = new CommonDialogWindow.ButtonStruct(leftText, f =>
                {
                    if (leftAction != null)
                        leftAction();
                    manager.CloseDialog();
                }, null);
            }

            manager.ShowDialog(message, rightButton, leftButton, null, CommonDialogWindow.DialogSize.Auto, CommonDialogWindow.AlignmentType.Center);
        }
    }
}
