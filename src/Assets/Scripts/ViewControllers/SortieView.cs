/*
 * Drives the dispatch panel for one map tile. It shows the target in the title and an element
 * icon, lets the player pick a village and one of its units by tab, and enables the attack and
 * reinforcement buttons from the flags loaded into the shared SortieViewModel. The view model is
 * created on first access to ViewModel, which Awake triggers when it subscribes CheckUnit to unit
 * selection, so each tab change reruns CheckUnit. Either button opens a confirmation dialog with
 * an arrival-time row. Accepting it marks the unit as moving, refreshes the buttons and queues the
 * dispatch, and the request's callback hides the panel.
 */
using FennoRo.Infrastructure;
using System.Collections.Generic;
using FennoRo.Map;
using FennoRo.Models;
using UnityEngine;
using System;
using FennoRo.Constant;
using FennoRo.ViewModels;
using FennoRo.Views;
using FennoRo.RPC;

public class SortieView : EventDrivenBehavior
{
	[SerializeField]
	CommonPanelBackground background;
	
	[SerializeField]
    SimpleSprite element;
    
    [SerializeField]
    SortieSimpleUnitView unitView;
    
    [SerializeField]
    SortieDataListView dataListView;
    
    [SerializeField]
    SortieVillageListView villageListView;
    
    [SerializeField]
    SpriteText sortieText;
    
    [SerializeField]
    UIButton sortieButton;
    
    [SerializeField]
    UIButton reinforcementButton;
    
    [SerializeField]
    SortieTabController tabController;

    /// <summary>
    /// Found by object name in Awake. It is used to hide the panel and to show or hide the dispatch
    /// tutorial, so CheckUnit and the button handlers depend on that lookup having run.
    /// </summary>
    SortieController sortieController;

	/// <summary>
	/// The tile from the last SetData call. The warning checks read its Detail, which is null for
	/// an empty tile.
	/// </summary>
	MapTileData _mapTileData;
	
    /// <summary>
    /// The tab index handed to tabController. It is taken from the edited unit's position when the
    /// map's IsSortieView flag is set, and reset to 0 on a village change.
    /// </summary>
    int _selectedTab;
	
    Transform _deckButton;
	
    Transform _sortieButton;
	
	/// <summary>
	/// Assigned in Awake to the DeckButton child under the unit view's CardArea. The setter lets
	/// other code replace it.
	/// </summary>
	public Transform DeckButton{
		get{
			return _deckButton;
		}set{
			_deckButton = value;
		}
	}
	
	public Transform SortieButton{
		get{
			return _sortieButton;	
		}
		set{
			_sortieButton = value;
		}
	}

	/// <summary>
	/// CheckUnit is subscribed first, so every later selected-unit change refreshes the buttons.
	/// With IsSortieView set, the panel opens on the card model's editing village and the map's
	/// current tile. Otherwise it uses the city's current village, and the tile waits for a later
	/// SetData call.
	/// </summary>
	private void Awake()
	{
		ViewModel.SelectedUnitChanged += CheckUnit;
		
        MapModel map = GameModel.Current.Map;
        if (map.IsSortieView)
        {
            ViewModel.CurrentVillageId = GameModel.Current.Card.EditingVillageId;
			Point tilePoint = map.CurrentTilePoint;
            SetData(tilePoint.X, tilePoint.Y, map.WorldMap[tilePoint.X, tilePoint.Y]);
        }
        else
        {
            ViewModel.CurrentVillageId = GameModel.Current.City.CurrentVillageId;
        }
        sortieController = GameObject.Find("SortieController").GetComponent<SortieController>();
		// Expects the unit view to have a CardArea child that contains a DeckButton child.
		_deckButton = unitView.transform.FindChild("CardArea").FindChild("DeckButton");
		_sortieButton = sortieButton.transform;
	}

	void Start()
	{
		reinforcementButton.Text = TermDefinition.Instance.Reinforce;
        sortieButton.Text = TermDefinition.Instance.Dispatch;
		sortieButton.SetInputDelegate(OnSortieButton);
		reinforcementButton.SetInputDelegate(OnReinforcementButton);
		
		background.CloseButton.SetInputDelegate(OnCloseButton);
	}
	
