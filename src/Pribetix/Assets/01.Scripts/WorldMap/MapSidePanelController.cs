/*
 * Builds the map screen's side buttons and routes their taps to slide-in panels. Awake finds
 * MapController, subscribes to BattleQueueView's attack button creation and instantiates the tile
 * label, unit and position buttons. Start caches the axis and battle queue components and
 * dismisses the panels whenever the web view opens. Taps bring in the village list, battle queue
 * or coordinate panel through uiPanelManager, change scene, or pass the tile label tap to
 * MapController.
 */
using System;
using FennoRo.Infrastructure;
using FennoRo.Map;
using FennoRo.Models;
using UnityEngine;
using Point = FennoRo.Models.Point;

[Serializable]
public class Panels
{
    public UIPanelBase panel;
}

public class MapSidePanelController : EventDrivenBehavior
{

    [SerializeField]
    private UIPanelManager uiPanelManager;

    [SerializeField]
    private UIBistateInteractivePanel villageListPanel;

    [SerializeField]
    private UIBistateInteractivePanel inputAxisPanel;

    [SerializeField]
    private UIBistateInteractivePanel battleQueuePanel;

    [SerializeField]
    private GameObject mapWholeView;

    [SerializeField]
    private GameObject sidePanelButtons;

    [SerializeField]
    private GameObject tileLabelButtonPrefab;

    [SerializeField]
    private GameObject unitButtonPrefab;

    [SerializeField]
    private GameObject positionButtonPrefab;

    private MapController mapController;

    private MapSearchAxisPanel mapSearchAxisPanel;
    private BattleQueueView battleQueueView;

    #region private buttons

    private GameObject tileLabelButton;
    private GameObject unitButton;
    private GameObject positionButton;
    private GameObject miniMapButton;

    /// <summary>
    /// Coordinate bound passed to MapSearchAxisPanel, which clamps typed values into -500 to 500.
    /// </summary>
    private int mapMaxIndex = 500;

    /// <summary>
    /// Local positions under sidePanelButtons. The attack button gets mapAttackButtonPos when
    /// BattleQueueView reports that it has created it.
    /// </summary>
    private static readonly Vector3 tileLabelButtonPos = new Vector3(-218, 100, 0);
    private static readonly Vector3 unitButtonPos = new Vector3(-218, 45, 0);
    private static readonly Vector3 positionButtonPos = new Vector3(218, 45, 0);
    private static readonly Vector3 mapAttackButtonPos = new Vector3(218, -10, 0);

    #endregion

    private void Awake()
    {
        // Found before CreateSideButtons runs, because that method wires the tile label button to
        // this controller's OnTileLabelButton.
        this.mapController = GameObject.Find("MapController").GetComponent<MapController>();

        battleQueuePanel.GetComponent<BattleQueueView>().AttackButtonCreated += OnAttackButtonCreated;
        this.AddDisposable(battleQueuePanel.GetComponent<BattleQueueView>(), x => x.AttackButtonCreated -= OnAttackButtonCreated);

        this.CreateSideButtons();
    }

    private void Start()
    {
        this.mapSearchAxisPanel = inputAxisPanel.GetComponent<MapSearchAxisPanel>();
        this.battleQueueView = this.battleQueuePanel.GetComponent<BattleQueueView>();

        GameModel.Current.WebViewController.Opened += this.Dismiss;
        this.AddDisposable(GameModel.Current.WebViewController, x => x.Opened -= this.Dismiss);
    }

    /// <summary>
    /// Each button is created only while its field is null, so repeated calls do not duplicate it.
    /// The parent is set before localPosition, so each position is relative to sidePanelButtons.
    /// </summary>
    private void CreateSideButtons()
    {
        if (this.tileLabelButton == null)
        {
            this.tileLabelButton = Instantiate(this.tileLabelButtonPrefab) as GameObject;
            this.tileLabelButton.transform.parent = this.sidePanelButtons.transform;
            this.tileLabelButton.transform.localPosition = tileLabelButtonPos;
            this.tileLabelButton.GetComponent<UIStateToggleBtn>().SetInputDelegate(this.mapController.OnTileLabelButton);
        }
        if (this.unitButton == null)
        {
            this.unitButton = Instantiate(this.unitButtonPrefab) as GameObject;
            this.unitButton.transform.parent = this.sidePanelButtons.transform;
            this.unitButton.transform.localPosition = unitButtonPos;
            this.unitButton.GetComponent<UIButton>().SetInputDelegate(this.OnUnitButton);
        }
        if (this.positionButton == null)
        {
            this.positionButton = Instantiate(this.positionButtonPrefab) as GameObject;
            this.positionButton.transform.parent = this.sidePanelButtons.transform;
            this.positionButton.transform.localPosition = positionButtonPos;
            this.positionButton.GetComponent<UIButton>().SetInputDelegate(this.OnPositionButton);
        }
    }
    /// <summary>
    /// A tap flips the mini map's IsActive.
    /// </summary>
    private void OnMiniMapButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            var mapCtrl = this.mapWholeView.GetComponent<MapWholeView>();
            mapCtrl.MiniMap.IsActive = !mapCtrl.MiniMap.IsActive;
        }
    }

    /// <summary>
    /// Brings the panel in first, then refreshes its village list.
    /// </summary>
    public void OnAreaButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.uiPanelManager.BringIn(villageListPanel);
            var villageListPanelComp = this.villageListPanel.GetComponent<VillageListView>();
            villageListPanelComp.ShowVillageList();
        }
    }

    /// <summary>
    /// Runs for each attack button that BattleQueueView creates, placing it and routing its taps to
    /// OnAttackButton.
    /// </summary>
    private void OnAttackButtonCreated(UIButton button)
    {
        button.transform.localPosition = mapAttackButtonPos;
        button.SetInputDelegate(OnAttackButton);
    }

    public void OnAttackButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.uiPanelManager.BringIn(this.battleQueuePanel);
            this.battleQueueView.UpdateBattleQueuePanel();
        }
    }

    /// <summary>
    /// Closes the web view before switching to the UnitManager scene.
    /// </summary>
    public void OnUnitButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.WebViewController.Close();
            GameModel.Current.SceneChanger.Change("UnitManager");
        }
    }

    /// <summary>
    /// Reads the camera's current tile and passes it with the bound before the panel comes in, so
    /// the fields open prefilled with the map's present position.
    /// </summary>
    private void OnPositionButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            var mapCtrl = this.mapWholeView.GetComponent<MapWholeView>();
            var pos = mapCtrl.Coordinate.ConvertBack(Camera.main.transform.position.x, Camera.main.transform.position.y);
            this.mapSearchAxisPanel.SetAxisData(this.mapMaxIndex, pos.X, pos.Y);
            this.uiPanelManager.BringIn(this.inputAxisPanel);
        }
    }

    /// <summary>
    /// Subscribed to the web view's Opened event in Start. MapController and MapSearchAxisPanel
    /// also call it when taps or camera motion should close the panels.
    /// </summary>
    public void Dismiss()
    {
        this.uiPanelManager.Dismiss();
    }
}
