/*
 * Shows a small popup for a tapped map tile: its name and coordinates, owner, alliance, a rank
 * title and an element icon, with detail, dispatch and close buttons. Awake finds the shared
 * TileOutlineAndDetailController and SortieController by scene object name. Start sets the
 * captions, wires the buttons and caches the panel that Close hides. Display stores the view
 * model, fills the fields, moves the window away from the tap and starts a coroutine. One frame
 * later, that coroutine raises TroopDispatchTutorialChanged with a tutorial picked from the
 * distance between the current village and the tile. _IsClose records whether Close ran, so
 * OnDisable clears the tutorial only when the panel is disabled some other way.
 */
using UnityEngine;
using System;
using System.Collections;
using FennoRo.ViewModels;
using FennoRo.Views;
using FennoRo.RPC;
using FennoRo.Constant;
using FennoRo.Infrastructure;
using FennoRo.Models;


public class MapTileOutlineView : EventDrivenBehavior {

    /// <summary>
    /// Local x positions for the two sides the window can be placed on.
    /// </summary>
    const float leftPosX = -130f;
    const float rightPosX = 130f;

    [SerializeField]
    CommonPanelBackground background;
    [SerializeField]
    SimpleSprite element;
    [SerializeField]
    SpriteText territoryName;
    [SerializeField]
    SpriteText ownerLabel;
    [SerializeField]
    SpriteText ownerName;
    [SerializeField]
    SpriteText allianceLabel;
    [SerializeField]
    SpriteText allianceName;
    [SerializeField]
    UIButton detailButton;
    [SerializeField]
    UIButton dispatchButton;
    /// <summary>
    /// Listeners receive a tutorial and a world position. A null tutorial with Vector3.zero is sent
    /// to clear whatever was shown before.
    /// </summary>
    public event Action<FennoRo.ViewModels.Tutorial, Vector3> TroopDispatchTutorialChanged;

    TileOutlineAndDetailController _panelController;
    SortieController _sortieController;
    UIBistateInteractivePanel _uiPanel;

    MapTileDetailViewModel _viewModel;

    bool _IsClose;

    /// <summary>
    /// Found by name on first use and cached afterwards. The check relies on Unity's overloaded
    /// bool test for destroyed objects.
    /// </summary>
    MapController mapController;

    /// <summary>
    /// Requires scene objects named TileOutlineAndDetailController and SortieController to exist
    /// when this panel wakes.
    /// </summary>
    private void Awake()
    {
        _panelController = GameObject.Find("TileOutlineAndDetailController").GetComponent<TileOutlineAndDetailController>();
        _sortieController = GameObject.Find("SortieController").GetComponent<SortieController>();
    }

    void Start () {
        ownerLabel.Text = "[#24162A]" + TermDefinition.Instance.Owner;
        allianceLabel.Text = "[#24162A]" + TermDefinition.Instance.Alliance;
        detailButton.Text = TermDefinition.Instance.MapDetail;
        dispatchButton.Text = TermDefinition.Instance.Dispatch;

        detailButton.SetInputDelegate(OnDetailButton);
        dispatchButton.SetInputDelegate(OnDispatchButton);
        background.CloseButton.SetInputDelegate(OnCloseButton);

        _uiPanel = GetComponent<UIBistateInteractivePanel>();
    }

    public void Display(Vector3 pos, MapTileDetailViewModel model)
    {
        _viewModel = model;
        var tile = _viewModel.TilePos;

        _IsClose = false;

        // A tile with Detail takes its names from the village. A tile without Detail is labelled
        // as empty, with owner and alliance both shown as NPC.
        if (_viewModel.MapTile.Detail != null) {
            territoryName.Text = "[#24162A]" + _viewModel.MapTile.Detail.Village.VillageName + "\n(" + tile.X + "," + tile.Y + ")";
            ownerName.Text = _viewModel.MapTile.Detail.Village.User.UserName;
            allianceName.Text = _viewModel.MapTile.Detail.Village.Alliance.AllianceName;
        } else {
            territoryName.Text = "[#24162A]" + TermDefinition.Instance.EmptyTile + "\n(" + tile.X + "," + tile.Y + ")";
            ownerName.Text = TermDefinition.Instance.NPC;
            allianceName.Text = TermDefinition.Instance.NPC;
        }

        var territoryRankText = GameModel.Current.Map.GetTileRankString(_viewModel.MapTile);
        // The title joins the rank caption and the rank value with a space.
        background.Title = territoryRankText[0] + " " + territoryRankText[1];

        int tileElement = MapTileViewModel.GetTileElement(_viewModel.MapTile);

        // GetTileElement returns -1 for no element, which hides the icon. Any other value is used
        // as an index into ElementIconUVs.
        if (tileElement == -1) {
            element.Hide(true);
        } else {
            element.Hide(false);
            element.SetUVs(Constants.ElementIconUVs[tileElement]);
        }

        KeepAwayWindow(pos);
        StartCoroutine(CheckTutorialTileRank());
    }