	/// <summary>
	/// Created on first access. That access also registers the model with the unit view and routes
	/// StatusChanged to the data list; AddDisposable is given an action that removes that
	/// subscription again.
	/// </summary>
	public SortieViewModel ViewModel
    {
        get
        {
            if (_viewModel == null)
            {
                GameModel game = GameModel.Current;
                _viewModel = new SortieViewModel(game);
                unitView.RegisterViewModel(_viewModel);
                // Reading ViewModel here returns the field just assigned, so the getter does not
                // recurse.
                ViewModel.StatusChanged += dataListView.OnUpdateUnitData;
                this.AddDisposable(ViewModel, x =>
                    x.StatusChanged -= dataListView.OnUpdateUnitData);
            }
            return _viewModel;
        }
    }
	
    SortieViewModel _viewModel;
	
	/// <summary>
	/// Stores the tile and copies its coordinates and village id into the view model, then rebuilds
	/// the title and the element icon from the tile.
	/// </summary>
	public void SetData(int tileX, int tileY, MapTileData tile)
	{
		this._mapTileData = tile;
		ViewModel.CurrentTileX = tileX;
		ViewModel.CurrentTileY = tileY;
		// TgtVillageId stays null for a tile without a village. An int never equals null, so
		// CheckUnit's own-village check cannot match an empty tile.
		ViewModel.TgtVillageId = tile.Detail != null ? tile.Detail.Village.VillageId : (int?)null;
		string villageName = tile.Detail != null ? tile.Detail.Village.VillageName : TermDefinition.Instance.EmptyTile;
		List<string> rank = GameModel.Current.Map.GetTileRankString(tile);
        // Requires GetTileRankString to return at least two entries. For a village named Oak at
        // (12,7), the title is DispatchTarget, then ":Oak(12,7) ", then rank[0] and rank[1] joined
        // with no separator.
        background.Title = TermDefinition.Instance.DispatchTarget + ":" + villageName + "(" + tileX + "," + tileY + ") " + rank[0] + rank[1];
        int element = MapTileViewModel.GetTileElement(tile);
        // -1 means the tile has no element, so the icon is hidden. Any other value indexes
        // ElementIconUVs.
        if (element == -1)
        {
            this.element.Hide(true);
        }
        else
        {
            this.element.Hide(false);
            this.element.SetUVs(Constants.ElementIconUVs[element]);
        }
	}

	/// <summary>
	/// Rebuilds the unit, village and data lists, then selects a tab. When IsSortieView is set, the
	/// flag is cleared first, so later calls keep _selectedTab. The tab then becomes the edited
	/// unit's index among its village's units, and IndexOf yields -1 if that unit is not in the
	/// list.
	/// </summary>
	public void UpdateViews()
	{
		unitView.CreateSortieSimpleUnit();
		villageListView.CreateVillageList();
        dataListView.CreateDispatchUnitData();
        MapModel map = GameModel.Current.Map;
        if (map.IsSortieView)
        {
            CardModel card = GameModel.Current.Card;
            map.IsSortieView = false;
            List<Unit> units = card.Units.GetByVillageId(ViewModel.CurrentVillageId);
            int currentUnitIdx = units.IndexOf(card.Units.GetById(card.EditingUnitId));
            _selectedTab = currentUnitIdx;
        }
        tabController.ChangeTab(_selectedTab);
	}

	/// <summary>
	/// Assigning CurrentTabNo to itself is done for its setter: it raises SelectedUnitChanged,
	/// which runs CheckUnit, and StatusChanged. CheckUnit then runs once more directly.
	/// </summary>
	public void Reload()
	{
		ViewModel.CurrentTabNo = ViewModel.CurrentTabNo;
		CheckUnit(ViewModel.CurrentUnit);
	}

