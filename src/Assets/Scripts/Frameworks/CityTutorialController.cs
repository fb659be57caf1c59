/*
 * Shows and clears tutorial guide prefabs in the city for a fixed set of facility build and
 * level-up key quests, and shows a key-quest balloon. Events from the city controller, the
 * facility outline view and the model's facility queue all lead into CheckTutorialQuest. It
 * dispatches by quest id to one of three step handlers, and each handler picks a step by tutorial
 * name. Most steps start a coroutine that waits one frame, re-reads the selected panel or master
 * facility, computes a screen position and calls SetTutorial. The shared isWaitingTutorialQueue
 * flag suppresses those steps while the build-wait message is up, and guideObjectList tracks every
 * spawned guide so HideTutorialGuide can destroy them together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using UnityEngine;

using FacilityIdDefinitions = FennoRo.RPC.FacilityMaster.FacilityIdDefinitions;

/// <summary>
///     チュートリアルの管理クラス
/// </summary>
internal class CityTutorialController : GameEventDrivenBehavior {
    #region SerializeField

    /// <summary>
    ///     CityController
    /// </summary>
    [SerializeField]
    private CityController cityController;

    /// <summary>
    ///     UIPanelManager
    /// </summary>
    [SerializeField]
    private UIPanelManager panelManager;

    /// <summary>
    /// Its FacilityTutorialChanged event is routed straight into SetTutorial in Start.
    /// </summary>
    [SerializeField] private FacilityOutlineView facilityOutlineView;

    #endregion

    /// <summary>
    /// TutorialView of the most recently spawned guide; each SetTutorial that spawns a guide
    /// overwrites it.
    /// </summary>
    private TutorialView _view;

    /// <summary>
    /// Looked up by name in Awake; its position anchors most guide positions, and non-location
    /// guides and the balloon are parented to it.
    /// </summary>
    private GameObject guiCamera;

    /// <summary>
    /// Holds every guide instantiated by SetTutorial; it is only created at the end of Start, so
    /// SetTutorial and HideTutorialGuide need Start to have run first.
    /// </summary>
    private List<GameObject> guideObjectList;

    /// <summary>
    /// Set once the waiting-queue message is shown; while true, the step handlers start no
    /// coroutines. It is cleared when a queue item in the current village is removed, or when a
    /// handler gets an unlisted tutorial name.
    /// </summary>
    private bool isWaitingTutorialQueue;
    /// <summary>
    /// Created at most once by CheckKeyQuest and then reused by toggling it active.
    /// </summary>
    private GameObject keyQuestBalloon;

    /// <summary>
    ///     建築Queue待ちのチュートリアルを表示する
    /// </summary>
    private void WaitFacilityQueueTutorial(FacilityIdDefinitions facilityId, int facilityLevel) {
        // Matches only a facility of the given id at the given level that is still under
        // construction and not being destroyed; establishing quests pass level 0.
        CityModel cityModel = GameModel.Current.City;

        Facility query = cityModel.CurrentVillage.Facility.FirstOrDefault(x => x.FacilityId == (int) facilityId && x.FacilityLevel == facilityLevel && !x.IsDestroying && x.IsBuilding);

        // The flag check makes the message appear once per wait, even if queue Add events repeat.
        if (query != null && !isWaitingTutorialQueue) {
            isWaitingTutorialQueue = true;

            FacilityMaster master = GameModel.Current.Master.GetFacilityMaster((int) facilityId);
            // Shows the time of the next level, e.g. a level-1 Field being upgraded reads
            // TimeRequired from the level-2 master entry.
            string time = master.GetFacilityLevelMaster(facilityLevel + 1).TimeRequired.ToString();
            Tutorial tutorial = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.WaitingQueueMessage);
            Tutorial cloneTutorial = tutorial.Clone();
            // The tutorial text is used as a format string, and its placeholder receives the time;
            // formatting is done on the object returned by Clone.
            cloneTutorial.Text = string.Format(cloneTutorial.Text, time);
            SetTutorial(cloneTutorial, new Vector2(GetCameraPOS().x + 78, GetCameraPOS().y + 110));
        }
    }

    /// <summary>
    /// Establishing steps require this to be null, and level-up steps require it to match the
    /// quest's facility and level.
    /// </summary>
    private Facility GetSelectedPanelFacility() {
        CityModel cityModel = GameModel.Current.City;
        return cityModel.CurrentVillage.GetFacility(cityController.SelectedPanelId);
    }

    /// <summary>
    /// Counts all facilities of this id in the current village, including ones still being built or
    /// destroyed.
    /// </summary>
    private int CountFacility(FacilityIdDefinitions facilityId) {
        return GameModel.Current.City.CurrentVillage.Facility.Count(x => x.FacilityId == (int) facilityId);
    }

    private Vector3 GetCameraPOS() {
        return guiCamera.transform.position;
    }


    /// <summary>
    /// A scene object named GUICamera must exist, because GetCameraPOS and guide parenting
    /// dereference this without a null check.
    /// </summary>
    private void Awake() {
        // カメラをロードする
        guiCamera = GameObject.Find("GUICamera");
    }

    #region Override methods

    /// <summary>
    /// ゲームデータの更新購読を開始するときに呼ばれます。
    /// </summary>
    /// <param name="model">データソース</param>
    protected override void SubscribeModel(GameModel.ChildModels model) {
        model.City.FacilityQueue.Updated += OnFacilityQueueUpdated;
        model.User.KeyQuestUpdated += KeyQuestUpdated;
        // Runs once on subscribe, so the balloon can appear without waiting for a KeyQuestUpdated
        // event.
        CheckKeyQuest();
    }

    /// <summary>
    /// ゲームデータの更新購読を解除するときに呼ばれます。
    /// </summary>
    /// <param name="model">データソース</param>
    protected override void UnsubscribeModel(GameModel.ChildModels model) {
        model.City.FacilityQueue.Updated -= OnFacilityQueueUpdated;
        model.User.KeyQuestUpdated -= KeyQuestUpdated;
    }

    #endregion

    private void Start() {
        // Each subscription is paired with an AddDisposable registration that removes the same
        // handler.
        cityController.OnCheckTutorialQuest += CheckTutorialQuest;
        this.AddDisposable(cityController, x => x.OnCheckTutorialQuest -= CheckTutorialQuest);
        cityController.OnCityControllerDismiss += OnCityControllerDismiss;
        this.AddDisposable(cityController, x => x.OnCityControllerDismiss -= OnCityControllerDismiss);
        facilityOutlineView.FacilityTutorialChanged += SetTutorial;
        this.AddDisposable(facilityOutlineView, x => x.FacilityTutorialChanged -= SetTutorial);
        SetGame(GameModel.Current);
        guideObjectList = new List<GameObject>();
    }

    /// <summary>
    /// クエストが発生したときにチュートリアルの処理を行う
    /// </summary>
    /// <param name="tutorial">クエストごとのチュートリアルデータ</param>
    public void CheckTutorialQuest(Tutorial tutorial) {
        // A null quest or tutorial hides every guide, and a completed quest shows the
        // finished-queue message. Otherwise the quest id selects a handler, and quest ids not
        // listed do nothing. The level argument is the level being upgraded from, so
        // FieldLevelUpTo3 passes 2.
        Quest quest = GameModel.Current.User.KeyQuest;

        if (quest != null && tutorial != null) {
            if (!quest.IsComplete) {
                switch ((QuestID) quest.QuestId) {
                    case QuestID.FieldEstablishing:
                        QuestEstablishing(tutorial, FacilityIdDefinitions.Field);
                        break;
                    case QuestID.FieldLevelUpTo2:
                        QuestLevelUp(tutorial, FacilityIdDefinitions.Field, 1);
                        break;
                    case QuestID.FieldLevelUpTo3:
                        QuestLevelUp(tutorial, FacilityIdDefinitions.Field, 2);
                        break;
                    case QuestID.StorehouseEstablishing:
                        QuestEstablishing(tutorial, FacilityIdDefinitions.Storehouse);
                        break;
                    case QuestID.StorehouseLevelUpTo2:
                        QuestLevelUp(tutorial, FacilityIdDefinitions.Storehouse, 1);
                        break;
                    case QuestID.ManaTreeEstablishing:
                        QuestEstablishing(tutorial, FacilityIdDefinitions.Mana_Tree);
                        break;
                    case QuestID.ManaTreeLevelUpTo2:
                        QuestLevelUp(tutorial, FacilityIdDefinitions.Mana_Tree, 1);
                        break;
                    case QuestID.CastleLevelUpTo2:
                        QuestLevelUp(tutorial, FacilityIdDefinitions.Castle, 1);
                        break;
                    case QuestID.FieldEstablishingOfSecond:
                        QuestEstablishingOfSecond(tutorial, FacilityIdDefinitions.Field);
                        break;
                }
            } else {
                FinishFacilityQueueTutorial();
            }
        } else {
            HideTutorialGuide();
        }
    }

    /// <summary>
    /// 木 畑 倉庫の建設クエストチュートリアル
    /// </summary>
    private void QuestEstablishing(Tutorial tutorial, FacilityIdDefinitions facilityId) {
        switch (tutorial.Name) {
            case TutorialName.LocationIndicator:
                // Points at a free panel only while no facility of this id exists yet; the
                // second-field quest uses a count of 1 instead.
                if (!isWaitingTutorialQueue && CountFacility(facilityId) == 0) {
                    StartCoroutine(SearchTutorialPanelPosition());
                }
                break;
            case TutorialName.SelectionIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowConstructionMenuTutorial(facilityId));
                }
                break;
            case TutorialName.DecisionIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowFacilityDetailEstablishingTutorial(facilityId));
                }
                break;
            case TutorialName.ConfirmButtonIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowEstablishingConfimationTutorial(facilityId));
                }
                break;
            case TutorialName.WaitingQueueMessage:
                // Level 0 matches the facility that is being built for the first time.
                WaitFacilityQueueTutorial(facilityId, 0);
                break;
            default:
                // Any other step name re-enables the guided steps by clearing the waiting flag.
                isWaitingTutorialQueue = false;
                break;
        }
    }

    /// <summary>
    /// 施設のレベルアップクエストチュートリアル
    /// </summary>
    private void QuestLevelUp(Tutorial tutorial, FacilityIdDefinitions facilityId, int facilityLevel) {
        switch (tutorial.Name) {
            case TutorialName.LocationIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(SearchLevelUpTutorialPanelPosition(facilityId, facilityLevel));
                }
                break;
            case TutorialName.SelectionOutlinePanelIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowFacilityOutlineLevelUpTutorial(facilityId, facilityLevel));
                }
                break;
            case TutorialName.DecisionIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowFacilityDetailLevelUpTutorial(facilityId, facilityLevel));
                }
                break;
            case TutorialName.ConfirmButtonIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowLevelUpConfimationTutorial(facilityId, facilityLevel));
                }
                break;
            case TutorialName.WaitingQueueMessage:
                WaitFacilityQueueTutorial(facilityId, facilityLevel);
                break;
            default:
                isWaitingTutorialQueue = false;
                break;
        }
    }

    /// <summary>
    /// 畑2の建設クエストチュートリアル
    /// </summary>
    private void QuestEstablishingOfSecond(Tutorial tutorial, FacilityIdDefinitions facilityId) {
        switch (tutorial.Name) {
            case TutorialName.LocationIndicator:
                // Same step flow as QuestEstablishing, except the panel search runs only when
                // exactly one facility of this id already exists.
                if (!isWaitingTutorialQueue && CountFacility(facilityId) == 1) {
                    StartCoroutine(SearchTutorialPanelPosition());
                }
                break;
            case TutorialName.SelectionIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowConstructionMenuTutorial(facilityId));
                }
                break;
            case TutorialName.DecisionIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowFacilityDetailEstablishingTutorial(facilityId));
                }
                break;
            case TutorialName.ConfirmButtonIndicator:
                if (!isWaitingTutorialQueue) {
                    StartCoroutine(ShowEstablishingConfimationTutorial(facilityId));
                }
                break;
            case TutorialName.WaitingQueueMessage:
                WaitFacilityQueueTutorial(facilityId, 0);
                break;
            default:
                isWaitingTutorialQueue = false;
                break;
        }
    }

    private void FinishFacilityQueueTutorial() {
        SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.FinishedQueueMessage), new Vector2(GetCameraPOS().x + 71, GetCameraPOS().y + 110));
    }

    /// <summary>
    /// The one-frame wait lets the scene settle before panels are read.
    /// </summary>
    private IEnumerator SearchTutorialPanelPosition() {
        yield return null;

        Village village = GameModel.Current.City.CurrentVillage;
        // i is the zero-based index into the panel positions, and the panel id looked up is i + 1.
        int i = 0;

        // Position indexes in this list are never offered as a build location.
        var badPOS = new[] {
            0, 1, 2, 5, 10
        };

        IEnumerable<PanelPosition> panelPositionList = CityViewModel.GetPanelPositionList(village.BackgroundId);
        foreach (PanelPosition pos in panelPositionList) {
            if (!badPOS.Contains(i)) {
                float x = pos.X;
                float y = pos.Y + 5;

                // The first non-skipped index whose panel holds no facility gets the guide. For
                // example, if index 3 is occupied and index 4 is empty, the guide goes to position
                // 4 raised by 5.
                Facility facility = village.GetFacility(i + 1);
                if (facility == null) {
                    SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator), new Vector3(x, y, -100));
                    break;
                }
            }
            i++;
        }

        // Runs whether or not a location guide was placed; if the PanelMessage tutorial is not
        // marked Duplicate, SetTutorial removes the location guide first.
        if (!cityController.GetFacilityPanelActive()) {
            SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.PanelMessage), new Vector2(GetCameraPOS().x + 83, GetCameraPOS().y + 110));
        }
    }

    private IEnumerator SearchLevelUpTutorialPanelPosition(FacilityIdDefinitions facilityId, int facilityLevel) {
        yield return null;

        Village village = GameModel.Current.City.CurrentVillage;
        // Starts at 1 so that i is used directly as the panel id while walking positions in order.
        int i = 1;

        IEnumerable<PanelPosition> panelPositionList = CityViewModel.GetPanelPositionList(village.BackgroundId);
        foreach (PanelPosition pos in panelPositionList) {
            Facility facility = village.GetFacility(i);

            // Points at the first panel whose facility has the quest's id and current level and is
            // not being destroyed; with no match, only the panel message can appear.
            if (facility != null && facility.FacilityId == (int) facilityId && facility.FacilityLevel == facilityLevel && !facility.IsDestroying) {
                float x = pos.X;
                float y = pos.Y + 25;

                SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator), new Vector3(x, y, -100));
                break;
            }
            i++;
        }

        if (!cityController.GetFacilityPanelActive()) {
            SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.PanelMessage), new Vector2(GetCameraPOS().x + 83, GetCameraPOS().y + 110));
        }
    }

    private IEnumerator ShowConstructionMenuTutorial(FacilityIdDefinitions facilityId) {
        // Resets the menu scroll to item 0 unless the snapped item index is already 2, and then
        // waits a frame before positioning.
        var scrollList = cityController.ConstructionMenuView.transform.FindChild("FacilityMasterList").GetComponent<UIScrollList>();
        if (scrollList.SnappedItem.Index != 2) {
            scrollList.ScrollToItem(0, 0f);
        }

        yield return null;

        Facility SelectedPanel = GetSelectedPanelFacility();

        float CameraX = GetCameraPOS().x;
        float CameraY = GetCameraPOS().y;

        // The x offset depends on the facility: Field gives -152, Storehouse -152 + 77 = -75,
        // Mana_Tree -152 + 154 = 2, and other ids keep -152.
        int offset = -152;
        switch (facilityId) {
            case FacilityIdDefinitions.Field:
                offset += 0;
                break;
            case FacilityIdDefinitions.Storehouse:
                offset += 77;
                break;
            case FacilityIdDefinitions.Mana_Tree:
                offset += 154;
                break;
        }

        CameraX += offset;
        CameraY = CameraY - 88;

        // The guide appears only while the selected panel is empty.
        if (SelectedPanel == null) {
            SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SelectionIndicator), new Vector2(CameraX, CameraY));
        }
    }

    private IEnumerator ShowFacilityDetailEstablishingTutorial(FacilityIdDefinitions facilityId) {
        yield return null;

        FacilityMaster master = GameModel.Current.Master.GetFacilityMaster(cityController.MasterFacilityId);
        Facility SelectedPanel = GetSelectedPanelFacility();

        // The decision guide needs an empty panel and the menu's chosen master facility to be the
        // quest's facility; otherwise all guides are hidden.
        if (SelectedPanel == null && master != null && master.FacilityId == (int) facilityId) {
            SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DecisionIndicator), new Vector2(GetCameraPOS().x, GetCameraPOS().y - 70));
        } else {
            HideTutorialGuide();
        }
    }

    private IEnumerator ShowEstablishingConfimationTutorial(FacilityIdDefinitions facilityId) {
        yield return null;

        Facility selectedPanelFacility = GetSelectedPanelFacility();
        FacilityMaster master = GameModel.Current.Master.GetFacilityMaster(cityController.MasterFacilityId);
        // When the condition fails, existing guides are left as they are, unlike the detail step.
        if (selectedPanelFacility == null & master != null && master.FacilityId == (int) facilityId) {
            SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.ConfirmButtonIndicator), new Vector2(GetCameraPOS().x + 42, GetCameraPOS().y));
        }
    }

    private IEnumerator ShowLevelUpConfimationTutorial(FacilityIdDefinitions facilityId, int facilityLevel) {
        yield return null;

        Facility selectedPanelFacility = GetSelectedPanelFacility();

        // The level-up confirmation needs the selected panel to hold the quest's facility at the
        // quest level, not being destroyed.
        if (selectedPanelFacility != null && selectedPanelFacility.FacilityId == (int) facilityId && selectedPanelFacility.FacilityLevel == facilityLevel && !selectedPanelFacility.IsDestroying) {
            SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.ConfirmButtonIndicator), new Vector2(GetCameraPOS().x + 42, GetCameraPOS().y));
        }
    }

    private IEnumerator ShowFacilityOutlineLevelUpTutorial(FacilityIdDefinitions facilityId, int facilityLevel) {
        yield return null;
        CityModel cityModel = GameModel.Current.City;
        Facility selectedPanelFacility = cityModel.CurrentVillage.GetFacility(cityController.SelectedPanelId);
        if (selectedPanelFacility != null && selectedPanelFacility.FacilityId == (int) facilityId && selectedPanelFacility.FacilityLevel == facilityLevel && !selectedPanelFacility.IsDestroying) {
            Vector3 pos = cityController.FacilityOutlinePanelPOS;
            // The x position comes from the outline panel shifted by 40, and the y position from
            // the camera.
            int correction = 40;
            SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SelectionOutlinePanelIndicator), new Vector2(pos.x + correction, GetCameraPOS().y));
        }
    }

    private IEnumerator ShowFacilityDetailLevelUpTutorial(FacilityIdDefinitions facilityId, int facilityLevel) {
        yield return null;
        Vector3 cameraPos = guiCamera.transform.position;
        CityModel cityModel = GameModel.Current.City;
        Facility selectedPanelFacility = cityModel.CurrentVillage.GetFacility(cityController.SelectedPanelId);
        if (selectedPanelFacility != null && selectedPanelFacility.FacilityId == (int) facilityId && selectedPanelFacility.FacilityLevel == facilityLevel && !selectedPanelFacility.IsDestroying) {
            // A facility on panel 1 gets no horizontal shift; every other panel shifts the guide
            // by 45.
            int buttonOffset = (selectedPanelFacility.PanelId == 1 ? 0 : 45);
            SetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DecisionIndicator), new Vector2(cameraPos.x + buttonOffset, cameraPos.y - 70));
        }
    }

    /// <summary>
    /// Does anything only while a key quest exists, and skips items whose QueueId is int.MaxValue.
    /// The first item in the current village decides the outcome: a Remove clears the waiting flag
    /// and hides guides, and an Add re-runs the quest check at the waiting-queue step. Items from
    /// other villages are ignored.
    /// </summary>
    private void OnFacilityQueueUpdated(QueueUpdateType type, IEnumerable<QueueFacility> items) {
        if (GameModel.Current.User.KeyQuest != null) {
            foreach (QueueFacility item in items) {
                if (item.QueueId != int.MaxValue) {
                    if (item.VillageId == GameModel.Current.City.CurrentVillageId && type == QueueUpdateType.Remove) {
                        isWaitingTutorialQueue = false;
                        HideTutorialGuide();
                        break;
                    }
                    if (item.VillageId == GameModel.Current.City.CurrentVillageId && type == QueueUpdateType.Add) {
                        CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.WaitingQueueMessage));
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the city controller is dismissed, the check restarts at the location step, unless the
    /// build-wait message is active.
    /// </summary>
    public void OnCityControllerDismiss() {
        if (!isWaitingTutorialQueue) {
            CheckTutorialQuest(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator));
        }
    }

    private void SetTutorial(Tutorial tutorial, Vector3 pos) {
        Quest quest = GameModel.Current.User.KeyQuest;

        // The tutorial must belong to the current key quest, and that quest must be one of the
        // nine listed, for a guide to spawn. Otherwise the call does nothing and existing guides
        // stay.
        if (tutorial == null || quest == null) {
            HideTutorialGuide();
        } else {
            if (quest != null && quest.QuestId == (int) tutorial.QuestID) {
                if (quest.QuestId == (int) QuestID.FieldEstablishing || quest.QuestId == (int) QuestID.StorehouseEstablishing ||
                    quest.QuestId == (int) QuestID.StorehouseLevelUpTo2 || quest.QuestId == (int) QuestID.FieldLevelUpTo2 ||
                    quest.QuestId == (int) QuestID.FieldLevelUpTo3 || quest.QuestId == (int) QuestID.ManaTreeEstablishing || quest.QuestId == (int) QuestID.ManaTreeLevelUpTo2 ||
                    quest.QuestId == (int) QuestID.CastleLevelUpTo2 || quest.QuestId == (int) QuestID.FieldEstablishingOfSecond) {
                    // A non-Duplicate tutorial replaces every current guide, while a Duplicate one
                    // is added beside them.
                    if (!tutorial.Duplicate) {
                        HideTutorialGuide();
                    }

                    var obj = Instantiate(Resources.Load("Common/Prefabs/TutorialGuide")) as GameObject;
                    // Location guides are parented to this object, because their positions come
                    // from panel coordinates; all other guides hang under the GUI camera.
                    obj.transform.parent = tutorial.Name == TutorialName.LocationIndicator ? transform : guiCamera.transform;
                    guideObjectList.Add(obj);

                    _view = obj.GetComponent<TutorialView>();
                    if (tutorial != null) {
                        _view.Show(tutorial, pos);
                    } else {
                        _view.Hide();
                    }
                }
            }
        }
    }

    private void HideTutorialGuide() {
        // Destroys every tracked guide and empties the list, so a later call with no new guides
        // does nothing.
        guideObjectList.ForEach(obj => Destroy(obj));
        guideObjectList.Clear();
    }

    private void OnDisable() {
        // Also ends the endless CheckKeyQuestVisible loop and any pending step coroutine.
        StopAllCoroutines();
    }

    private void KeyQuestUpdated(Quest quest) {
        CheckKeyQuest();
    }

    private void CheckKeyQuest() {
        // After the flag is set below, every later call returns here, so the balloon is shown at
        // most once per flag value.
        if (GameModel.Current.User.IsKeyQuestBalloonShowed) return;
        if (keyQuestBalloon != null) {
            keyQuestBalloon.SetActiveRecursively(false);
        }
        // The balloon is shown only for a key quest that has a KeyQuest and navigates to the City
        // scene.
        if (GameModel.Current.User.KeyQuest == null) return;
        if (GameModel.Current.User.KeyQuest.KeyQuest == null) return;
        if (GameModel.Current.User.KeyQuest.NavigateSceneName != "City") return;
        // Instantiated once under the GUI camera at a fixed local position, and reused on later
        // calls.
        if (keyQuestBalloon == null) {
            UnityEngine.Object go = Resources.Load("Tutorial/Prefabs/GoddessBalloon");
            keyQuestBalloon = Instantiate(go) as GameObject;
            keyQuestBalloon.transform.parent = guiCamera.transform;
            keyQuestBalloon.transform.localPosition = new Vector3(18, 96, 130);
        }
        keyQuestBalloon.SetActiveRecursively(true);
        GameModel.Current.User.IsKeyQuestBalloonShowed = true;
        keyQuestBalloon.GetComponent<GoddessBalloonView>().SetKeyQuest();
        StartCoroutine(CheckKeyQuestVisible());
    }

    IEnumerator CheckKeyQuestVisible() {
        // Loops until coroutines are stopped, hiding the balloon's view whenever the panel manager
        // reports a current panel.
        while (true) {
            yield return 0.1f;
            if (panelManager.CurrentPanel != null) {
                keyQuestBalloon.GetComponent<GoddessBalloonView>().Hide();
            }
        }
    }
}
