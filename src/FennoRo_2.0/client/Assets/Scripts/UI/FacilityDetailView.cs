/*
 * Runs a Unity panel that shows one facility's details and lets the player start a build,
 * extension, rebuild or destruction of it. SetFacilityDetail is the entry point. It has a
 * FacilityBuildHelper evaluate the facility and its master, then picks the normal or the charge
 * construction button. It wires both buttons to CityController confirm handlers and fills the
 * title, level, costs, time, bonus and requirement texts. ControlButtonState applies every show,
 * hide, enable and position change. The fields canConstruct, requirementText, _type and the helper
 * carry over between calls, so OnResourceUpdated and Reload can re-check the panel, and OnDisable
 * resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FennoRo.Constant;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;

public class FacilityDetailView : GameEventDrivenBehavior
{
    /// <summary>
    /// Consumed by ControlButtonState. Show and Hide only change visibility. Enabled and Disabled
    /// also make the button visible and set whether it accepts input.
    /// </summary>
    private enum ButtonState
    {
        Show,
        Hide,
        Enabled,
        Disabled,
    }

    [SerializeField]
    private CommonPanelBackground background;

    [SerializeField]
    private GameObject constructionButton;

    [SerializeField]
    private GameObject chargeConstructionButton;

    [SerializeField]
    private GameObject destructionButton;

    [SerializeField]
    private GameObject facilitySprite;

    [SerializeField]
    private SpriteText facilityDetail;

    [SerializeField]
    private SpriteText dependenceMessage;

    [SerializeField]
    private SpriteText elevatedLevel;

    [SerializeField]
    private SpriteText increasedBonus;

    [SerializeField]
    private SpriteText requiredResourcesLabel;

    [SerializeField]
    private SpriteText constructionTimeLabel;

    [SerializeField]
    private SpriteText constructionMessage;

    [SerializeField]
    private TimeSpanView timeSpanView;

    [SerializeField]
    private ResourceCountView goldView;

    [SerializeField]
    private ResourceCountView crystalView;

    /// <summary>
    /// Found by name in Awake. It receives every confirm callback and the tutorial calls.
    /// </summary>
    private CityController cityController;
    /// <summary>
    /// Created lazily by DisplayFacilityImage and destroyed in OnDisable. Because it is only built
    /// while null, its sprite UVs come from the master that was current when the panel first
    /// displayed.
    /// </summary>
    private GameObject facilityObject;
    /// <summary>
    /// Whichever of the two construction buttons SetFacilityDetail selected for the current build
    /// state. ControlButtonState also moves it when a centring choice is given.
    /// </summary>
    private UIButton _normalOrChargeConstButton;
    /// <summary>
    /// Set to true at the start of each SetFacilityDetail call and cleared by the later checks.
    /// OnResourceUpdated does nothing while it is false.
    /// </summary>
    private bool canConstruct;
    /// <summary>
    /// Red message shown under the details. OnResourceUpdated puts it back when resources become
    /// sufficient again.
    /// </summary>
    private string requirementText = string.Empty;
    /// <summary>
    /// Holds which button opened the panel ("ConstructionButton" or "FacilityDetailButton"). Reload
    /// replays it, and OnDisable clears it.
    /// </summary>
    private string _type;

    private float facilitySpriteWidth = 58f;
    private float facilitySpriteHeight = 58f;

    private Vector3 facilitySpritePosition = new Vector3(0f, 0f, -0.1f);

    /// <summary>
    /// The centred position, used when the destruction button is hidden (isCenter true).
    /// extendFacilityButtonPos shifts 50 units right, and it is used in the calls that also show
    /// the destruction button.
    /// </summary>
    private Vector3 buildFacilityButtonPos = new Vector3(0f, -112f, -0.1f);
    private Vector3 extendFacilityButtonPos = new Vector3(50f, -112f, -0.1f);

    /// <summary>
    /// Holds the evaluated build state, the current facility, its master and its level between
    /// calls. It is re-initialised in OnDisable.
    /// </summary>
    FacilityBuildHelper buildHelper = new FacilityBuildHelper();

    void Awake()
    {
        // The scene must contain a GameObject named "CityController" carrying that component.
        // Otherwise GameObject.Find returns null and this line throws.
        cityController = GameObject.Find("CityController").GetComponent<CityController>();
        // Binds the view to the current game model. The two overrides below are where this view
        // attaches to, and detaches from, the city's ResourceUpdated event.
        SetGame(GameModel.Current);
    }

    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        model.City.ResourceUpdated += OnResourceUpdated;
    }

    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        // Must mirror SubscribeModel exactly, so the handler is not left attached to a model the
        // view no longer uses.
        model.City.ResourceUpdated -= OnResourceUpdated;
    }

    void Start()
    {
        // Tap handling for the close button goes to OnCloseButton. The two fixed labels are set
        // only once.
        background.CloseButton.SetInputDelegate(this.OnCloseButton);
        requiredResourcesLabel.Text = TermDefinition.Instance.RequiredResources;
        constructionTimeLabel.Text = TermDefinition.Instance.ConstructionTime;
    }

    void OnDisable()
    {
        // Clearing the type and the helper makes the next SetFacilityDetail start from a clean
        // state. Destroying the image lets DisplayFacilityImage build a fresh one for the next
        // facility.
        this._type = null;
        buildHelper.Init();

        Destroy(this.facilityObject);
    }

    public void Reload()
    {
        // Re-evaluates from the helper's stored facility and master rather than from arguments. It
        // returns early when the helper holds no master.
        var master = buildHelper.CurrentFacilityMaster;
        var facilityPanel = buildHelper.CurrentFacility;
        if (master == null)
        {
            return;
        }
        if (facilityPanel != null)
        {
            var village = GameModel.Current.City.Villages.GetById(facilityPanel.VillageId);
            Facility facility = null;
            if (village != null)
            {
                facility = village.GetFacility(facilityPanel.PanelId);
            }
            // The facility can no longer be found in its village, so the panel dismisses itself
            // instead of showing stale data.
            if (facility == null)
            {
                gameObject.GetComponent<UIBistateInteractivePanel>().Dismiss();
                return;
            }
            SetFacilityDetail(_type, master, facility);
        }
        else
        {
            // With no stored facility, the panel is redrawn as a new-build view.
            SetFacilityDetail(_type, master, null);
        }
    }

    public void SetFacilityDetail(string type, FacilityMaster master, Facility facility)
    {
        requirementText = string.Empty;
        _type = type;
        var cityModel = GameModel.Current.City;

        // The level is read from the city's facility queue by village and panel. A new build (null
        // facility) counts as level 0, so its next level is 1.
        int currentLevel = facility != null ?
                            cityModel.FacilityQueue.GetCurrentLevel(
                                                            facility.VillageId,
                                                            facility.PanelId) : 0;

        // This local hides the field of the same name. Destruction is always wired to
        // ConfirmDestroyFacility, even when panel 1 relabels the button to ReturnToTerritory
        // below.
        UIButton destructionButton = this.destructionButton.GetComponent<UIButton>();
        destructionButton.SetInputDelegate(this.cityController.ConfirmDestroyFacility);

        requirementText = string.Empty;
        canConstruct = true;
        // Must run before any read of BuildState, IsFirstBuild, IsCurrentBuilding, CanRebuild or
        // the rebuild masters, since everything below depends on its result.
        this.buildHelper.CheckCanBuild(facility, master);

        this._normalOrChargeConstButton = constructionButton.GetComponent<UIButton>();
        if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild)
        {
            this._normalOrChargeConstButton = chargeConstructionButton.GetComponent<UIButton>();
        }

        // A type that matches neither case skips both, leaving the button texts and delegates from
        // the previous call in place.
        switch (type)
        {
            // [新築]ボタンから進んできた場合の処理
            case "ConstructionButton":
                // A first build with nothing in progress gets the plain construct label. Any other
                // case gets the "prepare extension" label.
                if (buildHelper.IsFirstBuild && !buildHelper.IsCurrentBuilding)
                {
                    this._normalOrChargeConstButton.Text = TermDefinition.Instance.ConstructionFacility;
                }
                else
                {
                    this._normalOrChargeConstButton.Text = TermDefinition.Instance.PrepareExtensionFacility;
                }
                if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild)
                {
                    // The charge price goes on a second line followed by the CP term. For example,
                    // a price of 100 gives the label, a newline, "100", then the CP text.
                    var master_charge = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_QUEUE);
                    this._normalOrChargeConstButton.Text = TermDefinition.Instance.PrepareExtensionFacility + "\n" + master_charge.Price + TermDefinition.Instance.CP;
                    this._normalOrChargeConstButton.SetInputDelegate(this.cityController.ConfirmChargeBuildFacility);
                }
                else
                {
                    this._normalOrChargeConstButton.SetInputDelegate(this.cityController.ConfirmBuildFacility);
                }
                // Shows the construction button, hides destruction and centres it.
                // CheckConstruction may then downgrade the button to Disabled.
                this.ControlButtonState(FacilityDetailView.ButtonState.Enabled, FacilityDetailView.ButtonState.Hide, true);
                CheckConstruction(master);
                break;
            // [停泊-増築]ボタンから進んできた場合の処理
            case "FacilityDetailButton":
                // This case reads facility.PanelId, so it needs a non-null facility.
                dependenceMessage.Text = string.Empty;
                if (buildHelper.IsFirstBuild && !buildHelper.IsCurrentBuilding)
                {
                    this._normalOrChargeConstButton.Text = buildHelper.CanRebuild ? TermDefinition.Instance.RebuildFacility : TermDefinition.Instance.LevelUpFacility;
                }
                else
                {
                    this._normalOrChargeConstButton.Text = buildHelper.CanRebuild ? TermDefinition.Instance.PrepareRebuildFacility : TermDefinition.Instance.PrepareExtensionFacility;
                }
                if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild)
                {
                    var master_charge = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_QUEUE);
                    var bStr = this.buildHelper.CanRebuild ? TermDefinition.Instance.PrepareRebuildFacility : TermDefinition.Instance.PrepareExtensionFacility;
                    this._normalOrChargeConstButton.Text = bStr + "\n" + master_charge.Price + TermDefinition.Instance.CP;
                }
                // Every panel other than 1 gets a destruction button. Panel 1 in the home village
                // hides it and centres construction. Panel 1 elsewhere reuses the button with the
                // ReturnToTerritory text.
                if (facility.PanelId != 1)
                {
                    destructionButton.Text = TermDefinition.Instance.DestructionFacility;
                    this.ControlButtonState(FacilityDetailView.ButtonState.Enabled, FacilityDetailView.ButtonState.Enabled, false);
                }
                else
                {
                    if (cityModel.CurrentVillageId == cityModel.HomeBaseVillageId)
                    {
                        this.ControlButtonState(FacilityDetailView.ButtonState.Enabled, FacilityDetailView.ButtonState.Hide, true);
                        // Also moves the normal construction button to the centre, whichever of
                        // the two buttons is active.
                        constructionButton.transform.localPosition = buildFacilityButtonPos;
                    }
                    else
                    {
                        destructionButton.Text = TermDefinition.Instance.ReturnToTerritory;
                        this.ControlButtonState(FacilityDetailView.ButtonState.Enabled, FacilityDetailView.ButtonState.Enabled, false);
                    }
                }
                // Chooses one of four handlers. Charge with rebuild uses
                // ConfirmChargeRebuildFacility, charge alone uses ConfirmChargeExtendFacility,
                // rebuild alone uses ConfirmRebuildFacility, and otherwise ConfirmExtendFacility.
                if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild)
                {
                    if (buildHelper.CanRebuild)
                    {
                        this._normalOrChargeConstButton.SetInputDelegate(this.cityController.ConfirmChargeRebuildFacility);
                    }
                    else
                    {
                        this._normalOrChargeConstButton.SetInputDelegate(this.cityController.ConfirmChargeExtendFacility);
                    }
                }
                else if (buildHelper.CanRebuild)
                {
                    _normalOrChargeConstButton.SetInputDelegate(cityController.ConfirmRebuildFacility);
                }
                else
                {
                    _normalOrChargeConstButton.SetInputDelegate(cityController.ConfirmExtendFacility);
                }
                break;
        }
        if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.IsLevelMax)
        {
            // The queue check runs first, so the IsLevelMax message set next overwrites any
            // message it writes.
            CheckFacilityQueue(facility);
            requirementText = TermDefinition.Instance.IsLevelMax;
            this.ControlButtonState(FacilityDetailView.ButtonState.Disabled, null, null);
            canConstruct = false;
            timeSpanView.SetData("[#24162A]--:--:--");
        }
        else if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.IsBuildCountMax)
        {
            // The message names the rebuild target's facility, not the current one.
            requirementText = buildHelper.RebuildFacilityMaster.FacilityName + TermDefinition.Instance.Of + TermDefinition.Instance.IsBuildCountMax;
            this.ControlButtonState(FacilityDetailView.ButtonState.Disabled, null, null);
            timeSpanView.SetData("[#24162A]--:--:--");
        }
        else
        {
            // The time comes from the next level's master, taken in seconds. For example, at level
            // 2 the level-3 master is used, and a TimeRequired of 3600 becomes a TimeSpan of one
            // hour. A rebuild uses the rebuild level master instead.
            int facilityNextLevel = currentLevel + 1;
            var facilityLevelMaster = buildHelper.CurrentFacilityMaster.GetFacilityLevelMaster(facilityNextLevel);
            if (buildHelper.CanRebuild)
            {
                facilityLevelMaster = buildHelper.RebuildFacilityLevelMaster;
            }
            // The queue check can overwrite requirementText set earlier by CheckConstruction with
            // a building, destroying or queue-full message.
            CheckFacilityQueue(facility);
            var timeSpan = new TimeSpan(0, 0, facilityLevelMaster.TimeRequired);
            timeSpanView.SetData("[#24162A]" + Constants.getTimeSpanString(timeSpan));
        }

        //Build用の資金の表示
        if (buildHelper.CanRebuild)
        {
            // A rebuild is costed as level 0 to 1 of the rebuild master.
            DisplayResources(buildHelper.RebuildFacilityMaster, 0);
        }
        else
        {
            DisplayResources(buildHelper.CurrentFacilityMaster, currentLevel);
        }

        // 施設の名前
        background.Title = buildHelper.CurrentFacilityMaster.FacilityName;
        // 施設のレベル
        if (facility != null)
        {
            // The title and the arrow use the helper's CurrentLevel, while time, cost and bonus
            // use the queue-derived currentLevel above. A new build is titled with the level it
            // would become.
            background.Title += " - Lv." + buildHelper.CurrentLevel;
        }
        else
        {
            background.Title += " - Lv.1";
        }

        //Lv.0 -> Lv.1や最大をマスターデータから取得
        if (facility != null)
        {
            elevatedLevel.Text = "Lv." + buildHelper.CurrentLevel;
            // Stays 0 when no next-level master exists, as at max level, and then no arrow is
            // drawn. For example, CurrentLevel 2 with a level-3 master gives "Lv.2", the arrow,
            // then a coloured "3".
            int nextLevel = 0;
            var nextMaster = buildHelper.CurrentFacilityMaster.GetFacilityLevelMaster(buildHelper.CurrentLevel + 1);
            if (nextMaster != null)
            {
                nextLevel = nextMaster.Level;
            }
            if (buildHelper.CanRebuild)
            {
                nextLevel = buildHelper.RebuildFacilityLevelMaster.Level;
            }
            if (nextLevel != 0)
            {
                elevatedLevel.Text += " " + TermDefinition.Instance.RightArrow + " [#E495FF]" + nextLevel;
            }
        }
        else
        {
            elevatedLevel.Text = "Lv.1";
        }
        string comment = "";
        if (buildHelper.CanRebuild)
        {
            comment = "  [#FF3C3C]" + TermDefinition.Instance.EnableRebuild;
        }
        elevatedLevel.Text += comment;

        // 施設の説明
        facilityDetail.Text = "[#24162A]" + buildHelper.CurrentFacilityMaster.Comment;

        // メッセージ
        constructionMessage.Text = "[#FF3C3C]" + requirementText;

        //ユニバース用：残りの滞在力の数値表示
        if (facility != null && facility.PanelId == 1)
        {
            // Shows the staying power of the city's current village, not of the facility's own
            // village.
            var currentVillage = GameModel.Current.City.CurrentVillage;
            facilityDetail.Text += "\n" + TermDefinition.Instance.StayingPowerForVillage + currentVillage.StayingPowerCurrent + " / " + currentVillage.StayingPowerMax;
        }

        DisplayFacilityImage();

        // 効果
        increasedBonus.Text = string.Empty;
        // The bonus comes from the current level's master. A new build (level 0) uses level 1
        // instead. The master text stores literal "\n" sequences, which the Replace turns into
        // real line breaks.
        var increasedBonusMasterByBonusLabel = buildHelper.CurrentFacilityMaster.GetFacilityLevelMaster(currentLevel);
        if (currentLevel == 0)
        {
            increasedBonusMasterByBonusLabel = buildHelper.CurrentFacilityMaster.GetFacilityLevelMaster(1);
        }
        if (increasedBonusMasterByBonusLabel != null)
        {
            increasedBonus.Text = increasedBonusMasterByBonusLabel.Bonus;
        }
        increasedBonus.Text = increasedBonus.Text.Replace(@"\n", "\n");
        // For a new build, each bonus line is cut just before its first RightArrow term, so only
        // the starting value shows. For example, "A → B" becomes "A ", and lines without an arrow
        // are kept whole.
        if (currentLevel == 0)
        {
            string bonusText = string.Empty;
            var bonuses = increasedBonus.Text.Split('\n');
            bool isFirst = true;
            foreach (var line in bonuses)
            {
                if (!isFirst)
                {
                    bonusText += "\n";
                }
                int arrowIndex = line.IndexOf(TermDefinition.Instance.RightArrow);
                if (arrowIndex == -1)
                {
                    bonusText += line;
                }
                else
                {
                    bonusText += line.Substring(0, line.IndexOf(TermDefinition.Instance.RightArrow));
                }
                isFirst = false;
            }
            increasedBonus.Text = bonusText;
        }

        // Runs last, after canConstruct, requirementText and the button states are settled,
        // because the resource handling in OnResourceUpdated reads them.
        cityModel.RaiseUpdateResource();

        cityController.HideTutorial();
    }

    private void DisplayFacilityImage()
    {
        if (facilityObject == null)
        {
            // The prefab is loaded from Resources, put on the GUI layer and parented under the
            // facilitySprite anchor. It then gets UVs chosen by facility id and a size of 58 by
            // 58.
            var prefab = Resources.Load("Facility/Prefabs/FacilityMenuMaster", typeof(GameObject));
            facilityObject = Instantiate(prefab) as GameObject;
            facilityObject.layer = LayerMask.NameToLayer("GUI");
            facilityObject.transform.parent = facilitySprite.transform;
            facilityObject.transform.localPosition = facilitySpritePosition;
            facilityObject.GetComponent<SimpleSprite>().SetUVs(Constants.GetFacilityUVs(buildHelper.CurrentFacilityMaster.FacilityId));
            facilityObject.GetComponent<SimpleSprite>().SetSize(facilitySpriteWidth, facilitySpriteHeight);
        }
    }

    /// <summary>
    /// Used only for the new-build path. If the master cannot be built in the current village,
    /// construction is disabled and destruction hidden. The message priority is build-count max,
    /// then the home-village ban, then the non-home ban, and finally the dependency text.
    /// </summary>
    private void CheckConstruction(FacilityMaster master)
    {
        var cityModel = GameModel.Current.City;
        dependenceMessage.Text = string.Empty;
        canConstruct = master.GetCanBuildByVillageId(cityModel.CurrentVillageId);
        if (!canConstruct)
        {
            this.ControlButtonState(FacilityDetailView.ButtonState.Disabled, FacilityDetailView.ButtonState.Hide, null);
        }

        if (master.IsMaxBuildByVillageId(cityModel.CurrentVillageId))
        {
            requirementText = TermDefinition.Instance.IsBuildCountMax;
        }
        else if (!master.CanBuildHome && (cityModel.CurrentVillageId == cityModel.HomeBaseVillageId))
        {
            requirementText = TermDefinition.Instance.CanBuildExceptHomeVillage;
        }
        else if (!master.CanBuildBase && (cityModel.CurrentVillageId != cityModel.HomeBaseVillageId))
        {
            requirementText = TermDefinition.Instance.CanBuildOnlyHomeVillage;
        }
        else
        {
            SetRequirementText(master);
        }
    }

    /// <summary>
    /// Writes only dependenceMessage, not requirementText, and writes nothing when the master can
    /// already be built here. Groups are joined with And, and the entries inside a group are joined
    /// with Or.
    /// </summary>
    private void SetRequirementText(FacilityMaster master)
    {
        dependenceMessage.Text = string.Empty;
        if (!master.GetCanBuildByVillageId(GameModel.Current.City.CurrentVillageId))
        {
            string dependence = string.Empty;
            string dependenceDescription = string.Empty;
            string groupDescription = string.Empty;
            string exclusionDescription = string.Empty;
            bool isFirst = true;
            foreach (var dependenceFacilityGroup in master.DependenceFacilityGroupMst)
            {
                // Collapses dependencies so that only the first facility per GroupId is kept.
                // Ungrouped facilities get unique negative keys (-1, -2, …), so they never merge.
                // For example, X and Y in group 5 plus ungrouped Z give entries X and Z only.
                Dictionary<int?, DependenceFacilityMaster> otherListdependenceFacilityList = new Dictionary<int?, DependenceFacilityMaster>();
                int ungroupedKey = -1;
                foreach (var dependenceFacility in dependenceFacilityGroup.DependenceFacilityMst)
                {
                    var dependenceFacilityMaster = GameModel.Current.Master.GetFacilityMaster(dependenceFacility.FacilityId);
                    // Dependencies whose facility master cannot be found are skipped.
                    if (dependenceFacilityMaster == null)
                        continue;
                    if (!dependenceFacilityMaster.GroupId.HasValue)
                    {
                        otherListdependenceFacilityList.Add(ungroupedKey--, dependenceFacility);
                        continue;
                    }
                    DependenceFacilityMaster dependenceValue = new DependenceFacilityMaster();
                    bool value = otherListdependenceFacilityList.TryGetValue(dependenceFacilityMaster.GroupId, out dependenceValue);
                    if (value)
                        continue;
                    otherListdependenceFacilityList.Add(dependenceFacilityMaster.GroupId, dependenceFacility);
                }

                if (!isFirst)
                {
                    groupDescription += TermDefinition.Instance.And;
                }
                var isFirstCounter = true;
                foreach (KeyValuePair<int?, DependenceFacilityMaster> dependenceFacilityPair in otherListdependenceFacilityList)
                {
                    var dependenceFacility = dependenceFacilityPair.Value;
                    var dependenceFacilityMaster = GameModel.Current.Master.GetFacilityMaster(dependenceFacility.FacilityId);

                    // Type 1 lists required facilities. Any other type produces an exclusion line;
                    // each one overwrites the last, so only the final exclusion is shown.
                    if (dependenceFacilityGroup.DependenceType == 1)
                    {
                        // Once any required entry is local, the SameVillage qualifier applies to
                        // the whole message.
                        if (dependenceFacility.LocalFlg)
                        {
                            dependence = TermDefinition.Instance.SameVillage;
                        }

                        dependenceDescription = string.Empty;
                        // The count clause is added only when more than one of that facility is
                        // needed.
                        if (dependenceFacility.CountRequired > 1)
                        {
                            dependenceDescription = string.Format(TermDefinition.Instance.RequiredFacilityCount, dependenceFacility.CountRequired);
                        }
                        if (!isFirstCounter)
                        {
                            groupDescription += TermDefinition.Instance.Or;
                        }
                        groupDescription += string.Format(TermDefinition.Instance.RequiredFacility,
                                                                dependenceFacilityMaster.FacilityName,
                                                                dependenceFacility.LevelRequired,
                                                                dependenceDescription);
                    }
                    else
                    {
                        exclusionDescription = dependenceFacilityMaster.FacilityName + TermDefinition.Instance.CanNotBuildForDependance;
                    }
                    isFirstCounter = false;
                }
                isFirst = false;
            }
            dependenceMessage.Text = "[#FF3C3C]" + string.Format(TermDefinition.Instance.RequiredFacilityForDependence, groupDescription, dependence);
            // The exclusion goes on its own line, and it is preceded by a newline only when
            // required-facility text exists.
            if (exclusionDescription != string.Empty)
            {
                dependenceMessage.Text += (groupDescription != string.Empty ? "\n" : string.Empty) + exclusionDescription;
            }
        }
    }

    /// <summary>
    /// Layered checks in which later ones override earlier button states. Being built shows
    /// construction but disables destruction, and destruction is hidden for panel 1 at home. Being
    /// destroyed disables both. Any destruction in the village disables destruction. Panel 1 away
    /// from home disables both while CityController.isVillageToTerritory is set.
    /// </summary>
    private void CheckFacilityQueue(Facility facility)
    {
        var cityModel = GameModel.Current.City;
        if (facility != null)
        {
            if (cityModel.FacilityQueue.CheckBuilding(facility.VillageId, facility.PanelId))
            {
                this.ControlButtonState(FacilityDetailView.ButtonState.Show, FacilityDetailView.ButtonState.Disabled, null);
                requirementText = TermDefinition.Instance.IsBuilding;
                if (facility.PanelId == 1
                    && cityModel.CurrentVillageId == cityModel.HomeBaseVillageId)
                {
                    this.ControlButtonState(null, FacilityDetailView.ButtonState.Hide, null);
                }
            }
            else if (cityModel.FacilityQueue.CheckDestroying(facility.VillageId, facility.PanelId))
            {
                this.ControlButtonState(FacilityDetailView.ButtonState.Disabled, FacilityDetailView.ButtonState.Disabled, null);
                requirementText = TermDefinition.Instance.IsDestroying;
                this.canConstruct = false;
            }

            if (cityModel.FacilityQueue.CheckDestroyingByVillageId(facility.VillageId))
            {
                this.ControlButtonState(null, FacilityDetailView.ButtonState.Disabled, null);
                this.canConstruct = false;
            }

            if (cityModel.CurrentVillageId != cityModel.HomeBaseVillageId
                && facility.PanelId == 1
                && CityController.isVillageToTerritory)
            {
                this.canConstruct = false;
                this.ControlButtonState(FacilityDetailView.ButtonState.Disabled, FacilityDetailView.ButtonState.Disabled, null);
            }
        }

        // Runs even when facility is null. Any build state other than IsDestroying, CanFreeBuild
        // or CanChargeBuild disables construction with the queue-full message.
        if ((buildHelper.BuildState != FacilityBuildHelper.BuildStates.IsDestroying) &&
            (buildHelper.BuildState != FacilityBuildHelper.BuildStates.CanFreeBuild) &&
            (buildHelper.BuildState != FacilityBuildHelper.BuildStates.CanChargeBuild))
        {
            this.ControlButtonState(FacilityDetailView.ButtonState.Disabled, null, null);
            requirementText = TermDefinition.Instance.IsBuildQueueMax;
            this.canConstruct = false;
        }
    }

    /// <summary>
    /// Shows the cost of the level after currentLevel. For example, with MaxLevel 5, level 2 shows
    /// the level-3 costs, and level 5 shows the padded dashes.
    /// </summary>
    private void DisplayResources(FacilityMaster master, int currentLevel)
    {
        int maxLevel = master.MaxLevel;

        string goldMessage = "--     ";
        string crystalMessage = "--     ";

        if (currentLevel < maxLevel)
        {
            int nextLevel = currentLevel + 1;
            var levelMaster = master.GetFacilityLevelMaster(nextLevel);
            goldMessage = levelMaster.BuildCost.Money.ToString();
            crystalMessage = levelMaster.BuildCost.Crystal.ToString();
        }

        goldView.SetData(ResourceCountView.ImageType.Gold, "[#24162A]" + goldMessage);
        crystalView.SetData(ResourceCountView.ImageType.Crystal, "[#24162A]" + crystalMessage);
    }

    void OnResourceUpdated(ResourceStatus resource)
    {
        // Skipped once any check cleared canConstruct or the helper reports it cannot build.
        // Sufficient resources re-enable the button, through Enabled's state-matched choice, and
        // restore the stored message. Insufficient resources disable it and show
        // ScarcityOfResources.
        if (this.canConstruct && this.buildHelper.CanBuildFacility)
        {
            bool CanConstruct = this.buildHelper.CheckSufficiency(resource);
            var button = this.constructionButton.GetComponent<UIButton>();
            // Re-enables only when the normal button is currently disabled, so a sufficient update
            // does not reapply the state each time.
            if (CanConstruct && !button.controlIsEnabled)
            {
                this.ControlButtonState(FacilityDetailView.ButtonState.Enabled, null, null);
                constructionMessage.Text = "[#FF3C3C]" + requirementText;
            }
            else if (!CanConstruct)
            {
                this.ControlButtonState(FacilityDetailView.ButtonState.Disabled, null, null);
                constructionMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.ScarcityOfResources;
            }
        }
    }

    /// <summary>
    /// A null argument leaves that part unchanged, and centring applies only when construct is
    /// given. buttonAction shows at most one construction button: the charge one in CanChargeBuild,
    /// otherwise the normal one.
    /// </summary>
    private void ControlButtonState(FacilityDetailView.ButtonState? construct, FacilityDetailView.ButtonState? destory, bool? isCenter)
    {
        var buttonAction = new Action<bool>(isHide =>
        {
            if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild)
            {
                this.chargeConstructionButton.GetComponent<UIButton>().Hide(isHide);
                this.constructionButton.GetComponent<UIButton>().Hide(true);
            }
            else
            {
                this.chargeConstructionButton.GetComponent<UIButton>().Hide(true);
                this.constructionButton.GetComponent<UIButton>().Hide(isHide);
            }
            if (isCenter != null && this._normalOrChargeConstButton != null)
            {
                this._normalOrChargeConstButton.transform.localPosition = isCenter.Value ? buildFacilityButtonPos : extendFacilityButtonPos;
            }
        });
        if (construct != null)
        {
            switch (construct)
            {
                case FacilityDetailView.ButtonState.Show:
                    buttonAction(false);
                    break;
                case FacilityDetailView.ButtonState.Hide:
                    buttonAction(true);
                    break;
                case FacilityDetailView.ButtonState.Enabled:
                    buttonAction(false);
                    // Enabled makes only the button that matches the state accept input. In any
                    // state other than CanFreeBuild or CanChargeBuild, both stay disabled.
                    constructionButton.GetComponent<UIButton>().controlIsEnabled = this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanFreeBuild ? true : false;
                    chargeConstructionButton.GetComponent<UIButton>().controlIsEnabled = this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild ? true : false;
                    break;
                case FacilityDetailView.ButtonState.Disabled:
                    buttonAction(false);
                    constructionButton.GetComponent<UIButton>().controlIsEnabled = false;
                    chargeConstructionButton.GetComponent<UIButton>().controlIsEnabled = false;
                    break;
            }
        }

        if (destory != null)
        {
            switch (destory)
            {
                case FacilityDetailView.ButtonState.Show:
                    destructionButton.GetComponent<UIButton>().Hide(false);
                    break;
                case FacilityDetailView.ButtonState.Hide:
                    destructionButton.GetComponent<UIButton>().Hide(true);
                    break;
                case FacilityDetailView.ButtonState.Enabled:
                    // Enabled and Disabled also unhide the destruction button, so a button hidden
                    // earlier reappears.
                    destructionButton.GetComponent<UIButton>().Hide(false);
                    destructionButton.GetComponent<UIButton>().controlIsEnabled = true;
                    break;
                case FacilityDetailView.ButtonState.Disabled:
                    destructionButton.GetComponent<UIButton>().Hide(false);
                    destructionButton.GetComponent<UIButton>().controlIsEnabled = false;
                    break;
            }
        }
    }

    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        // Only taps are handled. Closing dismisses the managed panels, then checks a different
        // tutorial quest depending on whether a facility was open or a new build was being viewed.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.cityController.DismissManagedPanels();
            if (buildHelper.CurrentFacility == null)
            {
                cityController.CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SelectionIndicator));
            }
            else
            {
                cityController.CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator));
            }
        }
    }
}
