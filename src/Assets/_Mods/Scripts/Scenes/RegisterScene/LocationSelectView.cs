/*
 * Lets the player choose a starting direction for their castle, or a random one, and confirm it in
 * a dialog. Start fills a table of directions, all selectable at first, labels and wires the
 * buttons, and asks the server which directions still have room. When that request succeeds, the
 * four compass entries are updated. A tap on a direction opens a confirmation, or a notice if the
 * direction is full. Accepting writes the direction id and name into the shared view model and
 * invokes MoveForward. The _isSelectLocation flag lets only one dialog open at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.Models;

public class LocationSelectView : MonoBehaviour
{
    public enum DirectionID
    {
        RandomDirection,
        NorthEast,
        NorthWest,
        SouthEast,
        SouthWest,
    }
    [SerializeField]
    private UIButton directionNEButton;
    [SerializeField]
    private UIButton directionNWButton;
    [SerializeField]
    private UIButton directionSEButton;
    [SerializeField]
    private UIButton directionSWButton;
    [SerializeField]
    private UIButton directionRandomButton;
    [SerializeField]
    private UIButton backButton;
    [SerializeField]
    private ConversationView conversationView;

    public System.Action MoveForward;
    public System.Action MoveBack;

    /// <summary>
    /// Display name and availability for one direction. Availability changes when the server's
    /// vacancy answer arrives.
    /// </summary>
    public class DirectionInfo
    {
        public DirectionInfo(string direcitonName, bool canSelect)
        {
            DirectionName = direcitonName;
            CanSelect = canSelect;
        }
        public string DirectionName { get; set; }
        public bool CanSelect { get; set; }
    }
    /// <summary>
    /// Keyed by the DirectionID value cast to int.
    /// </summary>
    Dictionary<int, DirectionInfo> directions = new Dictionary<int, DirectionInfo>();

    private WorldSelectionViewModel viewModel;
    public WorldSelectionViewModel ViewModel
    {
        set { viewModel = value; }
    }

    /// <summary>
    /// Set when a direction tap opens a dialog, and cleared by every button of that dialog. Further
    /// direction taps are ignored in the meantime.
    /// </summary>
    bool _isSelectLocation = false;

    void Start()
    {
        // Every entry starts selectable, so until the vacancy request returns, or if it fails, any
        // direction can be confirmed.
        directions.Add((int)DirectionID.RandomDirection, new DirectionInfo(TermDefinition.Instance.RandomDirection, true));
        directions.Add((int)DirectionID.NorthEast, new DirectionInfo(TermDefinition.Instance.NorthEast, true));
        directions.Add((int)DirectionID.NorthWest, new DirectionInfo(TermDefinition.Instance.NorthWest, true));
        directions.Add((int)DirectionID.SouthEast, new DirectionInfo(TermDefinition.Instance.SouthEast, true));
        directions.Add((int)DirectionID.SouthWest, new DirectionInfo(TermDefinition.Instance.SouthWest, true));

        backButton.Text = TermDefinition.Instance.Back;
        directionNEButton.Text = TermDefinition.Instance.NorthEast;
        directionNWButton.Text = TermDefinition.Instance.NorthWest;
        directionSEButton.Text = TermDefinition.Instance.SouthEast;
        directionSWButton.Text = TermDefinition.Instance.SouthWest;
        directionRandomButton.Text = TermDefinition.Instance.RandomDirection;

        backButton.SetInputDelegate(OnBack);
        directionNEButton.SetInputDelegate(CreatePressDirectionRoutine((int)DirectionID.NorthEast));
        directionNWButton.SetInputDelegate(CreatePressDirectionRoutine((int)DirectionID.NorthWest));
        directionSEButton.SetInputDelegate(CreatePressDirectionRoutine((int)DirectionID.SouthEast));
        directionSWButton.SetInputDelegate(CreatePressDirectionRoutine((int)DirectionID.SouthWest));
        directionRandomButton.SetInputDelegate(CreatePressDirectionRoutine((int)DirectionID.RandomDirection));

        GameModel.Current.IndicatorController.BeginIndicator();
        // Runs asynchronously. The indicator stays up until the result arrives, and the random
        // option never gets a vacancy update.
        GameModel.Current.GetVacancyOfDirection()
            .OnComplete(t =>
            {
                GameModel.Current.IndicatorController.EndIndicator();
                // On error the table is left as it was, with every direction still selectable.
                if (t.Error == null)
                {
                    directions[(int)DirectionID.NorthEast].CanSelect = t.Result.Northeast;
                    directions[(int)DirectionID.NorthWest].CanSelect = t.Result.Northwest;
                    directions[(int)DirectionID.SouthEast].CanSelect = t.Result.Southeast;
                    directions[(int)DirectionID.SouthWest].CanSelect = t.Result.Southwest;
                }
            });
    }

    /// <summary>
    /// Builds one tap handler per button, each closing over its direction id.
    /// </summary>
    EZInputDelegate CreatePressDirectionRoutine(int dir)
    {
        return (ref POINTER_INFO ptr) =>
        {
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !_isSelectLocation) {
                _isSelectLocation = true;
                ConfirmPopup(dir);
            }
        };
    }

    void OnEnable()
    {
        GameModel.Current.KpiDriver.LogEvent("LocationSelect");
        if (conversationView != null)
        {
            conversationView.Completed += CompletedMessage;
            conversationView.WindowSize = new Vector2(452.0f, 46.0f);
            conversationView.gameObject.SetActiveRecursively(true);
            conversationView.Modal = true;
            conversationView.SetMessage(TermDefinition.Instance.PleaseSelectYourStartingLocation);
        }
    }
    private void CompletedMessage()
    {
        if (conversationView != null)
        {
            conversationView.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Picks the entry by its position among the dictionary values rather than by key.
    /// </summary>
    private void ConfirmPopup(int id)
    {
        var info = directions.Values.ElementAt(id);
        if (info.CanSelect)
        {
            // ConfirmStartingLocation is a format string that receives the direction name as its
            // first argument.
            GameModel.Current.ShowDialog(string.Format(TermDefinition.Instance.ConfirmStartingLocation, info.DirectionName), new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, (f) =>
            {
                // Clearing the flag first re-enables direction taps once the dialog is gone.
                _isSelectLocation = false;
                viewModel.directionId = id;
                viewModel.directionName = info.DirectionName;
                GameModel.Current.CloseDialog();
                if (MoveForward != null)
                {
                    MoveForward();
                }
            }), new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, (f) =>
            {
                _isSelectLocation = false;
                GameModel.Current.CloseDialog();
            }));
        }
        else
        {
            // Full direction: only a close button is offered, and the view model is left
            // unchanged.
            GameModel.Current.ShowDialog(TermDefinition.Instance.NoVacancyDirection, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, t =>
                            {
                                GameModel.Current.CloseDialog();
                                _isSelectLocation = false;
                            }), null);
        }
    }

    /// <summary>
    /// Not gated by _isSelectLocation, so back works even while a dialog is pending.
    /// </summary>
    private void OnBack(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (MoveBack != null)
            {
                MoveBack();
            }
        }
    }
}