	/// <summary>
	/// Button state is built by overrides. It starts from the loaded IsDispatch and IsReinforcement
	/// flags, then forces both off if the unit is moving, if the target is its own current village,
	/// or if a member card is still in the troop production queue.
	/// </summary>
	public void CheckUnit(Unit unit)
	{
        if (unit == null || unit.IsEmpty)
		{
			EnableDispatchButtons(false, false);
            sortieText.Text = string.Empty;
            sortieController.ShowTroopDispatchTutorial();
			return;
		}
        // This runs before the checks below, so those checks can only switch buttons off, never
        // back on.
        EnableDispatchButtons(ViewModel.IsDispatch, ViewModel.IsReinforcement);
		// 移動中はボタンを無効化
		if (unit.MoveType != 0)
		{
			EnableDispatchButtons(false, false);
		}
		// 自分の村はボタンを無効化
		if (ViewModel.CurrentVillageId == ViewModel.TgtVillageId)
		{
			EnableDispatchButtons(false, false);
		}
        // 生産中
        string producingText = string.Empty;
        // Stops at the first member card found in TroopQueue. Null slots are skipped.
        foreach (int? cardId in unit.CardIds)
        {
            if (cardId != null && GameModel.Current.Card.TroopQueue.GetByCardID((int)cardId) != null)
            {
                producingText = "[#FF3C3C]" + TermDefinition.Instance.TroopProducing;
                EnableDispatchButtons(false, false);
                break;
            }
        }
		// 派兵可能フラグを反映
		string flagText = DisplayDispatchFlagText(ViewModel.DispatchFlg);
        // The dispatch-flag message wins over the producing message. For example, DispatchFlg 4
        // together with a producing card shows only the beginner-protection text.
        sortieText.Text = string.IsNullOrEmpty(flagText) ? producingText : flagText;
        
        // Protect the beginner time limit
        if (GameModel.Current.User.BeginnerProtectedDate != null)
        {
            // This reads the enabled state set above, so the protection deadline is appended only
            // when at least one button is still usable.
            if (sortieButton.controlIsEnabled || reinforcementButton.controlIsEnabled)
            {
                DateTime date = DateTime.Parse(GameModel.Current.User.BeginnerProtectedDate);
                // The date comes from DateTime.Parse. Month and day print unpadded, and hour and
                // minute as two digits, so hour 2 and minute 5 give 02:05.
                string dateString = string.Format("{0:d}/{1:d} {2:d2}:{3:d2}", date.Month, date.Day, date.Hour, date.Minute);
                sortieText.Text = sortieText.Text + "[#24162A]" + string.Format(TermDefinition.Instance.BeginnerBoostLimitDate, dateString);
            }
        }
        sortieController.ShowTroopDispatchTutorial();
	}

	// 派兵可能フラグ反映
	string DisplayDispatchFlagText(int dispatchFlag)
	{
		string text = string.Empty;
		// Flag 0 and any code not listed match no case. The text then stays empty and gets no
		// colour prefix; a matched code returns its term after the colour tag.
		switch (dispatchFlag)
		{
			case 3:
				text = TermDefinition.Instance.DispatchImpossibleHoliday;//VS 3 休暇モード
				break;
            case 10:
                text = TermDefinition.Instance.DispatchImpossibleAllianceFall;//VS 10 自分が所属する同盟に滅亡コンディションが適用中
                break;
            case 9:
                text = TermDefinition.Instance.DispatchImpossibleMyUserFall;//VS 9 自分のユーザに滅亡コンディションが適用中
                break;
            case 7:
                text = TermDefinition.Instance.DispatchImpossibleEnemyUserFall;//VS 7 有効な滅亡対象が存在
                break;
            case 8:
                text = TermDefinition.Instance.DispatchImpossibleEnemyAllianceFall;//VS 8 有効な滅亡対象が存在
                break;
            case 5:
                text = TermDefinition.Instance.DispatchImpossibleNonAggression;//VS 5 不可侵条約
                break;
            case 2:
                text = TermDefinition.Instance.DispatchImpossibleProtect;//VS 2 サーバー保護状態
                break;
            case 4:
                text = TermDefinition.Instance.DispatchImpossibleBeginner;//VS 4 ビギナー保護期間
                break;
            case 6:
                text = TermDefinition.Instance.DispatchImpossibleAdjoin;//VS 6 隣接
				break;
		}
		text = text.Length > 0 ? "[#FF3C3C]"+text : string.Empty;
		return text;
	}

	// 援兵可能フラグ反映
	string DisplayReinforceFlagText(int reinforceFlag)
	{
		string text = string.Empty;
		// Unlike the dispatch text, flag 0 produces a message here, in a different colour tag.
		// Every non-empty result ends in a newline, and unknown codes return empty.
		string color = "[#FF3C3C]";
		switch (reinforceFlag)
		{
			case 0:
				text += TermDefinition.Instance.ReinforcePossible;//援兵可能または休暇中
				color = "[#24162A]";
				break;
			case 2:
				text += TermDefinition.Instance.ReinforceImpossibleAlliance;//同盟会議所に移動
				break;
			case 3:
				text += TermDefinition.Instance.ReinforceImpossibleLimit;//同盟施設の数が足りない
				break;
			case 1:
				text += TermDefinition.Instance.ReinforceImpossibleVacant;//人口が足りない
				break;
		}
		text = text.Length > 0 ? color+text + "\n" : string.Empty;
		return text;
	}

	/// <summary>
	/// Setting the village raises SelectedVillageChanged. The status reload is asynchronous, and
	/// tab 0 is selected at once, so anything read before the reload completes still reflects the
	/// previous flags and statuses.
	/// </summary>
	public void ChangeVillage(int villageId)
	{
        ViewModel.CurrentVillageId = villageId;
		ViewModel.LoadStatus();
        _selectedTab = 0;
        tabController.ChangeTab(_selectedTab);
    }
	
