/*
 * Drives the panel that shows one facility's current level, the level it would reach next, the
 * gold, crystal and time that step needs, and the matching build button. SetFacilityOutline passes
 * the facility and its master data to the shared FacilityBuildHelper. It then reads the helper's
 * level, rebuild flag, build state and resource check to fill the labels and to choose which
 * button and click handler to show. It ends by calling RaiseUpdateResource on the city model,
 * whose ResourceUpdated event the overridden SubscribeModel attaches to OnResourceUpdated. Reload
 * repeats the whole fill from the helper's remembered facility, and disabling the panel calls Init
 * on the helper.
 */
using System;
using FennoRo.Constant;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using UnityEngine;

/// <summary>
/// 建築物アウトラインビュークラス
/// </summary>
public class FacilityOutlineView : GameEventDrivenBehavior
{
    /// <summary>
    /// Supplies the close button and the title, and its BoxCollider size is what Width and Height
    /// report.
    /// </summary>
    [SerializeField]
    private CommonPanelBackground background;
    /// <summary>
    /// Button for the extend or rebuild paid with resources; ControlButtonState hides it while the
    /// build state is CanChargeBuild.
    /// </summary>
    [SerializeField]
    private UIButton extensionButton;
    /// <summary>
    /// Button for the extend or rebuild paid with CP; ControlButtonState shows it only in the
    /// CanChargeBuild state.
    /// </summary>
    [SerializeField]
    private UIButton chargeExtensionButton;
    [SerializeField]
    private UIButton detailButton;
    /// <summary>
    /// Shows "Lv.N", optionally followed by an arrow to the next level and the rebuild notice.
    /// </summary>
    [SerializeField]
    private SpriteText elevatedLevel;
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
    /// Found by GameObject name in Awake; every button on this panel routes its tap to a handler on
    /// this controller.
    /// </summary>
    private CityController cityController;

    /// <summary>
    /// 建築物建設支援ユーティリティクラス
    /// </summary>
    private FacilityBuildHelper buildHelper = new FacilityBuildHelper();

    /// <summary>
    /// ボタンの表示状態を表す列挙型
    /// </summary>
    private enum ButtonState
    {
        /// <summary>
        /// 有効状態
        /// </summary>
        Enabled,
        /// <summary>
        /// 無効状態
        /// </summary>
        Disabled
    }

    /// <summary>
    /// 幅を取得します
    /// </summary>
    public float Width
    {
        // Width and Height are the x and y of the background collider's size, so they follow the
        // collider rather than any child widget.
        get { return background.GetComponent<BoxCollider>().size.x; }
    }

    /// <summary>
    /// 高さを取得します
    /// </summary>
    public float Height
    {
        get { return background.GetComponent<BoxCollider>().size.y; }
    }

    /// <summary>
    /// チュートリアルの追加、終了を通知するイベントです
    /// </summary>
    public event Action<Tutorial, Vector3> FacilityTutorialChanged;

    /// <summary>
    /// 初期化処理を行います
    /// </summary>
    private void Awake()
    {
        // Awake runs before Start, so cityController is set before Start wires the close button
        // and before any SetFacilityOutline call uses its handlers.
        cityController = GameObject.Find("CityController").GetComponent<CityController>();
        SetGame(GameModel.Current);
    }