    void KeepAwayWindow(Vector3 pos)
    {
        // A tap position with x above 0.5 places the window on the left, otherwise on the right.
        // For example, x 0.8 gives -130 and x 0.3 gives 130.
        float newPosX = (pos.x > 0.5f) ? leftPosX : rightPosX;
        transform.localPosition = new Vector3(newPosX, transform.localPosition.y, transform.localPosition.z);
    }

    public void Close()
    {
        _IsClose = true;
        _uiPanel.Hide();
    }

    /// <summary>
    /// Unlike the detail and dispatch buttons, closing this way also clears the tutorial and shows
    /// the location balloon again.
    /// </summary>
    public void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            Close();
            HideTroopDispatchTutorial();

            if (!mapController) {
                mapController = GameObject.Find("MapController").GetComponent<MapController>();
            }
            mapController.ShowLocationBalloon();
        }
    }

    void OnDetailButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            Close();
            // Close sets _IsClose first, so the resulting disable does not clear the tutorial.
            // Then the controller opens the detail window for the same tile.
            _panelController.DisplayMapTileDetailWindow(_viewModel.TilePos.X, _viewModel.TilePos.Y);
        }
    }

    void OnDispatchButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            Close();
            // Hands the tile position and data to the sortie controller after hiding this popup.
            _sortieController.Show(_viewModel.TilePos.X, _viewModel.TilePos.Y, _viewModel.MapTile);
        }
    }

    IEnumerator CheckTutorialTileRank()
    {
        // Waits one frame before choosing a tutorial.
        yield return null;

        if (TroopDispatchTutorialChanged != null) {
            // Clears any tutorial left from an earlier display before a new one is chosen.
            TroopDispatchTutorialChanged(null, Vector3.zero);

            var cityModel = GameModel.Current.City;
            var v = cityModel.Villages.GetById(cityModel.CurrentVillageId);

            var from = new FennoRo.Models.Point(v.VillageX, v.VillageY);
            var to = _viewModel.TilePos;

            int xDistance = Math.Abs(from.X - to.X);
            int yDistance = Math.Abs(from.Y - to.Y);

            // Adjacent means at most one step on each axis and not the same tile. For example,
            // village (10,10) and tile (11,9) is adjacent. Tile (12,10), or the village's own tile
            // (10,10), gets the warning message instead.
            if (xDistance > 1 || yDistance > 1 || (xDistance == 0 && yDistance == 0)) {
                Vector3 pos = new Vector3();
                pos = transform.position;
                // Moves the message to the side of the screen opposite the window's own x sign, at
                // a fixed height and two units nearer in z.
                pos.x = pos.x > 0 ? -84f : 84f;
                pos.y = 137f;
                pos.z -= 2;

                TroopDispatchTutorialChanged(
                    FennoRo.ViewModels.TutorialViewModel.GetCurrentQuestTutorial(FennoRo.ViewModels.TutorialName.WarningMessage),
                    pos);
                ShowMapTileGuide();
            } else {
                // For an adjacent tile with TilePower 1, the selection indicator is placed 40
                // units above the dispatch button. Other adjacent tiles get the panel message.
                if (_viewModel.MapTile.TilePower == 1) {
                    Vector3 pos = new Vector3();
                    pos = dispatchButton.transform.position;
                    pos.y += 40;
                    pos.z--;

                    TroopDispatchTutorialChanged(
                        FennoRo.ViewModels.TutorialViewModel.GetCurrentQuestTutorial(FennoRo.ViewModels.TutorialName.SelectionIndicator),
                        pos);
                } else {
                    Vector3 pos = new Vector3();
                    pos = transform.position;
                    pos.x = pos.x > 0 ? -72f : 72f;
                    pos.y = 137f;
                    pos.z -= 2;

                    TroopDispatchTutorialChanged(
                        FennoRo.ViewModels.TutorialViewModel.GetCurrentQuestTutorial(FennoRo.ViewModels.TutorialName.PanelMessage),
                        pos);
                    ShowMapTileGuide();
                }
            }
        }
    }

    /// <summary>
    /// Clears the tutorial when the panel is disabled without passing through Close. Setting the
    /// flag keeps this from happening twice.
    /// </summary>
    void OnDisable()
    {
        if(!_IsClose) {
            _IsClose = true;
            HideTroopDispatchTutorial();
        }
    }

    void HideTroopDispatchTutorial()
    {
        if (TroopDispatchTutorialChanged != null) {
            TroopDispatchTutorialChanged(null, Vector3.zero);
            ShowMapTileGuide();
        }
    }

    /// <summary>
    /// Asks the map controller to re-evaluate its own troop-dispatch tutorial after this popup's
    /// tutorial changes.
    /// </summary>
    void ShowMapTileGuide()
    {
        if (!mapController) {
            mapController = GameObject.Find("MapController").GetComponent<MapController>();
        }
        mapController.CheckTroopDispatchTutorial();
    }
}