	void OnCloseButton(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{	
			sortieController.Hide();
		}
	}
	
	/// <summary>
	/// Builds the confirmation text, adds any warnings after the colour tag, and shows a dialog
	/// whose extra row is the arrival-time item. Accept starts the busy indicator, closes the
	/// dialog, hides the tutorial and dispatches as an attack; Decline only closes. The
	/// confirm-button tutorial is shown only when there are no warnings.
	/// </summary>
	void OnSortieButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			string text = TermDefinition.Instance.SortieConfirmation + "\n";
			string warningText = GetDispatchWarningText();
			if (!string.IsNullOrEmpty(warningText))
			{
				text += "[#FF3C3C]" + warningText;
			}
            List<IUIListObject> list = new List<IUIListObject>();
            // 出兵予想到着時刻
            list.Add(CreateArrivalTimeTextItem());
            GameModel.Current.ShowDialog(
					text + "\n",
                    list,
					new CommonDialogWindow.ButtonStruct(
						TermDefinition.Instance.Accept,
                        f =>
						{
							GameModel.Current.IndicatorController.BeginIndicator();
							CloseDialog();
                            sortieController.HideTroopDispatchTutorial();
                            Dispatch(QueueOperationKind.Attack);
						},null),
						new CommonDialogWindow.ButtonStruct(
							TermDefinition.Instance.Decline,
							f=>{
								CloseDialog();
						}, null),
						CommonDialogWindow.DialogSize.Middle);
            if (string.IsNullOrEmpty(warningText))
            {
                sortieController.ShowTroopDispatchTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.ConfirmButtonIndicator), new Vector3(42, -30));
            }
		}
	}

    /// <summary>
    /// 到着予想時刻表示のUIListItemContainer作成
    /// </summary>
    /// <returns>到着予想時刻の項目</returns>
    private UIListItemContainer CreateArrivalTimeTextItem()
    {
        // Loads the prefab from Resources by path and instantiates it on each call. The prefab
        // must carry both a SortieArrivalTimeView and a UIListItemContainer.
        UnityEngine.Object obj = Resources.Load("Map/Prefabs/SortieArrivalTimeView", typeof(GameObject));
        GameObject item = Instantiate(obj) as GameObject;
        SortieArrivalTimeView view = item.GetComponent<SortieArrivalTimeView>();
        view.SetData(ViewModel);
        return item.gameObject.GetComponent<UIListItemContainer>();
    }
	/// <summary>
	/// Returns false as soon as any member card's current morale from GetNowMorale is below 100.
	/// Empty slots and ids with no card are ignored, so a unit with no cards counts as sufficient.
	/// </summary>
	bool IsUnitMemberStaminaSufficient(Unit unit)
	{
		foreach (int? cardId in unit.CardIds)
		{
			if (cardId != null) 
			{
				CardCharacter card = GameModel.Current.Card.Cards.GetById((int)cardId);
				if (card != null && GameModel.Current.Card.Cards.GetNowMorale(card.CardId) < 100)
				{
					return false;
				}
			}
		}
		return true;
	}

    /// <summary>
    /// Joins each warning that applies, the first three each ending in a newline, then appends the
    /// server's alliance-member message unchanged. An empty result means no warning.
    /// </summary>
    private string GetDispatchWarningText()
    {
        string warningText = string.Empty;
        // 兵舎未所持
        if (IsDisplayHaveNotLaboratory())
        {
            warningText += TermDefinition.Instance.HaveNotLaboratory + "\n";
        }
        // 出兵予定兵士の体力不足
        if (!IsUnitMemberStaminaSufficient(ViewModel.CurrentUnit))
        {
            warningText += TermDefinition.Instance.ThisUnitInsufficientMorale + "\n";
        }
        // 建築物像管理者を持っているのに、現時点の建築物も置いてある場所(小屋以外)で名声力が0ポイントの場合
        if (IsDisplayLackFame())
        {
            warningText += TermDefinition.Instance.DispatchCheckFame + "\n";
        }

        if (ViewModel.WarningTroopAllianceMember != null)
        {
            warningText += ViewModel.WarningTroopAllianceMember;
        }

        return warningText;
    }

    /// <summary>
    /// マップを出兵先とした場合、兵舎があることが分かっているまでは、警告を表示させて出兵できるようにする
    /// </summary>
    /// <returns>true:表示 false:非表示</returns>
    private bool IsDisplayHaveNotLaboratory()
    {
        // 出兵可能であり、ターゲットをクリックした時だけ
        if (_mapTileData.Detail == null || ViewModel.DispatchFlg != 0)
        {
            // Empty tiles and any nonzero DispatchFlg return false before Detail.Village is read.
            return false;
        }
        // 自分自身なら、非表示
        int myUserId = GameModel.Current.City.CurrentVillage.User.UserId;
        if (_mapTileData.Detail.Village.User.UserId == myUserId)
        {
            return false;
        }
        if ((_mapTileData.Detail.RelationType == 2 && _mapTileData.Detail.RelationType != null) || _mapTileData.Detail.Village.VillageType == 3)
        {
            return false;
        }
        // Reaching this line means the target is another user's village and matches neither
        // excluded type. The warning shows when CheckHasFacirity reports that the unit's own
        // village lacks facility 216.
        return !GameModel.Current.City.CheckHasFacirity(_viewModel.CurrentUnit.VillageId, 216);
    }

    /// <summary>
    /// Requires fame below 1, DispatchFlg 0, and a target that is neither a VillageType 0 village
    /// nor a VillageType 2 village owned by user 1. If those hold, an empty tile warns, and a
    /// village warns when its alliance differs from the player's.
    /// </summary>
    private bool IsDisplayLackFame()
    {
        if (GameModel.Current.City.ResourceStatus.Fame.Current < 1 && 
            ViewModel.DispatchFlg == 0 && 
            !(_mapTileData.Detail != null &&
            ((_mapTileData.Detail.Village.VillageType == 2 && _mapTileData.Detail.Village.User.UserId == 1) ||
            _mapTileData.Detail.Village.VillageType == 0))
            )
        {
            if (_mapTileData.Detail == null)
            {
                return true;
            }
            int myAllianceId = GameModel.Current.User.Alliance.AllianceId;
            if (_mapTileData.Detail.Village.Alliance.AllianceId != myAllianceId)
            {
                return true;
            }
        }
        return false;
    }
	
	/// <summary>
	/// Follows the same dialog flow as the attack button, but with no warnings and no tutorial
	/// hiding or pointer, and it dispatches as reinforcement.
	/// </summary>
	void OnReinforcementButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			string text = TermDefinition.Instance.SortieConfirmation + "\n";
            List<IUIListObject> list = new List<IUIListObject>();
            // 援兵予想到着時刻
            list.Add(CreateArrivalTimeTextItem());
            GameModel.Current.ShowDialog(
					text + "\n",
                    list,
					new CommonDialogWindow.ButtonStruct(
						TermDefinition.Instance.Accept,
                        f =>
						{
							GameModel.Current.IndicatorController.BeginIndicator();
							CloseDialog();
                            Dispatch(QueueOperationKind.ReInforcement);
						},null),
						new CommonDialogWindow.ButtonStruct(
							TermDefinition.Instance.Decline,
							f=>{
								CloseDialog();
						}, null),
						CommonDialogWindow.DialogSize.Middle);
		}
	}

    /// <summary>
    /// MoveType is set locally before the request, so the unit view and CheckUnit at once treat the
    /// unit as moving and disable both buttons. The callback ends the indicator started by the
    /// Accept handler and hides the panel.
    /// </summary>
    private void Dispatch(QueueOperationKind type)
    {
        Unit currentUnit = ViewModel.CurrentUnit;
        int tileX = ViewModel.CurrentTileX;
        int tileY = ViewModel.CurrentTileY;
        if (type == QueueOperationKind.Attack)
        {
            currentUnit.MoveType = 302;
        }
        else if (type == QueueOperationKind.ReInforcement)
        {
            currentUnit.MoveType = 301;
        }
        unitView.DisplayUnit(currentUnit);
		CheckUnit(currentUnit);
        GameModel.Current.Card.BattleQueue.DispatchUnit(currentUnit.UnitId, (int)type, tileX, tileY, res =>
        {
            GameModel.Current.IndicatorController.EndIndicator();
            sortieController.Hide();
        });
	}
	
	void EnableDispatchButtons(bool canSortie, bool canReinforce)
	{
		sortieButton.controlIsEnabled = canSortie;
		reinforcementButton.controlIsEnabled = canReinforce;
	}
	
	/// <summary>
	/// Every dialog close goes through here and shows the tutorial again. In the attack Accept
	/// handler, the next call hides it at once.
	/// </summary>
	void CloseDialog()
	{
		GameModel.Current.CloseDialog();
        sortieController.ShowTroopDispatchTutorial();
    }
}