    /// <summary>
    /// モデルの購読処理を行います
    /// </summary>
    /// <param name="model">対象のモデル</param>
    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        // The matching UnsubscribeModel removes this same handler, so the view reacts to resource
        // changes only while attached to a model.
        model.City.ResourceUpdated += OnResourceUpdated;
    }

    /// <summary>
    /// モデルの購読解除処理を行います
    /// </summary>
    /// <param name="model">対象のモデル</param>
    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        model.City.ResourceUpdated -= OnResourceUpdated;
    }

    /// <summary>
    /// 始動時の初期化処理を行います
    /// </summary>
    private void Start()
    {
        // The close button only reacts to taps, and closing goes through cityController rather
        // than dismissing this panel directly.
        background.CloseButton.SetInputDelegate(OnCloseButton);

        // These two labels hold fixed terms, so they are set once here instead of on every
        // refresh.
        requiredResourcesLabel.Text = TermDefinition.Instance.RequiredResources;
        constructionTimeLabel.Text = TermDefinition.Instance.ConstructionTime;
    }

    /// <summary>
    /// 無効化時の処理を行います
    /// </summary>
    private void OnDisable()
    {
        // Calls Init on the helper each time the panel is disabled, so the next opening starts
        // from a fresh CheckCanBuild.
        buildHelper.Init();
    }

    /// <summary>
    /// リロードします
    /// </summary>
    public void Reload()
    {
        // Reload looks the facility up again by village and panel ID instead of reusing the stored
        // object, so it picks up a level or state that changed since the last fill.
        Facility facility = this.buildHelper.CurrentFacility;
        if (facility != null)
        {
            FacilityMaster facilityMaster = this.buildHelper.CurrentFacilityMaster;
            Village village = GameModel.Current.City.Villages.GetById(facility.VillageId);
            // When the village lookup returns null, the panel is left unchanged.
            if (village != null)
            {
                Facility currentFacility = village.GetFacility(facility.PanelId);
                if (facilityMaster != null && currentFacility != null)
                {
                    SetFacilityOutline(facilityMaster, currentFacility);
                }
                else
                {
                    // If the master data or the re-fetched facility is missing, the panel is
                    // dismissed instead of being filled with stale data.
                    gameObject.GetComponent<UIBistateInteractivePanel>().Dismiss();
                }
            }
        }
        else
        {
            gameObject.GetComponent<UIBistateInteractivePanel>().Dismiss();
        }
    }

    /// <summary>
    /// 建築物アウトラインビューのデータを更新します
    /// </summary>
    /// <param name="master">更新する建築物の建築物マスター情報</param>
    /// <param name="facility">建築物情報</param>
    public void SetFacilityOutline(FacilityMaster master, Facility facility)
    {
        // CheckCanBuild must run first: every buildHelper property read below reflects the
        // facility and master passed here.
        this.buildHelper.CheckCanBuild(facility, master);
        this.elevatedLevel.Text = "Lv." + this.buildHelper.CurrentLevel;

        // A nextLevel of 0 means no next level. For example, at level 3 with a level-4 master the
        // label becomes "Lv.3 → 4"; if GetFacilityLevelMaster(4) returns null, only "Lv.3" is
        // shown.
        int nextLevel = 0;
        FacilityLevelMaster facilityLevelMaster = master.GetFacilityLevelMaster(this.buildHelper.CurrentLevel + 1);
        if (facilityLevelMaster != null)
        {
            nextLevel = facilityLevelMaster.Level;
        }

        // When a rebuild is possible, the arrow points to the rebuild target's level instead of
        // the current level plus one.
        if (this.buildHelper.CanRebuild)
        {
            nextLevel = this.buildHelper.RebuildFacilityLevelMaster.Level;
        }

        if (nextLevel != 0)
        {
            this.elevatedLevel.Text += " " + TermDefinition.Instance.RightArrow + " [#E495FF]" + nextLevel;
        }

        // For a rebuild, passing 0 makes the currentLevel < MaxLevel test in DisplayResources pass
        // even when the facility is at its own maximum, and the cost then comes from
        // RebuildFacilityLevelMaster.
        if (this.buildHelper.CanRebuild)
        {
            this.DisplayResources(this.buildHelper.RebuildFacilityMaster, 0);
        }
        else
        {
            this.DisplayResources(this.buildHelper.CurrentFacilityMaster, this.buildHelper.CurrentLevel);
        }
        // The title always uses the current facility's name and level, even when the buttons offer
        // a rebuild.
        background.Title = buildHelper.CurrentFacilityMaster.FacilityName + " - Lv." + this.buildHelper.CurrentLevel;

        string extraMessage = string.Empty;
        if (this.buildHelper.CanRebuild)
        {
            extraMessage = "  [#FF3C3C]" + TermDefinition.Instance.EnableRebuild;
        }

        this.elevatedLevel.Text += extraMessage;

        // Handlers and button texts are set before ControlButtonState decides which of the two
        // buttons to show and enable.
        this.SetBuildButtonBehaviour();
        detailButton.Text = TermDefinition.Instance.Detail;
        detailButton.SetInputDelegate(cityController.OnFacilityDetailButton);
        // The button is enabled only when building is allowed, the level is not at maximum and the
        // city's resources cover the cost; otherwise it stays visible but disabled.
        if (this.buildHelper.CanBuildFacility && this.buildHelper.BuildState != FacilityBuildHelper.BuildStates.IsLevelMax
            && this.buildHelper.CheckSufficiency(GameModel.Current.City.ResourceStatus))
        {
            this.ControlButtonState(ButtonState.Enabled);
        }
        else
        {
            this.ControlButtonState(ButtonState.Disabled);
        }

        // Only these four states write a message here. At maximum level the time shows a
        // placeholder instead of a duration.
        if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.IsLevelMax)
        {
            this.timeSpanView.SetData("[#24162A]" + "--:--:--");
            this.constructionMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.IsLevelMax;
        }
        else if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.IsDestroying)
        {
            this.constructionMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.IsDestroying;
        }
        else if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.IsBuildQueueMax)
        {
            this.constructionMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.IsBuildQueueMax;
        }
        else if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.IsBuildCountMax)
        {
            this.constructionMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.IsBuildCountMax;
        }

        // Raising the resource update lets OnResourceUpdated fill in the build time. It may also
        // replace the message and button state set above with a sufficiency result.
        GameModel.Current.City.RaiseUpdateResource();
    }

    /// <summary>
    /// [完成/改築/準備]に応じて、[拡張ボタン/改築ボタン/拡張準備ボタン/改築準備ボタン]の表示内容をセットします
    /// </summary>
    private void SetBuildButtonBehaviour()
    {
        // The chosen handler decides whether a confirmed tap extends the facility or rebuilds it.
        if (!this.buildHelper.CanRebuild)
        {
            extensionButton.SetInputDelegate(cityController.ConfirmExtendFacility);
        }
        else
        {
            extensionButton.SetInputDelegate(cityController.ConfirmRebuildFacility);
        }

        // The direct "level up" or "rebuild" wording is used only for a free build when nothing is
        // under construction or this is the first build; otherwise the "prepare" wording is used.
        if (buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanFreeBuild
            && (!this.buildHelper.IsCurrentBuilding || this.buildHelper.IsFirstBuild))
        {
            extensionButton.Text = this.buildHelper.CanRebuild ? TermDefinition.Instance.RebuildFacility : TermDefinition.Instance.LevelUpFacility;
        }
        else
        {
            extensionButton.Text = this.buildHelper.CanRebuild ? TermDefinition.Instance.PrepareRebuildFacility : TermDefinition.Instance.PrepareExtensionFacility;
        }

        // The charge button is configured only in CanChargeBuild; in other states it keeps its
        // previous delegate and text, but ControlButtonState hides it.
        if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild)
        {
            if (!this.buildHelper.CanRebuild)
            {
                this.chargeExtensionButton.SetInputDelegate(cityController.ConfirmChargeExtendFacility);
            }
            else
            {
                this.chargeExtensionButton.SetInputDelegate(cityController.ConfirmChargeRebuildFacility);
            }

            // The price comes from the add-queue charge item. For a price of 100, the button reads
            // the prepare term, a newline, then "100" followed by the CP term.
            ChargeItemMaster chargeItemMaster = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_QUEUE);
            int price = chargeItemMaster.Price;
            string title = this.buildHelper.CanRebuild ? TermDefinition.Instance.PrepareRebuildFacility : TermDefinition.Instance.PrepareExtensionFacility;
            this.chargeExtensionButton.Text = title + "\n" + price + TermDefinition.Instance.CP;
        }
    }

    /// <summary>
    /// ボタンの有効無効状態を制御します
    /// </summary>
    /// <param name="construct">ボタンの施設建設可能か不能かの状態</param>
    private void ControlButtonState(ButtonState construct)
    {
        // Exactly one of the two buttons is shown, chosen by the build state, and the other is
        // always hidden. Both switch cases pass false for isHide, so only the enabled flag differs
        // between Enabled and Disabled.
        Action<bool, bool> controlIsHide = delegate(bool isHide, bool isEnable)
        {
            if (buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild)
            {
                chargeExtensionButton.GetComponent<UIButton>().Hide(isHide);
                extensionButton.GetComponent<UIButton>().Hide(true);
                chargeExtensionButton.GetComponent<UIButton>().controlIsEnabled = isEnable;
            }
            else
            {
                chargeExtensionButton.GetComponent<UIButton>().Hide(true);
                extensionButton.GetComponent<UIButton>().Hide(isHide);
                extensionButton.GetComponent<UIButton>().controlIsEnabled = isEnable;
            }
        };
        switch (construct)
        {
            case ButtonState.Enabled:
                controlIsHide(false, true);
                break;
            case ButtonState.Disabled:
                controlIsHide(false, false);
                break;
        }
    }

    /// <summary>
    /// 必要リソースを表示します
    /// </summary>
    /// <param name="master">施設マスター情報</param>
    /// <param name="currentLevel">現在の施設レベル</param>
    private void DisplayResources(FacilityMaster master, int currentLevel)
    {
        // The placeholder appears for both gold and crystal when currentLevel has already reached
        // MaxLevel.
        const string noValue = "--     ";
        int maxLevel = master.MaxLevel;
        string money = noValue;
        string crystal = noValue;

        // 現在の施設レベルの最大レベルが満たしていない場合、次のレベル情報から
        if (currentLevel < maxLevel)
        {
            int nextLv = currentLevel + 1; // 次の施設レベル
            FacilityLevelMaster nextFacilityLevelMaster = master.GetFacilityLevelMaster(nextLv);
            // For a rebuild, the cost is taken from the rebuild level master, replacing the
            // level-by-number lookup.
            if (this.buildHelper.CanRebuild)
            {
                nextFacilityLevelMaster = this.buildHelper.RebuildFacilityLevelMaster;
            }

            // For example, at level 2 of 5 the costs shown are those of level 3.
            money = nextFacilityLevelMaster.BuildCost.Money.ToString();
            crystal = nextFacilityLevelMaster.BuildCost.Crystal.ToString();
        }

        // The color prefix is prepended to both counts, including the placeholder.
        goldView.SetData(ResourceCountView.ImageType.Gold, "[#24162A]" + money);
        crystalView.SetData(ResourceCountView.ImageType.Crystal, "[#24162A]" + crystal);
    }

    /// <summary>
    /// ボタンの有効状態です
    /// </summary>
    private bool IsButtonEnable
    {
        get
        {
            // Reports the enabled flag of whichever button ControlButtonState shows for the
            // current build state.
            if (this.buildHelper.BuildState == FacilityBuildHelper.BuildStates.CanChargeBuild)
            {
                return chargeExtensionButton.controlIsEnabled;
            }

            return extensionButton.controlIsEnabled;
        }
    }

    /// <summary>
    /// リソースが更新された時の処理を行います
    /// </summary>
    /// <param name="resource">リソース</param>
    private void OnResourceUpdated(ResourceStatus resource)
    {
        // The build time and the sufficiency check use the current level master, or the rebuild
        // level master when a rebuild is possible.
        FacilityLevelMaster facilityLevelMaster = buildHelper.CurrentFacilityLevelMaster;
        if (this.buildHelper.CanRebuild)
        {
            facilityLevelMaster = this.buildHelper.RebuildFacilityLevelMaster;
        }

        // When building is not allowed or no level master exists, nothing changes, and the state
        // message from SetFacilityOutline stays.
        if (this.buildHelper.CanBuildFacility && facilityLevelMaster != null)
        {
            // TimeRequired is taken as seconds; for example, 3725 becomes a TimeSpan of 1 h 2 min
            // 5 s before formatting.
            this.timeSpanView.SetData("[#24162A]" + Constants.getTimeSpanString(new TimeSpan(0, 0, facilityLevelMaster.TimeRequired)));
            bool isSufficiency = this.buildHelper.CheckSufficiency(resource);
            if (isSufficiency)
            {
                this.ControlButtonState(ButtonState.Enabled);
                // Enough resources clears the message and enables the button; too few disables the
                // button and shows the shortage message.
                this.constructionMessage.Text = string.Empty;
            }
            else if (!isSufficiency)
            {
                this.ControlButtonState(ButtonState.Disabled);
                this.constructionMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.ScarcityOfResources;
            }
        }
    }

    /// <summary>
    /// クローズボタンを押した時の処理を行います
    /// </summary>
    /// <param name="ptr">イベント情報</param>
    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        // Only a tap closes the panel; other pointer events are ignored.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            cityController.Dismiss();
        }
    }

    private void SetTutorial(Tutorial tutorial, Vector3 pos)
    {
        // The null check covers the case where no handler is attached, because invoking a null
        // event delegate would throw.
        if (this.FacilityTutorialChanged != null)
        {
            this.FacilityTutorialChanged(tutorial, pos);
        }
    }
}
