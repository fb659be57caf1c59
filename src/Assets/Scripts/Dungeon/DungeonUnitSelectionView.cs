/*
 * A panel for picking a unit and sending it to hunt in a dungeon. SetData stores the dungeon, hunt
 * detail, time and close callback, builds the hunt rate texts, then resets the tab, village list
 * and unit view. Selection changes and battle queue updates go through CheckUnitStatus, which
 * enables the hunt button only when no warning applies. The hunt button opens a confirmation
 * dialog; accepting dispatches the unit and dismisses the panel. The view model is created on
 * first access, which also registers unitView with it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.ViewModels;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.Constant;

public class DungeonUnitSelectionView : GameEventDrivenBehavior
{
	/// <summary>
	/// Hunt rates are percentages and every displayed rate is clamped to this.
	/// </summary>
	private const double MaxHuntRate = 100.0;
	//-------------
	// 変数・プロパティ
	//-------------
	[SerializeField] CommonPanelBackground background;
	[SerializeField] DungeonSimpleUnitView unitView;
	[SerializeField] DungeonVillageListView villageListView;
	[SerializeField] SpriteText huntText;
	[SerializeField] UIButton huntButton;
	[SerializeField] DungeonTabController tabController;
	[SerializeField] SpriteText dungeonDetail;
	[SerializeField] SpriteText dungeonLabel;

	private UIBistateInteractivePanel dungeonPanel;
	public event System.Action<Tutorial, Vector3> DungeonEntryTutorialChanged;
	private string _huntTime = string.Empty;
	private double _expectancyHuntRate;
	private HuntDetail _hunt;
	private System.Action _closeCallback;

	SortieViewModel _viewModel;
	/// <summary>
	/// The first access, in Awake, creates the view model and subscribes unitView.DisplayUnit
	/// before this class adds CheckUnitStatus.
	/// </summary>
	public SortieViewModel ViewModel {
		get {
			if(_viewModel == null) {
				var model = GameModel.Current;
				_viewModel = new SortieViewModel(model);
				unitView.RegisterViewModel (_viewModel);
			}

			return _viewModel;
		}
	}

	int _selectedTab;

	//--------------
	// Model購読
	//--------------
	protected override void SubscribeModel(GameModel.ChildModels model)
	{
		model.Card.BattleQueue.Updated += OnBattleQueueUpdated;
	}

	protected override void UnsubscribeModel(GameModel.ChildModels model)
	{
		model.Card.BattleQueue.Updated -= OnBattleQueueUpdated;
	}

	//--------------
	// イベントリスナ
	//--------------
	void Awake () {
		SetGame(GameModel.Current);
		ViewModel.SelectedUnitChanged += CheckUnitStatus;
		ViewModel.CurrentVillageId = GameModel.Current.City.CurrentVillageId;

		var dungeonModel = GameModel.Current.Dungeon;
		// After a return from the Deck scene the flag is still set, so the village being edited is
		// restored instead of the city's current one.
		this.ViewModel.CurrentVillageId = dungeonModel.IsOnDungeonDispatchView ?
			GameModel.Current.Card.EditingVillageId : GameModel.Current.City.CurrentVillageId;
	}

	void Start () {
		dungeonPanel = GetComponent<UIBistateInteractivePanel>();
		huntButton.Text = TermDefinition.Instance.Hunt;
		huntButton.SetInputDelegate (this.OnTouchSortie);
		background.CloseButton.SetInputDelegate (this.OnTouchClose);
	}

	//--------------
	// publicメソッド
	//--------------
	public void SetData(Dungeon dungeon, string time, HuntDetail hunt, System.Action closeCallback) {
		GameModel.Current.Dungeon.CurrentDungeon = dungeon;
		_hunt = hunt;
		_huntTime = time;
		_closeCallback = closeCallback;

		// Example: HuntRate 60, HuntRateForAdding 20 and AdditionalHuntRate 30 give ehr 80 and
		// newHr 110, which is clamped to 100. The detail then reads "time", then "80% → 100%".
		double ehr = this.EstimatedHuntRate(dungeon);
		double newHr = ehr + hunt.AdditionalHuntRate;
		_expectancyHuntRate = newHr > MaxHuntRate ? MaxHuntRate : newHr;
		dungeonDetail.Text = _huntTime + "\n" +
							 ehr + "% " + TermDefinition.Instance.RightArrow + " " +
							 _expectancyHuntRate + "%";
		var label = TermDefinition.Instance.HuntTime + "\n" + TermDefinition.Instance.HuntRate;
		// The extra label line appears only when HuntRateForAdding is present and positive.
		if (dungeon.HuntRateForAdding != null && dungeon.HuntRateForAdding.Value > 0.0) {
			label += "\n" + TermDefinition.Instance.OtherUnitsAreHunting;
		}
		dungeonLabel.Text = label;
		background.Title = dungeon.DungeonName + "Lv." + dungeon.DungeonLevel;
		
		ResetView();
	}

	double EstimatedHuntRate(Dungeon dungeon) {
		double dungeonRate = dungeon.HuntRate;
		double experiRate = dungeon.HuntRateForAdding == null ? 0.0 : dungeon.HuntRateForAdding.Value;
		double estimatedRate = dungeonRate + experiRate;
		return estimatedRate > MaxHuntRate ? MaxHuntRate : estimatedRate;
	}


	//--------------
	// privateメソッド
	//--------------
	void ResetView() {
		var dungeonModel = GameModel.Current.Dungeon;
		var cardModel = GameModel.Current.Card;
		// The flag is cleared here, so only the first reset after the Deck scene uses it. The tab
		// becomes the edited unit's position in that village's unit list.
		if (dungeonModel.IsOnDungeonDispatchView == true) {
			dungeonModel.IsOnDungeonDispatchView = false;
			var units = cardModel.Units.GetByVillageId (ViewModel.CurrentVillageId);
			int absIndex = units.IndexOf (cardModel.Units.GetById (cardModel.EditingUnitId));
			_selectedTab = absIndex;
		}
		tabController.ChangeTab(_selectedTab);
		villageListView.CreateVillageList ();
		unitView.CreateSortieSimpleUnit ();

		// Runs as a coroutine because the tutorial listener may subscribe only after later frames.
		StartCoroutine (CheckTutorialDungeonEntry ());
	}

	void OnBattleQueueUpdated(QueueUpdateType type, IEnumerable<QueueBattle> items) {
		// Inactive panels ignore queue updates until they are shown again.
		if (gameObject.active) {
			this.Reload ();
		}
	}

	public void Reload() {
		// Assigns the tab number through the view model's setter again, then re-evaluates the hunt
		// button for the current unit.
		ViewModel.CurrentTabNo = ViewModel.CurrentTabNo;
		CheckUnitStatus (ViewModel.CurrentUnit);
	}

	/// <summary>
	/// A missing or cardless unit disables hunting with no text. Otherwise the first warning found
	/// becomes the text, and the button is enabled only when there is none. The tutorial treats any
	/// non-null unit as opened, even an empty one.
	/// </summary>
	public void CheckUnitStatus(Unit unit) {
		if (unit == null || unit.IsEmpty) {
			huntButton.controlIsEnabled = false;
			huntText.Text = "";
		} else {
			string message = "";
			if (unit != null) {
				message = GetWarningMessage(unit);
			}
			huntButton.controlIsEnabled = String.IsNullOrEmpty(message) ? true : false;
			huntText.Text = message;
		}

		bool isUnitOpened = unit != null;
		this.UpdateTutorial (isUnitOpened);
	}

	/// <summary>
	/// The checks run in priority order and the first match wins. For example, a unit that is
	/// already hunting in a dungeon already at the cap gets the rate warning. The morale check is
	/// skipped for dungeons with IsMolaleFree. Each warning carries a red colour tag.
	/// </summary>
	private string GetWarningMessage(Unit unit)
	{
		var units = GameModel.Current.Card.Units;
		// This uses the dungeon's own rate without the hunt's AdditionalHuntRate.
		if (EstimatedHuntRate(GameModel.Current.Dungeon.CurrentDungeon) >= MaxHuntRate) {
			return "[#FF3C3C]" + TermDefinition.Instance.HuntRateMaxWarning;
		} else if (!GameModel.Current.Dungeon.CurrentDungeon.IsMolaleFree && !units.IsAllUnitMemberMoralMax(unit.UnitId)) {
			return "[#FF3C3C]" + TermDefinition.Instance.NotHaveEnoughMoraleToHunt;
		}else if (units.IsProducingTroops (unit)) {
			return "[#FF3C3C]" + TermDefinition.Instance.TroopProducing;
		} else if (unit.MoveType == (int)UnitSet.MoveType.Dungeon) {
			return "[#FF3C3C]" + TermDefinition.Instance.AlreadyInHunting;
		} else if (unit.MoveType != (int)UnitSet.MoveType.Stay) {
			return "[#FF3C3C]" + TermDefinition.Instance.InDispatchingCannotHunt;
		} else {
			return "";
		}
	}

	public void ChangeVillage(int villageId) {
		ViewModel.CurrentVillageId = villageId;
		// A village switch always returns to the first tab.
		_selectedTab = 0;
		tabController.ChangeTab(_selectedTab);
	}

	private void OnTouchClose(ref POINTER_INFO ptr) {
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			Close ();
			if (_closeCallback != null) {
				_closeCallback();
			}
		}
	}

	private void OnTouchSortie(ref POINTER_INFO ptr) {
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			var dungeon = GameModel.Current.Dungeon.CurrentDungeon;
			double ehr = this.EstimatedHuntRate(dungeon);
			string text = TermDefinition.Instance.WantToHunt + dungeon.DungeonName + "\n" +
				TermDefinition.Instance.HuntTime + " " + _huntTime + "\n" +
				TermDefinition.Instance.HuntRate + " " + ehr + "% " + TermDefinition.Instance.RightArrow + " " + _expectancyHuntRate + "%";
			var unit = ViewModel.CurrentUnit;
			if (unit != null) {
				// Fewer than three filled slots only adds a red warning; the dialog still allows
				// dispatch.
				if (unit.CardIds.Where (e => e != null).Count<int?>() < 3) {
					text += "\n\n[#FF3C3C]" + TermDefinition.Instance.DeckCharacterUnderThree;
				}
			}
			
			GameModel.Current.ShowDialog(text,
			                         new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept,f =>{ 
				Dispatch();
				this.Close();
			}),new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline,f => {
				this.Close();
				if (_closeCallback != null) {
					_closeCallback();
				}
			}));
		}
	}

	private void Dispatch() {
		var unit = ViewModel.CurrentUnit;
		var dungeon = GameModel.Current.Dungeon.CurrentDungeon;
		// The unit view and button state are refreshed before the dispatch request is made for the
		// same unit.
		unitView.DisplayUnit(unit);
		CheckUnitStatus(unit);
		GameModel.Current.Dungeon.DispatchForDungeon(unit, dungeon.DungeonId, _hunt);	
	}


	private void Close() {
		GameModel.Current.CloseDialog();
		dungeonPanel.Dismiss();
	}

	/// <summary>
	/// When the dungeon-entry quest is active, this polls every frame until something subscribes to
	/// DungeonEntryTutorialChanged, then shows the tutorial as if a unit were open.
	/// </summary>
	IEnumerator CheckTutorialDungeonEntry() {
		bool isDungeonTutorial = GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry);
		if (isDungeonTutorial == false) {
			yield break;
		}

		// SetGame前にInstance化された場合、GameModel.IterateEvents終了時にルートイベントが呼ばれる
		yield return null;

		// ルートイベント完了まで待つ
		while(DungeonEntryTutorialChanged == null) {
			yield return null;
		}
		UpdateTutorial(true);
	}

	/// <summary>
	/// With the hunt button enabled, the dispatch tutorial is anchored 40 above the button.
	/// Otherwise, for a missing or empty unit, the edit balloon is shown, and the edit tutorial 98
	/// below the unit view is shown only when isUnitOpened. The z offset of 2.1 puts both in front
	/// of the panel.
	/// </summary>
	void UpdateTutorial(bool isUnitOpened = false) {
		bool isDungeonTutorial = GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry);
		if (isDungeonTutorial == false) {
			return;
		}

		if (DungeonEntryTutorialChanged == null) {
			return;
		}

		// チュートリアル定義を取得
		Tutorial tutorial = null;
		Vector3 position = new Vector3();
		Tutorial balloon = null;
		Vector3 balloonPosition = new Vector3();

		var zpos = transform.position.z - 2.1f;

		// フッター領域
		if (huntButton.controlIsEnabled) {
			tutorial = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DungeonUnitDispatch);
			position = new Vector3(huntButton.transform.position.x, huntButton.transform.position.y + 40 ,zpos);
			balloon = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DungeonUnitDispatchBalloon);
			balloonPosition = TutorialViewModel.DefaultBalloonPosision(zpos);
		} else {
			// 編成領域
			var unit = ViewModel.CurrentUnit;
			if (unit == null || unit.IsEmpty) {
				if (isUnitOpened) {
					tutorial = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DungeonUnitEdit);
					position = new Vector3(unitView.transform.position.x, unitView.transform.position.y - 98, zpos);
				}
				balloon = TutorialViewModel.GetCurrentQuestTutorial (TutorialName.DungeonUnitEditBalloon);
				balloonPosition = TutorialViewModel.DefaultBalloonPosision(zpos);
			}
		}

		// Both events always fire, passing null and a zero vector for any part that was not
		// chosen.
		DungeonEntryTutorialChanged(tutorial, position);
		DungeonEntryTutorialChanged(balloon, balloonPosition);
		
	}
}
