/*
 * Shows the pending territory queue entry (level-up, conversion or removal) for the tile held in
 * the controller's view model, with a live countdown and a cancel button. Begin must be called
 * first. It stores the controller, detail view and view model, hooks the button, attaches to the
 * current game model and shows or hides itself according to the queue already present. Queue Add
 * and Remove updates for the same village toggle the view. Show passes the entry to the detail
 * view's CheckButtonsDisable. Dismiss clears _queue, closes any open dialog and deactivates the
 * object. While _queue is non-null, Update refreshes the countdown every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Infrastructure;

public class QueueTerritoryView : GameEventDrivenBehavior
{
    [SerializeField]
    SpriteText territoryText;
    [SerializeField]
    SpriteText queueTimeText;
    [SerializeField]
    UIButton cancelButton;

    /// <summary>
    /// The entry being displayed. Null means hidden and stops the per-frame refresh.
    /// </summary>
    QueueTerritory _queue;
    TileOutlineAndDetailController _controller;
    MapTileDetailView _mapTileDetailView;
    MapTileDetailViewModel _viewModel;

    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        model.Map.TerritoryQueue.Updated += Updated;
    }

    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        model.Map.TerritoryQueue.Updated -= Updated;
    }

    public void Begin(MapTileDetailView mapTileDetailView, TileOutlineAndDetailController controller)
    {
        _controller = controller;
        _mapTileDetailView = mapTileDetailView;
        _viewModel = _controller.ViewModel;

        cancelButton.SetInputDelegate(OnTouchCancel);

        SetGame(GameModel.Current);
        Initialize();
    }


    void Initialize()
    {
        // A tile with no Detail has no village id to look up, so the view is dismissed.
        if (_viewModel != null && _viewModel.MapTile.Detail != null) {
            var queue = GameModel.Current.Map.TerritoryQueue.GetByVillageID(
                _viewModel.MapTile.Detail.Village.VillageId);

            if (queue != null) {
                Show(queue);
                    }else{
                Dismiss();
            }
        } else {
            Dismiss();
        }
    }

    void Updated(QueueUpdateType type, IEnumerable<QueueTerritory> items)
    {
        // Ignores queue updates while the enclosing panel is inactive.
        if (!transform.parent.gameObject.active)
            return;

        // Takes the first entry in the update whose village id matches the shown tile. Updates for
        // other villages are ignored.
        MapTile tile = _viewModel.MapTile.Detail;
        QueueTerritory queue = null;

        if (tile != null) {
            foreach (var item in items) {
                if (item.VillageId == tile.Village.VillageId) {
                    queue = item;
                    break;
                }
            }
        }

        if (queue == null)
            return;

        if (_viewModel != null && _viewModel.MapTile.Detail != null &&
            _viewModel.MapTile.Detail.Village.VillageId == queue.VillageId) {

            switch (type) {
            case QueueUpdateType.Add:
                if (queue != null) {
                    Show(queue);
                }
                break;
            case QueueUpdateType.Remove:
                if (queue != null) {
                    Dismiss();
                }
                break;
            }
        }
    }

    void Update()
    {
        if (_queue != null) {
            queueTimeText.Text = _queue.GetRemainingTimeString(GameModel.Current.Now);
        }
    }

    /// <summary>
    /// A tap opens a confirmation through the controller. On accept, the queue entry for this
    /// village is cancelled, the detail view's buttons are re-evaluated with no queue, and the view
    /// is dismissed.
    /// </summary>
    void OnTouchCancel(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            _controller.CancelTerritoryQueue(t => {
                GameModel.Current.Map.TerritoryQueue.CancelQueue(
                    _viewModel.MapTile.Detail.Village.VillageId
                    );
                _mapTileDetailView.CheckButtonsDisable(null);
                Dismiss();
            });
        }
    }

    /// <summary>
    /// Operation kinds not listed here leave the previous caption text in place.
    /// </summary>
    void SetQueue(QueueTerritory queue)
    {
        _queue = queue;
        switch ((QueueOperationKind)queue.OperationKindId) {
        case QueueOperationKind.LevelUp:
            territoryText.Text = TermDefinition.Instance.DuringLevelUp;
            break;
        case QueueOperationKind.TerritoryToVillage:
            territoryText.Text = TermDefinition.Instance.DuringTerritoryToVillage;
            break;
        case QueueOperationKind.VillageToTerritory:
            territoryText.Text = TermDefinition.Instance.DuringVillageToTerritory;
            break;
        case QueueOperationKind.RemoveTerritory:
            territoryText.Text = TermDefinition.Instance.DuringDestruction;
            break;
        }
        queueTimeText.Text = queue.GetRemainingTimeString(GameModel.Current.Now);
    }

    void Show(QueueTerritory queue)
    {
        SetQueue(queue);
        gameObject.SetActiveRecursively(true);
        _mapTileDetailView.CheckButtonsDisable(queue);
    }

    public void Dismiss()
    {
        _queue = null;
        _controller.CloseDialogWindow();
        // Deactivates this object and all of its children.
        gameObject.SetActiveRecursively(false);
    }

}
