/*
 * Runs the city screen: taps on facility plots and menu buttons become panels, confirmation
 * dialogs and facility-queue requests, and model events keep those panels current while decorative
 * passers-by walk the streets. A tap on a plot stores SelectedPanelId, and a pick from the
 * construction list stores MasterFacilityId. The Confirm* methods read these ids to word a dialog
 * whose left button comes back through CommonDialogLeftButtonClicked, which sends the matching
 * Build, Extend, Rebuild, Destroy, finish or territory request and then calls Dismiss. Paid
 * actions go through UseChargeItem, and most also through HasWaitFacilityQueue. Handlers added in
 * Awake and Startup hand their removal to AddDisposable, and SubscribeModel is undone by
 * UnsubscribeModel.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using FennoRo;
using RPC = FennoRo.RPC;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.Views;
using FennoRo.ViewModels;
using FennoRo.RPC;

public class CityController : GameEventDrivenBehavior
{
    /// <summary>
    /// Names of the two buttons that open the detail panel; OnFacilityDetailButton switches on the
    /// tapped object's transform name, so these must equal the GameObject names.
    /// </summary>
    public const string UI_NAME_FACILITY_CONSTRUCTION_BUTTON = "ConstructionButton";
    public const string UI_NAME_FACILITY_DETAIL_BUTTON = "FacilityDetailButton";

    // Action Type String Constants.
    const string ACTION_TYPE_BUILD_FACILITY = "BuildFacility";
    /// <summary>
    /// Each action type travels from a Confirm* method through the dialog's left button into
    /// CommonDialogLeftButtonClicked, where only the string value is compared, so every value must
    /// stay distinct.
    /// </summary>
    const string ACTION_TYPE_EXTEND_FACILITY = "ExtendFacility";
    const string ACTION_TYPE_CHARGE_BUILD_FACILITY = "ChargeBuildFacility";
    const string ACTION_TYPE_CHARGE_EXTEND_FACILITY = "ChargeExtendFacility";
    const string ACTION_TYPE_DESTROY_FACILITY = "DestoryFacility";
    const string ACTION_TYPE_VILLAGE_TO_TERRITORY = "VillageToTerritory";
    const string ACTION_TYPE_FINISH_CONSTRUCTION_NOW = "FinishConstructionNow";
    const string ACTION_TYPE_REBUILD_FACILITY = "RebuildFacility";
    const string ACTION_TYPE_CHARGE_REBUILD_FACILITY = "ChargeRebuildFacility";

    /// <summary>
    /// Horizontal local offset for the outline panel; ShowFacilityOutlineWindow uses minus this
    /// value for taps on the right half of the screen and plus it for the left half.
    /// </summary>
    private const float facilityOutlinePanelOffsetX = 120;

    [SerializeField]
    GameObject guiCamera;

    [SerializeField]
    UIPanelManager panelManager;

    [SerializeField]
    UIBistateInteractivePanel facilityOutlinePanel;

    [SerializeField]
    UIBistateInteractivePanel facilityDetailPanel;

    [SerializeField]
    UIBistateInteractivePanel constructionPanel;

    [SerializeField]
    UIBistateInteractivePanel facilityQueuePanel;

    [SerializeField]
    UIBistateInteractivePanel villageListPanel;

    [SerializeField]
    UIBistateInteractivePanel battleQueuePanel;

    /// <summary>
    /// Plot view last tapped in OnFacilityButton; Dismiss clears its selected state, and it stays
    /// null until the first tap.
    /// </summary>
    FacilityView facilityView;
    /// <summary>
    /// Animation objects currently walking; dead entries are pruned before the population cap is
    /// checked, and ClearPassers disposes whatever is left.
    /// </summary>
    List<IAnimationObject> passers = new List<IAnimationObject>();
    /// <summary>
    /// One generator shared by sprite choice, path choice, walking speed and the spawn timer.
    /// </summary>
    System.Random _rnd = new System.Random();

    /// <summary>
    /// Raised at the end of every Dismiss call.
    /// </summary>
    public event Action OnCityControllerDismiss;
    /// <summary>
    /// Raised by CheckTutorialQuest with the tutorial to show, or with null from HideTutorial.
    /// </summary>
    public event Action<Tutorial> OnCheckTutorialQuest;

    CameraController cameraController;

    public ConstructionMenuView ConstructionMenuView { get; private set; }
    /// <summary>
    /// Master id of the facility picked from the construction list in OnFacilityDetailButton;
    /// ConfirmBuildFacility and the build cases of CommonDialogLeftButtonClicked read it, so it
    /// must be set before a build is confirmed.
    /// </summary>
    public int MasterFacilityId { get; private set; }

    int? selectedQueueId;
    /// <summary>
    /// Id of the plot last tapped in OnFacilityButton; the extend, rebuild, destroy and detail
    /// paths look up the current village's facility by it at the moment they run.
    /// </summary>
    public int SelectedPanelId { get; private set; }


    public Vector3 FacilityOutlinePanelPOS
    {
        get
        {
            return facilityOutlinePanel.transform.position;
        }
    }

    /// <summary>
    /// Static, so one value is shared by all instances and survives scene loads; Start sets it back
    /// to false.
    /// </summary>
    public static bool isVillageToTerritory = false;

    void Awake()
    {
        var battleQueueView = battleQueuePanel.GetComponent<BattleQueueView>();
        // Each attack button the battle queue view creates is moved and wired to OnAttackButton;
        // the disposable removes the same handler later.
        battleQueueView.AttackButtonCreated += OnAttackButtonCreated;
        AddDisposable(
            battleQueuePanel.GetComponent<BattleQueueView>(),
            x => { x.AttackButtonCreated -= OnAttackButtonCreated; }
        );
    }

    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        // Both hooks ignore the model argument and work on GameModel.Current.City; they must stay
        // symmetric so handlers are removed from the same objects they were added to.
        var cityModel = GameModel.Current.City;
        cityModel.FacilityQueue.Updated += OnFacilityQueueUpdated;
        cityModel.CurrentVillegeChanged += OnCurrentVillegeChanged;
    }

    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        var cityModel = GameModel.Current.City;
        cityModel.FacilityQueue.Updated -= OnFacilityQueueUpdated;
        cityModel.CurrentVillegeChanged -= OnCurrentVillegeChanged;
    }

    void Start()
    {
        Startup();

        // Reset after Startup so a value left by an earlier city scene does not carry over.
        isVillageToTerritory = false;

        SoundController.PlayGameBgm();
    }

    void Startup()
    {
        // The panel manager and the main camera's CameraController are resolved first because the
        // subscriptions and the Dismiss call below use them.
        panelManager = panelManager.GetComponent<UIPanelManager>();
        cameraController = Camera.main.GetComponent<CameraController>();

        SetGame(GameModel.Current);

        // Each subscription below is paired with an AddDisposable entry holding its removal.
        GameModel.Current.Synchronized += OnSynchronized;
        AddDisposable(
            GameModel.Current,
            x => x.Synchronized -= OnSynchronized
        );

        GameModel.Current.WebViewController.Opened += Dismiss;
        AddDisposable(
            GameModel.Current.WebViewController,
            x => x.Opened -= Dismiss
        );

        cameraController.CameraStateChanged += OnCameraStateChanged;
        AddDisposable(
            cameraController,
            x => x.CameraStateChanged -= OnCameraStateChanged
        );

        // Closes every panel and dialog before the construction menu is prepared, so the screen
        // starts with nothing open.
        Dismiss();

        // The construction view is started and filled while active, then deactivated with its
        // children; ShowConstructionWindow brings it in later.
        ConstructionMenuView = constructionPanel.GetComponent<ConstructionMenuView>();
        ConstructionMenuView.Startup();
        ConstructionMenuView.SetConstructionData();
        ConstructionMenuView.gameObject.SetActiveRecursively(false);

        // Offers the location tutorial first, then checks whether enough fame has been gathered to
        // unlock another village.
        CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator));

        CheckFameForNewVillage();
    }

    void OnFacilityQueueUpdated(QueueUpdateType type, IEnumerable<QueueFacility> items)
    {
        // Refreshes at most once per update: the first item that belongs to the shown village
        // triggers UpdateConstructionUIs and ends the loop; items for other villages or an empty
        // list change nothing.
        foreach (var item in items)
        {
            if (item.VillageId != GameModel.Current.City.CurrentVillageId)
                continue;

            UpdateConstructionUIs();
            break;
        }
    }

    void OnSynchronized()
    {
        UpdateConstructionUIs();
    }

    void OnCurrentVillegeChanged(RPC.Village village)
    {
        // On a village switch only the construction menu and the queue panel are refreshed; open
        // outline or detail panels are not reloaded here.
        ConstructionMenuView.SetConstructionData();
        facilityQueuePanel.GetComponent<FacilityQueueView>().UpdateFacilityQueuePanel();
    }

    void UpdateConstructionUIs()
    {
        // Reloads only the outline and detail panels that are active; the construction menu data
        // is rebuilt every time, even while hidden.
        if (facilityOutlinePanel.gameObject.active)
        {
            var facilityOutlineView = facilityOutlinePanel.GetComponent<FacilityOutlineView>();
            facilityOutlineView.Reload();
        }

        if (facilityDetailPanel.gameObject.active)
        {
            var facilityDetailView = facilityDetailPanel.GetComponent<FacilityDetailView>();
            facilityDetailView.Reload();
        }

        ConstructionMenuView.SetConstructionData();
    }

    void OnCameraStateChanged(CameraController.CameraStates state)
    {
        // Slide and Stop leave panels as they are; every other camera state closes the managed
        // panels, though not the construction panel.
        switch (state)
        {
            case CameraController.CameraStates.Slide:
            case CameraController.CameraStates.Stop:
                return;
        }

        // パネルを閉じる(モーダルの後ろにあるパネルによって操作が出来てしまうのを防ぐ)
        panelManager.Dismiss();
    }

    public void CreateNewPasserBy()
    {
        // Tries to spawn one passer-by for the current village; without a current village nothing
        // happens.
        var village = GameModel.Current.City.CurrentVillage;

        if (village == null)
            return;

        // The cap grows by one per 25 inhabitants up to 20: population 310 gives 12, population 24
        // gives 0 so no one spawns, and 1000 would give 40 but is capped at 20. Pruning first lets
        // finished walkers free their slot.
        var maxPasser = Math.Min(20, village.Population / 25);
        passers.RemoveAll(e => !e.IsAlive);
        if (passers.Count >= maxPasser)
            return;

        // Next(0, 7) yields 0 to 6; the value is passed to AnimationObject as the sprite and picks
        // the speed range in the switch below.
        var sprite = _rnd.Next(0, 7);

        var animObj = new AnimationObject("City/Prefabs/Character", sprite);
        // The path is drawn from the same generator and depends on the village's ExtensionFlg.
        var path = CityPasserByAnimation.GetPath(_rnd, GameModel.Current.City.CurrentVillage.ExtensionFlg).ToArray();

        // 移動速度にばらつきをつける
        double minSpeed = 0.05;
        double maxSpeed = 0.25;
        switch (sprite)
        {
            case 0:
                minSpeed = 0.12;
                maxSpeed = 0.20;
                break;
            case 1:
                minSpeed = 0.18;
                maxSpeed = 0.25;
                break;
            case 2:
                minSpeed = 0.15;
                maxSpeed = 0.18;
                break;
            case 3:
                minSpeed = 0.1;
                maxSpeed = 0.12;
                break;
            case 4:
                minSpeed = 0.12;
                maxSpeed = 0.15;
                break;
            case 5:
                minSpeed = 0.08;
                maxSpeed = 0.1;
                break;
            case 6:
                minSpeed = 0.12;
                maxSpeed = 0.15;
                break;
        }
        // Speed is uniform between the chosen bounds: for sprite 3 (0.1 to 0.12) a draw of 0.5
        // gives 0.5 * 0.02 + 0.1 = 0.11.
        var speed = _rnd.NextDouble() * (maxSpeed - minSpeed) + minSpeed;

        // Added before the coroutine starts so the cap counts it at once;
        // PathAnimator.CreateCoroutine moves it along the path at that speed.
        passers.Add(animObj);
        StartCoroutine(PathAnimator.CreateCoroutine(animObj, speed, path));
    }

    /// <summary>
    /// Countdown in fixed steps until the next spawn attempt; it starts at 0, so the first fixed
    /// step already tries to spawn.
    /// </summary>
    private int _nextCreation;

    public void UpdatePasserBy()
    {
        // At zero a spawn is attempted and the counter redrawn from 200 to 399; the same call
        // decrements it, so a draw of 300 leaves 299 and the next attempt comes exactly 300 calls
        // later. The timer resets even when the cap blocked the spawn.
        if (_nextCreation <= 0)
        {
            CreateNewPasserBy();
            _nextCreation = _rnd.Next(200, 400);
        }

        _nextCreation--;
    }

    public void ClearPassers()
    {
        // Disposes every tracked walker and empties the list, so the cap count starts again from
        // zero.
        foreach (var passer in passers)
        {
            passer.Dispose();
        }

        passers.Clear();
    }

    void FixedUpdate()
    {
        // Ties spawning to the physics time step, so the 200 to 399 spacing counts fixed updates
        // rather than rendered frames.
        UpdatePasserBy();
    }

    public void OnFacilityButton(ref POINTER_INFO ptr)
    {
        // Only taps count; every other pointer event is ignored, here and in the other button
        // handlers.
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        // Dismiss runs before the new selection, so the previous plot is deselected and any open
        // panel closed even if this tap is dropped later.
        Dismiss();

        var facilityPos = ptr.origPos;
        // The hit object is a child of the plot; its parent's FacilityView supplies the panel id.
        facilityView = ptr.targetObj.transform.parent.GetComponent<FacilityView>();
        SelectedPanelId = facilityView.PanelId;

        // 未建設の施設は建設メニューページを開有ける
        var cityModel = GameModel.Current.City;
        // An empty plot gives a null facility and no master; a facility whose master is a material
        // one returns before the plot is marked selected.
        var facility = cityModel.CurrentVillage.GetFacility(SelectedPanelId);
        var facilityMaster = facility != null ? GameModel.Current.Master.GetFacilityMaster(facility.FacilityId) : null;
        if (facilityMaster != null && facilityMaster.IsMaterial)
        {
            //資材置き場はスルー
            return;
        }
        else
        {
            // Taps whose device position lies outside the main camera's pixel rectangle are
            // dropped after Dismiss has already run.
            if (!Camera.main.pixelRect.Contains(ptr.devicePos))
                return;

            if (facility == null)
            {
                ShowConstructionWindow();
            }
            else
            {
                ShowFacilityOutlineWindow(facilityPos);
            }
        }

        // Reached for both empty and built plots and highlights the tapped view.
        facilityView.OnFacilitySelected(true);
    }

    void ShowConstructionWindow()
    {
        // Reopening while already active sets the first transition's duration to 0 so the panel
        // appears at once; a fresh open animates over 0.5 seconds. The panel is brought in
        // directly, not through panelManager.
        if (constructionPanel.gameObject.active)
        {
            constructionPanel.Transitions.list[0].animParams[0].duration = 0;
        }
        else
        {
            constructionPanel.Transitions.list[0].animParams[0].duration = 0.5f;
        }
        constructionPanel.BringIn();
        CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SelectionIndicator));
    }

    void ShowFacilityOutlineWindow(Vector3 facilityPos)
    {
        // Assumes the plot holds a facility; OnFacilityButton calls this only in that case.
        panelManager.BringIn(facilityOutlinePanel);
        var cityModel = GameModel.Current.City;
        var facility = cityModel.CurrentVillage.GetFacility(SelectedPanelId);
        var facilityMaster = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
        var facilityOutlineView = facilityOutlinePanel.GetComponent<FacilityOutlineView>();
        facilityOutlineView.SetFacilityOutline(facilityMaster, facility);

        // パネルの表示位置を調整して開く
        var localPosition = facilityOutlinePanel.transform.localPosition;

        var viewportPos = guiCamera.camera.ScreenToViewportPoint(facilityPos);
        var panelPos = new Vector3();

        // Viewport x runs from 0 at the left edge to 1 at the right: a tap at x 800 on a GUI
        // camera 1024 pixels wide gives about 0.78, so the panel goes to local x -120; a tap at x
        // 200 (about 0.2) puts it at +120. Its y and z stay unchanged.
        if (viewportPos.x > 0.5)
        {
            // 右側のケースは全体がパネルに収まるように、パネルをタッチした地物分左に移す
            panelPos = new Vector3(-facilityOutlinePanelOffsetX, localPosition.y, localPosition.z);
        }
        else
        {
            panelPos = new Vector3(facilityOutlinePanelOffsetX, localPosition.y, localPosition.z);
        }

        facilityOutlinePanel.transform.localPosition = panelPos;

        CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SelectionOutlinePanelIndicator));
    }

    /// <summary>
    /// 詳細ボタン
    /// </summary>
    /// <param name="ptr"></param>
    public void OnFacilityDetailButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        // The detail panel is brought in before the branch below decides what it shows.
        panelManager.BringIn(facilityDetailPanel);
        
        FacilityMaster facilityMaster = null;
        RPC.Facility facility = null;
        string actionName = null;
        // From the construction list the facility stays null and only a master is passed; from the
        // detail button both come from the selected plot; any other name leaves master, facility
        // and action name null for SetFacilityDetail.
        switch (ptr.targetObj.transform.name)
        {
            case UI_NAME_FACILITY_CONSTRUCTION_BUTTON:
                var targetButton = (UIButton)ptr.targetObj;
                var item = (ConstructionMenuView.QueueItemListObject)targetButton.transform.parent.GetComponent<UIListItemContainer>().data;
                // Kept for the later build confirmation and for the build request itself.
                MasterFacilityId = item.FacilityId;
                facilityMaster = GameModel.Current.Master.GetFacilityMaster(MasterFacilityId);
                actionName = UI_NAME_FACILITY_CONSTRUCTION_BUTTON;
                break;
            case UI_NAME_FACILITY_DETAIL_BUTTON:
                var cityModel = GameModel.Current.City;
                facility = cityModel.CurrentVillage.GetFacility(SelectedPanelId);
                facilityMaster = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
                actionName = UI_NAME_FACILITY_DETAIL_BUTTON;
                break;
        }

        var facilityDetailView = facilityDetailPanel.GetComponent<FacilityDetailView>();
        facilityDetailView.SetFacilityDetail(actionName, facilityMaster, facility);
        
        CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DecisionIndicator));
    }

    private void PopUpConfirmDialog(string message, string actionType)
    {
        // Hides the tutorial before the dialog opens.
        HideTutorial();

        // The left button carries the action type and the name CommonDialogLeftButtonClicked, the
        // right one CommonDialogRightButtonClicked, both aimed at this gameObject; renaming those
        // methods would cut the link.
        GameModel.Current.ShowDialog(
            message,
            new CommonDialogWindow.ButtonBlockSendMessage(null, "CommonDialogLeftButtonClicked", actionType, this.gameObject),
            new CommonDialogWindow.ButtonBlockSendMessage(null, "CommonDialogRightButtonClicked", null, this.gameObject));
    }

    private void PopUpConfirmDialog(string message, string acceptText, string declineText, Action accept, Action decline)
    {
        // Callbacks may be null; either button runs its callback first and then closes the dialog.
        var acceptButton = new CommonDialogWindow.ButtonStruct(acceptText, x =>
        {
            if (accept != null) accept();
            GameModel.Current.CloseDialog();
        });

        var declineButton = new CommonDialogWindow.ButtonStruct(declineText, x =>
        {
            if (decline != null) decline();
            GameModel.Current.CloseDialog();
        });

        GameModel.Current.ShowDialog(message, acceptButton, declineButton);
    }

    private void PopUpMessageDialog(string message)
    {
        // A single accept button that only closes the dialog.
        GameModel.Current.ShowDialog(message,
            (CommonDialogWindow.ICommonDialogButton)new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, x => GameModel.Current.CloseDialog()),
            null);
    }

    public void OnActionButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        // Same pattern for the queue, village list and attack buttons: everything is closed, one
        // managed panel is brought in, and its view refreshes its contents.
        Dismiss();
        panelManager.BringIn(facilityQueuePanel);
        var facilityQueueView = facilityQueuePanel.GetComponent<FacilityQueueView>();
        facilityQueueView.UpdateFacilityQueuePanel();
    }

    public void OnAreaButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        Dismiss();
        panelManager.BringIn(villageListPanel);

        var villageListView = villageListPanel.GetComponent<VillageListView>();
        villageListView.ShowVillageList();
    }

    static readonly Vector3 cityAttackButtonPos = new Vector3(0, -30, 0);

    void OnAttackButtonCreated(UIButton button)
    {
        // Places each created attack button at local (0, -30, 0) and routes its input to
        // OnAttackButton.
        button.transform.localPosition = cityAttackButtonPos;
        button.SetInputDelegate(OnAttackButton);
    }

    public void OnAttackButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        Dismiss();
        panelManager.BringIn(battleQueuePanel);
        battleQueuePanel.GetComponent<BattleQueueView>().UpdateBattleQueuePanel();
    }

    public void ConfirmBuildFacility(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        ConfirmBuildFacility();
    }

    void ConfirmBuildFacility()
    {
        // Guard shared by every confirm path except destroy: when the territory queue holds an
        // entry for the current village with operation kind 205, a ThisVillageChanging message
        // replaces the confirmation.
        var territoryQueue = GameModel.Current.Map.TerritoryQueue.GetByVillageID(GameModel.Current.City.CurrentVillageId);
        if (territoryQueue != null && territoryQueue.OperationKindId == 205)
        {
            this.PopUpMessageDialog(TermDefinition.Instance.ThisVillageChanging);
            return;
        }

        // MasterFacilityId must already be set from the construction list; its facility name fills
        // the confirmation text.
        var facilityMaster = GameModel.Current.Master.GetFacilityMaster(MasterFacilityId);
        var message = string.Format(TermDefinition.Instance.BuildFacilityConfirmation, facilityMaster.FacilityName);
        PopUpConfirmDialog(message, ACTION_TYPE_BUILD_FACILITY);

        // The dialog has just hidden the tutorial, and this call then offers the confirm-button
        // step.
        CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.ConfirmButtonIndicator));
    }

    public void ConfirmChargeBuildFacility(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        ConfirmChargeBuildFacility();
    }

    void ConfirmChargeBuildFacility()
    {
        var territoryQueue = GameModel.Current.Map.TerritoryQueue.GetByVillageID(GameModel.Current.City.CurrentVillageId);
        if (territoryQueue != null && territoryQueue.OperationKindId == 205)
        {
            this.PopUpMessageDialog(TermDefinition.Instance.ThisVillageChanging);
            return;
        }

        // A paid build is refused while any queue item of the current village still has a positive
        // ReloadTime; otherwise UseChargeItem checks the item and CP and only then runs the
        // callback that words the dialog with the item price.
        if (HasWaitFacilityQueue(GameModel.Current.City.CurrentVillageId))
        {
            PopUpMessageDialog(TermDefinition.Instance.WaitReloadFacilityQueue);
        }
        else
        {
            UseChargeItem(
                ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_QUEUE,
                (chargeItemMaster) =>
                {
                    var facilityMaster = GameModel.Current.Master.GetFacilityMaster(MasterFacilityId);
                    var message = string.Format(TermDefinition.Instance.ChargeBuildFacilityConfirmation, facilityMaster.FacilityName, chargeItemMaster.Price);
                    PopUpConfirmDialog(message, ACTION_TYPE_CHARGE_BUILD_FACILITY);
                }
            );
        }
    }

    public void ConfirmExtendFacility(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        ConfirmExtendFacility();
    }

    void ConfirmExtendFacility()
    {
        var territoryQueue = GameModel.Current.Map.TerritoryQueue.GetByVillageID(GameModel.Current.City.CurrentVillageId);
        if (territoryQueue != null && territoryQueue.OperationKindId == 205)
        {
            this.PopUpMessageDialog(TermDefinition.Instance.ThisVillageChanging);
            return;
        }

        // Extend reads the facility on the selected plot, so the plot must hold one.
        var facility = GameModel.Current.City.CurrentVillage.GetFacility(SelectedPanelId);
        var facilityMaster = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
        var message = string.Format(TermDefinition.Instance.ExtendFacilityConfirmation, facilityMaster.FacilityName);
        PopUpConfirmDialog(message, ACTION_TYPE_EXTEND_FACILITY);

        CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.ConfirmButtonIndicator));
    }

    public void ConfirmChargeExtendFacility(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        ConfirmChargeExtendFacility();
    }

    void ConfirmChargeExtendFacility()
    {
        var territoryQueue = GameModel.Current.Map.TerritoryQueue.GetByVillageID(GameModel.Current.City.CurrentVillageId);
        if (territoryQueue != null && territoryQueue.OperationKindId == 205)
        {
            this.PopUpMessageDialog(TermDefinition.Instance.ThisVillageChanging);
            return;
        }

        if (HasWaitFacilityQueue(GameModel.Current.City.CurrentVillageId))
        {
            PopUpMessageDialog(TermDefinition.Instance.WaitReloadFacilityQueue);
        }
        else
        {
            UseChargeItem(
                ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_QUEUE,
                (chargeItemMaster) =>
                {
                    var facility = GameModel.Current.City.CurrentVillage.GetFacility(SelectedPanelId);
                    var facilityMaster = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
                    // The paid extend message appends NotComeBackCP after a blank line; the
                    // combined format receives the facility name and the item price as its two
                    // arguments.
                    var message =
                        string.Format(TermDefinition.Instance.ChargeExtendFacilityConfirmation + "\n\n" + TermDefinition.Instance.NotComeBackCP,
                            facilityMaster.FacilityName,
                            chargeItemMaster.Price);
                    PopUpConfirmDialog(message, ACTION_TYPE_CHARGE_EXTEND_FACILITY);
                }
            );
        }
    }

    public void ConfirmRebuildFacility(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        ConfirmRebuildFacility();
    }

    void ConfirmRebuildFacility()
    {
        var territoryQueue = GameModel.Current.Map.TerritoryQueue.GetByVillageID(GameModel.Current.City.CurrentVillageId);
        if (territoryQueue != null && territoryQueue.OperationKindId == 205)
        {
            this.PopUpMessageDialog(TermDefinition.Instance.ThisVillageChanging);
            return;
        }

        var facility = GameModel.Current.City.CurrentVillage.GetFacility(SelectedPanelId);
        var facilityMaster = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
        // Rebuild takes the target facility from the master's RebuildFacilityId, and both facility
        // names go into the message.
        var rebuildFacilityMaster = GameModel.Current.Master.GetFacilityMaster(facilityMaster.RebuildFacilityId);
        var message = string.Format(TermDefinition.Instance.RebuildFacilityConfirmation, facilityMaster.FacilityName, rebuildFacilityMaster.FacilityName);
        PopUpConfirmDialog(message, ACTION_TYPE_REBUILD_FACILITY);
    }

    public void ConfirmChargeRebuildFacility(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        ConfirmChargeRebuildFacility();
    }

    void ConfirmChargeRebuildFacility()
    {
        var territoryQueue = GameModel.Current.Map.TerritoryQueue.GetByVillageID(GameModel.Current.City.CurrentVillageId);
        if (territoryQueue != null && territoryQueue.OperationKindId == 205)
        {
            this.PopUpMessageDialog(TermDefinition.Instance.ThisVillageChanging);
            return;
        }

        if (HasWaitFacilityQueue(GameModel.Current.City.CurrentVillageId))
        {
            PopUpMessageDialog(TermDefinition.Instance.WaitReloadFacilityQueue);
        }
        else
        {
            UseChargeItem(
                ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_QUEUE,
                (chargeItemMaster) =>
                {
                    var facility = GameModel.Current.City.CurrentVillage.GetFacility(SelectedPanelId);
                    var facilityMaster = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
                    var message =
                        string.Format(TermDefinition.Instance.ChargeRebuildFacilityConfirmation + "\n\n" + TermDefinition.Instance.NotComeBackCP,
                            facilityMaster.FacilityName,
                            chargeItemMaster.Price);
                    PopUpConfirmDialog(message, ACTION_TYPE_CHARGE_REBUILD_FACILITY);
                }
            );
        }
    }

    bool HasWaitFacilityQueue(int villageId)
    {
        // True as soon as one item of that village has a non-null ReloadTime above zero; an empty
        // queue or items with null or zero ReloadTime give false.
        var items = GameModel.Current.City.FacilityQueue.GetOrderedItems(villageId);

        foreach (var item in items)
        {
            if (item.ReloadTime != null && 0 < item.ReloadTime)
                return true;
        }

        return false;
    }

    public void ConfirmFinishConstructionNow(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        ConfirmFinishConstructionNow();
    }

    void ConfirmFinishConstructionNow()
    {
        var territoryQueue = GameModel.Current.Map.TerritoryQueue.GetByVillageID(GameModel.Current.City.CurrentVillageId);
        if (territoryQueue != null && territoryQueue.OperationKindId == 205)
        {
            this.PopUpMessageDialog(TermDefinition.Instance.ThisVillageChanging);
            return;
        }

        // Finishing construction skips the HasWaitFacilityQueue check and uses the EXEC_QUEUE
        // item; the message names the current village and the price.
        UseChargeItem(
            ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_EXEC_QUEUE,
            (chargeItemMaster) =>
            {
                var message =
                    string.Format(TermDefinition.Instance.FinishConstructionNowConfirmation, GameModel.Current.City.CurrentVillage.VillageName, chargeItemMaster.Price);
                PopUpConfirmDialog(message, ACTION_TYPE_FINISH_CONSTRUCTION_NOW);
            }
        );
    }

    void UseChargeItem(ChargeItemMaster.ItemId itemId, Action<ChargeItemMaster> action)
    {
        // The callback runs only when the item exists, is on sale, and the user's CP is at least
        // its price.
        var charge = GameModel.Current.Master.GetChargeMaster(itemId);

        if (charge == null || charge.IsSold == false)
        {
            PopUpMessageDialog(TermDefinition.Instance.SoldOutChargeItem);
            return;
        }

        // The comparison is strict: CP 100 against a price of 100 passes, CP 99 stops here.
        if (GameModel.Current.User.UserPoint.Cp < charge.Price)
        {
            // If CP can be bought, the accept button changes scene to "Shop" when IsMyCard is set
            // and to "ChargeCP" otherwise; if not, the dialog offers only a close button.
            if (GameModel.Current.User.IsSoldCp)
            {
                this.PopUpConfirmDialog(
                    TermDefinition.Instance.LackOfCP,
                    TermDefinition.Instance.Buy,
                    TermDefinition.Instance.Back,
                    () => GameModel.Current.SceneChanger.Change(GameModel.Current.IsMyCard ? "Shop" : "ChargeCP"),
                    null);
            }
            else
            {
                GameModel.Current.ShowDialog(
                    TermDefinition.Instance.LackOfCP,
                    null,
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, f => { GameModel.Current.CloseDialog(); }),
                    null);
            }
            return;
        }

        action(charge);
    }

    public void ConfirmDestroyFacility(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        ConfirmDestroyFacility();
    }

    void ConfirmDestroyFacility()
    {
        // Every plot except panel 1 gets a destroy request; panel 1 sends the village-to-territory
        // request instead, with the same confirmation text.
        if (SelectedPanelId != 1)
        {
            PopUpConfirmDialog(TermDefinition.Instance.DestroyFacilityConfirmation, ACTION_TYPE_DESTROY_FACILITY);
            return;
        }

        PopUpConfirmDialog(TermDefinition.Instance.DestroyFacilityConfirmation, ACTION_TYPE_VILLAGE_TO_TERRITORY);
    }

    void CommonDialogLeftButtonClicked(string actionType)
    {
        // Village and plot ids are read when the button is clicked, not when the dialog opened, so
        // a change in between alters what is sent.
        var cityModel = GameModel.Current.City;
        var villageId = cityModel.CurrentVillageId;
        var mapModel = GameModel.Current.Map;

        switch (actionType)
        {
            case ACTION_TYPE_BUILD_FACILITY:
                HideTutorial();// 挙手エフェクトを消す。
                // Free build and extend pass false and hide the tutorial effect; the charge cases
                // pass true.
                cityModel.FacilityQueue.Build(villageId, SelectedPanelId, MasterFacilityId, false);
                break;
            case ACTION_TYPE_EXTEND_FACILITY:
                HideTutorial();// 挙手エフェクトを消す。
                cityModel.FacilityQueue.Extend(villageId, SelectedPanelId, false);
                break;
            case ACTION_TYPE_CHARGE_BUILD_FACILITY:
                cityModel.FacilityQueue.Build(villageId, SelectedPanelId, MasterFacilityId, true);
                break;
            case ACTION_TYPE_CHARGE_EXTEND_FACILITY:
                cityModel.FacilityQueue.Extend(villageId, SelectedPanelId, true);
                break;
            case ACTION_TYPE_DESTROY_FACILITY:
                cityModel.FacilityQueue.Destroy(villageId, SelectedPanelId);
                break;
            case ACTION_TYPE_VILLAGE_TO_TERRITORY:
                mapModel.TerritoryQueue.VillageToTerritory(villageId);
                break;
            case ACTION_TYPE_FINISH_CONSTRUCTION_NOW:
                cityModel.FacilityQueue.FinishConstructionNow(villageId);
                break;
            case ACTION_TYPE_REBUILD_FACILITY:
                // Rebuild finds the facility on the selected plot in the village list and takes
                // its master's RebuildFacilityId; .Value throws if the master has none.
                var targetFacility = cityModel.Villages.GetById(villageId).GetFacility(SelectedPanelId);
                var facilityMaster = GameModel.Current.Master.GetFacilityMaster(targetFacility.FacilityId).RebuildFacilityId.Value;
                cityModel.FacilityQueue.Rebuild(villageId, SelectedPanelId, facilityMaster, false);
                break;
            case ACTION_TYPE_CHARGE_REBUILD_FACILITY:
                var targetFacility2 = cityModel.Villages.GetById(villageId).GetFacility(SelectedPanelId);
                var facilityMaster2 = GameModel.Current.Master.GetFacilityMaster(targetFacility2.FacilityId).RebuildFacilityId.Value;
                cityModel.FacilityQueue.Rebuild(villageId, SelectedPanelId, facilityMaster2, true);
                break;
        }

        // Runs for every action type, unknown ones included, closing the dialog and all panels.
        Dismiss();
    }

    void CommonDialogRightButtonClicked()
    {
        // Declining just closes everything.
        Dismiss();
    }

    void BackButtonClicked()
    {
        // Steps the panel manager back to the previous panel.
        panelManager.MoveBack();
    }

    public void DismissManagedPanels()
    {
        panelManager.Dismiss();
    }

    /// <summary>
    /// Dismiss
    /// </summary>
    public void Dismiss()
    {
        // 建設パネルだけは開閉パネルのマネージャを通していないので、直接Dismissを呼ぶ
        constructionPanel.Dismiss();
        // Also clears the highlight of the last tapped plot and closes any dialog; Unity's object
        // check skips a null or destroyed view.
        panelManager.Dismiss();

        if (facilityView)
        {
            facilityView.OnFacilitySelected(false);
        }

        GameModel.Current.CloseDialog();

        if (OnCityControllerDismiss != null)
        {
            OnCityControllerDismiss();
        }
    }

    void CheckFameForNewVillage()
    {
        var fames = GameModel.Current.Master.RequireFameForVillageMaster;
        var villageIndex = GameModel.Current.City.GetNextVillageIndex();
        // Fame must be strictly above the requirement at the next index: with index 2, a
        // requirement of 1000 and fame 1001, UnlockNewVillage(3) is called; fame 1000 does
        // nothing, and a null index means no further village.
        if (villageIndex != null && GameModel.Current.City.ResourceStatus.Fame.Total > fames[villageIndex.Value])
        {
            GameModel.Current.Advice.UnlockNewVillage(villageIndex.Value + 1);
        }
    }

    public void CheckTutorialQuest(Tutorial tutorial) {
        // Forwards the tutorial to listeners; with none subscribed nothing happens.
        if (OnCheckTutorialQuest != null) {
            OnCheckTutorialQuest(tutorial);
        }
    }

    public bool GetFacilityPanelActive() {
        // True when either the outline or the detail panel is active; the construction panel is
        // not counted.
        return facilityDetailPanel.gameObject.active || facilityOutlinePanel.gameObject.active;
    }

    public void HideTutorial() {
        // Passing null tells listeners to hide the current tutorial.
        CheckTutorialQuest(null);
    }
}
