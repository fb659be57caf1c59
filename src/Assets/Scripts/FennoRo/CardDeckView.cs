/*
 * Drives the card-deck screen in two modes: arranging three card slots for a unit of a village, or
 * choosing three cards for a duel entry. Begin reads and clears the model's duel flag, wires the
 * buttons, fills the slots through InitializeDeckCard and subscribes to model sync. After that,
 * Update polls the DeckView each frame for drops into, between or out of slots, and redraws the
 * cost, troop and combat power text when a change is flagged. In deck mode, placement is gated by
 * IsCardSetEnable and every leave or unit switch goes through CheckAndSave. Duel mode instead
 * registers or dissolves the entry on the server, while tutorial coroutines wait for listeners on
 * the two events before showing guides.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;

public class CardDeckView : GameEventDrivenBehavior
{
	// 編成ボタン
	[SerializeField]
	private UIButton toggleUnitButton;
	// 拠点選択ボタン
	[SerializeField]
	private UIButton selectVillageButton;
	// ユニオン移動ボタン
	[SerializeField]
	private UIButton moveUnionButton;
	// マップ移動ボタン
	[SerializeField]
	private UIButton moveMapButton;
	// 決定ボタン
	[SerializeField]
	private UIButton exitButton;
	// コストアップボタン
	[SerializeField]
	private UIButton costUpButton;
	// ソートボタン
	[SerializeField]
	private UIButton sortButton;
	// デュエルエントリーボタン
	[SerializeField]
	private UIButton duelEntryButton;
	// デュエルキャンセルボタン
	[SerializeField]
	private UIButton duelCancelButton;
	// パネルUI
	[SerializeField]
	private UIBistateInteractivePanel unitSelectPanel;
	// デッキ本体
	[SerializeField]
	private GameObject deckViewGameObject;
	// コストアップダイアログ
	[SerializeField]
	private GameObject costUpDailogGameObject;

	// パネル動作用
	[SerializeField]
	private UIPanelManager panelManager;
	// 編成文字
	[SerializeField]
	private SpriteText titleDeck;
	// 編成ボタンの文
	[SerializeField]
	private SpriteText troopsUnitText;
	// 拠点ボタンの文
	[SerializeField]
	private SpriteText headerVillage;
	// ナビゲーションバルーン
	[SerializeField]
	private GameObject navigationBalloon;
	// 派遣情報
	[SerializeField]
	private GameObject dispatchInfomation;
	// フィールドヘッダー
	[SerializeField]
	private GameObject leftMiddleField;
	[SerializeField]
	private GameObject leftBottomField;
	[SerializeField]
	private GameObject rightMiddleField;

	/// <summary>
	/// Initialize fills these by looking up children named Header and Value on each field object,
	/// so every field object needs both children with a SpriteText.
	/// </summary>
	private SpriteText _leftMiddleHeader;
	private SpriteText _leftBottomHeader;
	private SpriteText _rightMiddleHeader;
	private SpriteText _leftMiddleValue;
	private SpriteText _leftBottomValue;
	private SpriteText _rightMiddleValue;


	/// <summary>
	/// Ceiling that the summed card cost is compared with. It comes from the village's
	/// CardCostLimit, the duel's MaxCost or a cost-up purchase response, and it includes any
	/// purchased bonus.
	/// </summary>
	private double deckCostLimit;
	/// <summary>
	/// Troop count ceiling taken from the village; duel mode sets it to zero and shows combat power
	/// in its place.
	/// </summary>
	private int deckTroopsMax;
	/// <summary>
	/// Dirty flag that Update consumes to redraw the cost and troop text on the next frame;
	/// InitializeDeckCard and a finished cost-up purchase set it.
	/// </summary>
	private bool isCostUpdate;
	private CommonDialogWindow dialogView;
	private SpriteText costTextView;

	/// <summary>
	/// Begin assigns these only in its deck-mode branch, so they stay null in duel mode and are
	/// read behind IsDuel checks.
	/// </summary>
	private CardModel cardModel;
	private CityModel cityModel;

	private DeckView deckView;
	/// <summary>
	/// Update returns at once while this is false; Begin sets it last, and each
	/// InitializeDeckPosition coroutine clears it and then sets it again.
	/// </summary>
	private bool _initialized;
	private UIBistateInteractivePanel uiCostUpDialogPanel;

	#region [Simple MVP]

	private DeckViewModel _viewModel = new DeckViewModel();
	public event Action<TutorialType?, string, Vector3> DuelEntryTutorialChanged;
	public event Action<Tutorial, Vector3, Func<GameObject, IEnumerator>> DeckTutorialChanged;

	#endregion

	#region カード色描画用
	/// <summary>
	/// Color tag put before the purchased bonus shown as "(+n)" after the cost limit.
	/// </summary>
	private static readonly string deckBonusColorTag = "[#009999]";
	#endregion

	/// <summary>
	/// Resting positions of the three slots, indexed by slot number; InitializeDeckPosition and the
	/// tutorial Move animation also read them.
	/// </summary>
	private static readonly Vector3[] deckPosTable = new Vector3[] {		// デッキの場所のテーブル
		new Vector3(-96, -108, -15),
		new Vector3(-28, -108, -15),
		new Vector3( 40, -108, -15),
	};
	/// <summary>
	/// Per-slot state shared across the class: slot index, target position and the card GameObject
	/// placed there, null when the slot is empty.
	/// </summary>
	private DeckView.DeckStruct[] deckStruct = new DeckView.DeckStruct[3];			// 表示される場所の情報

	/// <summary>
	/// Raised when the model's editing unit changes, for example after ChangeUnit, so the slots are
	/// rebuilt from that unit's cards.
	/// </summary>
	private void OnCurrentUnitIDUpdated()
	{
		this.UpdateCardDeck();
	}

	/// <summary>
	/// Rebuilds only when the slots match the saved unit, so a sync does not wipe cards the player
	/// has dragged but not yet saved.
	/// </summary>
	private void OnSynchronized()
	{
		if (!IsEditing())
		{
			this.UpdateCardDeck();
		}
		if (!_viewModel.IsDuel)
		{
			// If the editing village no longer exists after sync, editing falls back to the home
			// base village and the slots are rebuilt for it.
			if (GameModel.Current.City.Villages.GetById(cardModel.EditingVillageId) == null)
			{
				SetEditingVillage(GameModel.Current.City.HomeBaseVillageId, true);
				this.InitializeDeckCard();
			}
		}
		
	}

	/// <summary>
	/// Troop queue changes can change what the cost and troop figures show, so only the text is
	/// refreshed here.
	/// </summary>
	private void OnTroopUpdated(QueueUpdateType type, IEnumerable<QueueTroop> items)
	{
		this.UpdateCostAndTroopCountText();
	}

	/// <summary>
	/// Begin calls this first; it creates the slot structs and header references that nearly every
	/// other method reads.
	/// </summary>
	private void Initialize()
	{
		for (int i = 0; i < deckStruct.Length; i++) {				// 表示される場所の情報の初期化
			deckStruct[i] = new DeckView.DeckStruct();
			deckStruct[i].posIndex = i;
			deckStruct[i].targetPos = deckPosTable[i];
		}
		isCostUpdate = false;
		deckCostLimit = 0;
		deckTroopsMax = 0;

		moveUnionButton.Text = String.Format( TermDefinition.Instance.GoTo,  TermDefinition.Instance.Card +"\n"+ TermDefinition.Instance.Union );
		moveMapButton.Text = String.Format( TermDefinition.Instance.GoTo, TermDefinition.Instance.Map );
		toggleUnitButton.Text = TermDefinition.Instance.UnitSwitching;
		costUpButton.Text = TermDefinition.Instance.CostUpButton;
		exitButton.Text = TermDefinition.Instance.Done;
		sortButton.Text = TermDefinition.Instance.Sort;
		titleDeck.Text = TermDefinition.Instance.Title_Deck;

		headerVillage.Text = TermDefinition.Instance.TerritoryBase + TermDefinition.Instance.Infomation;

		_leftMiddleHeader = leftMiddleField.transform.FindChild("Header").GetComponent<SpriteText>();
		_leftBottomHeader = leftBottomField.transform.FindChild("Header").GetComponent<SpriteText>();
		_rightMiddleHeader = rightMiddleField.transform.FindChild("Header").GetComponent<SpriteText>();
		_leftMiddleValue = leftMiddleField.transform.FindChild("Value").GetComponent<SpriteText>();
		_leftBottomValue = leftBottomField.transform.FindChild("Value").GetComponent<SpriteText>();
		_rightMiddleValue = rightMiddleField.transform.FindChild("Value").GetComponent<SpriteText>();

		_leftMiddleHeader.Text = TermDefinition.Instance.Cost;
		_leftBottomHeader.Text = TermDefinition.Instance.Servant;
		_rightMiddleHeader.Text = TermDefinition.Instance.TotalCombatPower;

		deckView = deckViewGameObject.GetComponent<DeckView>();

	}

	public void Begin()
	{
		// The model flag is read once and then cleared, so the next open of this screen defaults
		// to deck mode unless it is set again.
		_viewModel.IsDuel = GameModel.Current.Card.IsDuel;
		GameModel.Current.Card.IsDuel = false;

		// Removes a scene object found by one of two fixed names, with the name chosen by the
		// mode.
		GameObject dest = GameObject.Find(_viewModel.IsDuel ? "TutorialControllerForDeck" : "TutorialControllerForDuel");

		if (dest != null)
		{
			Destroy(dest);
		}

		Initialize();

		selectVillageButton.AddInputDelegate(OnSelectVillageButton);
		toggleUnitButton.AddInputDelegate(OnToggleUnitButton);
		costUpButton.AddInputDelegate(OnPressCostUp);
		sortButton.AddInputDelegate(OnPressSortButton);
		uiCostUpDialogPanel = costUpDailogGameObject.GetComponent<UIBistateInteractivePanel>();
		
		SpriteText balloonTextView = this.navigationBalloon.GetComponentInChildren<SpriteText>();
		if (balloonTextView)
		{
			balloonTextView.Text = "[#24162A]" + TermDefinition.Instance.DragHereToCard;
		}

		// The deck view is told which mode it serves and is given the tap callback that opens a
		// card's detail.
		var deckType = _viewModel.IsDuel ? DeckView.DeckType.DUEL : DeckView.DeckType.DECK;
		deckView.BeginDeckView(deckType, OnTapCardCallBack);

		// Map and union buttons exist only in deck mode; entry and cancel buttons exist only in
		// duel mode.
		moveUnionButton.Hide(_viewModel.IsDuel);
		moveMapButton.Hide(_viewModel.IsDuel);
		duelEntryButton.Hide(!_viewModel.IsDuel);
		duelCancelButton.Hide(!_viewModel.IsDuel);

		if (_viewModel.IsDuel)
		{
			titleDeck.Text = TermDefinition.Instance.Title_DuelDeck;
			headerVillage.Text = string.Empty;
			// In duel mode the bottom-left field is relabeled to combat power and the right field
			// is hidden; UpdateCostAndTroopCountText writes combat power into that bottom field.
			_leftBottomHeader.Text = TermDefinition.Instance.TotalCombatPower;
			rightMiddleField.SetActiveRecursively(false);

			duelEntryButton.Text = TermDefinition.Instance.DuelEntryButton;
			duelEntryButton.AddInputDelegate(OnRegisterButton);
			// Entry is enabled when the duel accepts entries; cancel also needs an existing
			// registration.
			duelEntryButton.controlIsEnabled = GameModel.Current.Duel.CanEntry;
			duelCancelButton.Text = TermDefinition.Instance.DuelCancelButton;
			duelCancelButton.AddInputDelegate(OnDuelCancelButton);
			duelCancelButton.controlIsEnabled = GameModel.Current.Duel.CanEntry && GameModel.Current.Duel.IsRegistered();
			exitButton.Text = TermDefinition.Instance.Back;
			exitButton.AddInputDelegate(OnDuelReturnButton);

			toggleUnitButton.Hide(true);
			selectVillageButton.Hide(true);

			costUpButton.Hide(true);

			deckCostLimit = GameModel.Current.Duel.MaxCost;
			deckTroopsMax = 0;

			StartCoroutine(CheckTutorialDuelEntry());
		}
		else
		{
			// The cost-up button stays only when both cost-up charge items exist in the master
			// data.
			if (!IsExistCostUp())
			{
				costUpButton.Hide(true);
			}
			cardModel = GameModel.Current.Card;
			cityModel = GameModel.Current.City;

			// Loads the village's cost and troop limits before InitializeDeckCard draws the text.
			SetEditingVillage(cardModel.EditingVillageId);

			moveMapButton.SetInputDelegate(OnMoveMapButton);
			moveUnionButton.AddInputDelegate(OnMoveUnionButton);
			exitButton.AddInputDelegate(OnPressReturn);

			// Starts at most one quest tutorial, chosen by the user's key quest while that quest
			// is incomplete.
			Quest q = GameModel.Current.User.KeyQuest;
			if (q != null && !q.IsComplete) {
				if (q.QuestId == (int)QuestID.TroopProduction) {
					StartCoroutine(CheckTutorialTroopProduction());
				}
				if (q.QuestId == (int)QuestID.SetupUnit)
				{
					StartCoroutine(CheckTutorialSetupUnit());
				}
			}
		}
		// The slots are filled before subscribing, so OnSynchronized never runs against
		// uninitialized slots; the disposable detaches the handler when this behavior is disposed.
		InitializeDeckCard();
		GameModel.Current.Synchronized += OnSynchronized;
		this.AddDisposable(GameModel.Current, x => x.Synchronized -= OnSynchronized);

		SetGame(GameModel.Current);

		this._initialized = true;
	}

	/// <summary>
	/// Attach and detach pair for the troop-queue and editing-unit handlers; both lists must stay
	/// in step.
	/// </summary>
	protected override void SubscribeModel(GameModel.ChildModels model)
	{
		model.Card.TroopQueue.Updated += OnTroopUpdated;
		model.Card.EditingUnitIdUpdated += OnCurrentUnitIDUpdated;
	}

	protected override void UnsubscribeModel(GameModel.ChildModels model)
	{
		model.Card.TroopQueue.Updated -= OnTroopUpdated;
		model.Card.EditingUnitIdUpdated -= OnCurrentUnitIDUpdated;
	}

	/// <summary>
	/// The tutorial is hidden while the card detail is open and shown again by the close callback;
	/// the sell callback prunes slots whose card is gone.
	/// </summary>
	private void OnTapCardCallBack(int cardId)
	{
		HideTutorial();
		deckView.ShowCardDetailFromDeck(cardId
				, GetEditingCardList()
				, new Action(OnSellCardCallBack)
				, new Action(()=>{ ShowTutorial(); })
				, _viewModel.IsDuel);
	}

	/// <summary>
	/// A sold card no longer exists in the model, so any slot still holding it is cleared before
	/// the card list is redrawn.
	/// </summary>
	private void OnSellCardCallBack()
	{
		for (int i = 0; i < deckStruct.Length; i++)
		{
			var deckItem = deckStruct[i];
			var card = deckItem.gameObject;
			if (card != null)
			{
				if (GameModel.Current.Card.Cards.GetById(this.deckView.GetCardId(card)) == null)
				{
					this.deckView.RemoveCard(deckItem);
				}
			}
		}
		this.deckView.UpdateCardList();
	}


	/// <summary>
	/// Always returns one entry per slot in slot order, with null for an empty slot.
	/// </summary>
	private List<int?> GetEditingCardList()
	{
		List<int?> cardIdList = new List<int?>();
		foreach (DeckView.DeckStruct t in deckStruct)
		{
			if (t.gameObject != null)
			{
				cardIdList.Add(GetCardId(t.gameObject));
			}
			else
			{
				cardIdList.Add(null);
			}
		}
		return cardIdList;
	}

	/// <summary>
	/// Deck mode costs every card held by the village's units, so the limit is shared across units,
	/// while duel mode costs only the three slots.
	/// </summary>
	private void UpdateCostAndTroopCountText()
	{
		double headCost;
		int count = 0;
		int plusCost = 0;

		List<int?> basket;
		if (!_viewModel.IsDuel)
		{
			basket = GetTotalCards();
			plusCost = !_viewModel.IsDuel ? GameModel.Current.User.GetUpDeckCost() : 0;
		}
		else
		{
			basket = GetCurrentCardIds().ToList();
		}
		// headCost is the summed card cost and count is the card count returned for the same list.
		GameModel.Current.Card.Cards.GetTotalCost(basket, out headCost, out count);

		// The cost turns to the alternate color when it passes the limit. The limit is shown
		// without the bonus, and the bonus follows it: cost 12, limit 15 and bonus 3 give
		// "12/12(+3)".
		_leftMiddleValue.Text = (headCost > deckCostLimit ? "[#FF3C3C]" : "[#675B6B]") + headCost;
		_leftMiddleValue.Text += "[#675B6B]/";
		_leftMiddleValue.Text += deckCostLimit - plusCost;
		if (plusCost > 0)
		{
			_leftMiddleValue.Text += deckBonusColorTag + "(+" + plusCost + ")";
		}

		int totalCombatPower = 0;
		// Combat power sums only the cards in the slots, skipping empty slots and ids missing from
		// the model.
		foreach (int? cardId in GetCurrentCardIds())
		{
			if (cardId != null)
			{
				CardCharacter card = GameModel.Current.Card.Cards.GetById(cardId.Value);
				if (card != null)
				{
					totalCombatPower +=  GameModel.Current.Card.GetCombatPower(card.CardId, !_viewModel.IsDuel);
				}
			}
		}
		_rightMiddleValue.Text = "[#675B6B]" + totalCombatPower;

		// Deck mode shows card count against the troop maximum, colored the same way as cost; duel
		// mode repeats the combat power here.
		_leftBottomValue.Text = "[#675B6B]-";
		if (!_viewModel.IsDuel)
		{
			_leftBottomValue.Text = (count > deckTroopsMax ? "[#FF3C3C]" : "[#675B6B]") + count + "/" + deckTroopsMax;
		}
		else
		{
			_leftBottomValue.Text = "[#675B6B]" + totalCombatPower;
		}
	}

	/// <summary>
	/// Per-frame loop: redraws the text when flagged, shows the navigation balloon only while every
	/// slot is empty, updates the dispatch line, then handles drags.
	/// </summary>
	private void Update()
	{
		if (!this._initialized)
		{
			return;
		}

		if (isCostUpdate || deckView.isChangeCard)
		{
			UpdateCostAndTroopCountText();
			isCostUpdate = false;
			deckView.isChangeCard = false;
			navigationBalloon.SetActiveRecursively(!IsDeckSet());

			UpdateTutorialDuelEntry();
		}

		// The dispatch line is hidden every frame and shown again only while the battle queue
		// holds an entry for the editing unit, with its move type and remaining time.
		dispatchInfomation.SetActiveRecursively(false);
		if (!_viewModel.IsDuel)
		{
			QueueBattle battle = cardModel.BattleQueue.GetByUnitID(cardModel.EditingUnitId);
			if (battle != null)
			{
				dispatchInfomation.SetActiveRecursively(true);
				var unit = cardModel.Units.GetById(cardModel.EditingUnitId);
				var dispatchInformationText = dispatchInfomation.GetComponentInChildren<SpriteText>();
				dispatchInformationText.Text = MoveTypeLabel.GetMoveTypeString((UnitSet.MoveType)unit.MoveType) + " (" + TermDefinition.Instance.RemainingTime + " " + battle.GetRemainingTimeString(GameModel.Current.Now) + ")";
			}
		}

		// A slot card dropped this frame is moved, swapped or removed before its position is
		// updated, so it eases toward its new target.
		foreach (DeckView.DeckStruct t in deckStruct)
		{
			if (deckView.isDrop(t))
			{
				ChangeCardFromDeck(deckStruct, Array.IndexOf(deckStruct, t));
			}
			deckView.UpdatePosition(t);
		}
		// A card dropped from the card list is offered to the slot under it.
		if (deckView.isDrop())
		{
			SetCardInDeck(deckView.GetCardListDragCard());
		}
	}

	/// <summary>
	/// Takes the card ids from the editing unit, or from the duel's cards, then destroys any old
	/// slot cards and restarts one placement coroutine per slot. Slot i reads cardIds[i], so the id
	/// array needs at least three entries.
	/// </summary>
	private void InitializeDeckCard()
	{
		int?[] cardIds;
		if (!_viewModel.IsDuel)
		{
			int currentUnitId = GameModel.Current.Card.EditingUnitId;
			var unit = cardModel.Units.GetById(currentUnitId);
			// If the editing unit is gone, editing moves to the first unit of the home base
			// village.
			if (unit == null)
			{
				var units = cardModel.Units.GetByVillageId(GameModel.Current.City.HomeBaseVillageId);
				cardModel.EditingUnitId = units[0].UnitId;
				cardModel.EditingVillageId = GameModel.Current.City.HomeBaseVillageId;
				unit = cardModel.Units.GetById(cardModel.EditingUnitId);
			}
			Village village = cityModel.Villages.GetById(cardModel.EditingVillageId);

			selectVillageButton.Text = village.VillageName;

			List<Unit> villageUnitList = cardModel.Units.GetByVillageId(cardModel.EditingVillageId);
			// The label shows the unit's position in the village's unit list plus one, so the
			// second unit reads as 2.
			var id = villageUnitList.FindIndex(x => x.UnitId == cardModel.EditingUnitId);
			troopsUnitText.Text = TermDefinition.Instance.TroopsUnit + (id + 1);
			cardIds = unit.CardIds;
		}
		else
		{
			cardIds = GameModel.Current.Duel.DuelCards;
		}

		// Forces Update to redraw the text once the new cards are in place.
		isCostUpdate = true;

		for (int i = 0; i < deckStruct.Length; i++)
		{
			if (deckStruct[i].gameObject)
			{
				deckView.DestroyCard(deckStruct[i].gameObject);
				deckStruct[i].gameObject = null;
			}
			var cardId = cardIds[i];
			// Each coroutine runs up to its first yield inside StartCoroutine, so every card is
			// created during this loop.
			StartCoroutine(InitializeDeckPosition(cardId, i));
		}
		ChangeUnitButtonState();
	}

	/// <summary>
	/// Creates the card 20 units above its slot, waits i × 0.07 seconds (0, 0.07 and 0.14 for slots
	/// 0 to 2), then starts its move into place, so the cards settle one after another.
	/// </summary>
	private IEnumerator InitializeDeckPosition(int? cardId, int i)
	{
		this._initialized = false;
		if (cardId != null)
		{
			var pos = deckPosTable[i];
			pos.y += 20;
			deckView.CreateDeckCard(cardId.Value, deckStruct[i], pos);
		}

		yield return new WaitForSeconds(i * 0.07f);
		if (cardId != null)
		{
			deckView.UpdatePosition(deckStruct[i]);
		}
		this._initialized = true;
	}

	private void SetEditingVillage(int villageId)
	{
		SetEditingVillage(villageId, false);
	}

	/// <summary>
	/// With isReset the model's reset call is used instead of plain assignment. If the id has no
	/// village, the limits come from the home base village, but the id set on the model stays as
	/// given.
	/// </summary>
	public void SetEditingVillage(int villageId, bool isReset)
	{
		if (isReset)
		{
			cardModel.ResetEditingVillageId(villageId);
		}
		else
		{
			cardModel.EditingVillageId = villageId;
		}

		Village village = cityModel.Villages.GetById(villageId);
		if (village == null)
		{
			village = cityModel.Villages.GetById(cityModel.HomeBaseVillageId);
		}
		deckCostLimit = village.CardCostLimit;
		deckTroopsMax = village.VillageTroopMax;
	}

	/// <summary>
	/// The dragged card is placed only when it is over a slot and passes IsCardSetEnable; DragEnd
	/// runs in every case.
	/// </summary>
	public void SetCardInDeck(GameObject dragCardPrefab)
	{
		int index;
		if (deckView.isBehindDeck(dragCardPrefab, deckStruct, out index))
		{
			var cardThumbnail = dragCardPrefab.GetComponent<CardThumbnailView>();
			if (IsCardSetEnable(cardThumbnail.CardId.Value))
			{
				deckView.OverrideDeck(dragCardPrefab, deckStruct[index]);
			}
		}
		deckView.DragEnd();
	}

	/// <summary>
	/// A slot card dropped over a slot is moved there when allowed; if it is refused or lands on no
	/// slot, it is removed from the deck, so dragging a card off the deck takes it out.
	/// </summary>
	private void ChangeCardFromDeck(DeckView.DeckStruct[] deckStructList, int index)
	{
		int targetIndex;

		DeckView.DeckStruct deckStruct = deckStructList[index];
		if (deckView.isBehindDeck(deckStruct.gameObject, deckStructList, out targetIndex))
		{
			int cardId = GetCardId(deckStruct.gameObject);

			if (IsCardSetEnable(cardId))
			{
				this.deckView.ChangeDeck(deckStructList, index, targetIndex, deckStruct.gameObject.transform.position);
			}
			else
			{
				this.deckView.RemoveCard(deckStruct);
			}
		}
		else
		{
			this.deckView.RemoveCard(deckStruct);
		}
		deckView.DragEnd();
	}

	/// <summary>
	/// Full rebuild used when the editing unit changes or after a sync with no unsaved edits.
	/// </summary>
	private void UpdateCardDeck()
	{
		this.InitializeDeckCard();
		deckView.DragEnd();
		deckView.UpdateCardList();
	}

	/// <summary>
	/// Clears the isDeckSet mark on each slot thumbnail after a save; null entries and empty slots
	/// are skipped.
	/// </summary>
	private void RefreshCardDeck(DeckView.DeckStruct[] deckStructList)
	{
		foreach (DeckView.DeckStruct deckStruct in deckStructList)
		{
			if (deckStruct != null && deckStruct.gameObject != null)
			{
				CardThumbnailView cardThumbnail = deckStruct.gameObject.GetComponent<CardThumbnailView>();
				cardThumbnail.isDeckSet = false;
			}
		}
	}

	/// <summary>
	/// Collects the cards of every other unit in the editing village plus the current slots. A card
	/// that sits in a slot is skipped in the other units' lists, so a card moved from another unit
	/// is counted once.
	/// </summary>
	private List<int?> GetTotalCards()
	{
		List<int?> basket = new List<int?>();

		foreach (Unit unit in cardModel.Units.GetByVillageId(cardModel.EditingVillageId))
		{
			if (unit.UnitId == cardModel.EditingUnitId)
			{
				continue;
			}
			foreach (int? cardId in unit.CardIds)
			{
				if (cardId != null && !IsDeckSetCard(cardId))
				{
					basket.Add(cardId.Value);
				}
			}
		}
		foreach (int? cardId in GetCurrentCardIds())
		{
			if (cardId != null)
			{
				basket.Add(cardId.Value);
			}
		}
		return basket;
	}

	private int GetCardId(GameObject card)
	{
		CardThumbnailView cardThumbnail = card.GetComponent<CardThumbnailView>();
		return cardThumbnail.CardId.Value;
	}

	/// <summary>
	/// Costs the whole village against its limits. It saves nothing and returns false when over; on
	/// success it sends the slot ids for the editing unit, passing onSuccess along, which callers
	/// may leave null.
	/// </summary>
	public bool CheckAndSave(Action onSuccess)
	{
		double headCost;
		int count;

		cardModel.Cards.GetTotalCost(GetTotalCards(), out headCost, out count);

		Village village = cityModel.Villages.GetById(cardModel.EditingVillageId);

		bool result = village.ValidateCost(headCost, count);
		if (result)
		{
			var cardCharacters = GetCurrentCardIds();

			cardModel.Units.SetUnitCardCharacter(cardModel.EditingVillageId, cardModel.EditingUnitId, cardCharacters, onSuccess);
			RefreshCardDeck(deckStruct);
		}
		return result;
	}

	/// <summary>
	/// Duel entry needs only the slot cost within MaxCost; the card count is not checked here.
	/// </summary>
	private bool DuelCostCheck(IEnumerable<int?> ids)
	{
		double headCost;
		int count;

		GameModel.Current.Card.Cards.GetTotalCost(ids, out headCost, out count);

		return headCost <= deckCostLimit;
	}

	/// <summary>
	/// Same shape as GetEditingCardList but as a fixed array of three, which the save and duel
	/// calls take.
	/// </summary>
	private int?[] GetCurrentCardIds()
	{
		int?[] cardCharacters = new int?[3];
		for (int i = 0; i < 3; i++)
		{
			int? cardId = null;
			GameObject card = deckStruct[i].gameObject;
			if (card != null)
			{
				cardId = GetCardId(card);
			}
			cardCharacters[i] = cardId;
		}
		return cardCharacters;
	}

	/// <summary>
	/// True when the id is non-null and sits in any slot; IsDeckSetCard(null) is false.
	/// </summary>
	private bool IsDeckSetCard(int? cardId)
	{
		if (cardId == null)
		{
			return false;
		}

		foreach (int? cid in GetCurrentCardIds())
		{
			if (cid.GetValueOrDefault() == cardId.Value && cid != null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True as soon as any slot holds a card.
	/// </summary>
	private bool IsDeckSet()
	{
		foreach (int? cid in GetCurrentCardIds())
		{
			if (cid != null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// In deck mode the unit must have the Stay move type, and the card's current HP must reach
	/// maxHp × RequiredHpRatioForDeck. With max 200 and ratio 0.5 the required value is 100, so 99
	/// is refused and the dialog shows 100. A material-exclusive card is refused in both modes, and
	/// each refusal shows its own dialog.
	/// </summary>
	private bool IsCardSetEnable(int cardId)
	{
		if (!_viewModel.IsDuel)
		{
			Unit unit = cardModel.Units.GetById(cardModel.EditingUnitId);
			if (unit.MoveType != (int)UnitSet.MoveType.Stay)
			{
				CardsCanNotChangeDialogWindow();
				return false;
			}

			int nowHp = GameModel.Current.Card.Cards.GetNowHp(cardId);
			int maxHp = GameModel.Current.Card.Cards.GetMaxHp(cardId);
			var requiredHp = maxHp * GameModel.Current.User.RequiredHpRatioForDeck;
			if (nowHp < requiredHp)
			{
				WarningShortageRequiredHpDialogWindow((int)requiredHp);
				return false;
			}
		}

		var isMaterialExclusiveCard = GameModel.Current.Card.Cards.IsMaterialExclusiveCard(cardId);
		if (isMaterialExclusiveCard)
		{
			WarningSetMaterialExclusiveCardDialogWindow();
			return false;
		}
		return true;
	}
	#region 警告ダイアログ

	/// <summary>
	/// True when the slot ids differ from what the model stores for the editing unit, meaning the
	/// player has unsaved changes.
	/// </summary>
	private bool IsEditing()
	{
		var card = GameModel.Current.Card;
		var unit = card.Units;
		var currentIds = GetCurrentCardIds();
		return !unit.Equals(card.EditingUnitId, currentIds);
	}

	private void WarningCostOverDialogWindow()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.CardOverCostAndTroopMessage,
				new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => { GameModel.Current.CloseDialog(); }));
	}

	private void WarningShortageRequiredHpDialogWindow(int requiredHp)
	{
		GameModel.Current.ShowDialog(string.Format(TermDefinition.Instance.DeckWarningShortageRequiredHpMessage, requiredHp),
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => { GameModel.Current.CloseDialog(); }));
	}
	private void WarningSetMaterialExclusiveCardDialogWindow()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.NotDeckSetMessage,
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => { GameModel.Current.CloseDialog(); }));
	}

	private void CardsCanNotChangeDialogWindow()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.CannotSetDeckDuetoDispatchOrProduction,
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => { GameModel.Current.CloseDialog(); }));
	}

	private void WarningDuelCostOverDialogWindow()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.DuelCardCostOverMessage,
				new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => { GameModel.Current.CloseDialog(); }));
	}

	private void WarningDuelCardUnsetDialogWindow()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.DuelCardUnsetErrorMessage,
				new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => { GameModel.Current.CloseDialog(); }));
	}

	private void WarningDuelNotDissolveDialogWindow()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.DuelNotDissolveMessage,
				new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => { GameModel.Current.CloseDialog(); }));

	}
	#endregion

	#region ボタンのイベント

	#region 拠点
	/// <summary>
	/// Opening the village selector saves first; the panel is brought in only from the save's
	/// success callback.
	/// </summary>
	private void OnSelectVillageButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			bool result = CheckAndSave(() =>
			{
				this.HideTutorial();
				this.panelManager.BringIn(this.unitSelectPanel);
			});
			if (!result)
			{
				WarningCostOverDialogWindow();
			}
		}
	}
	#endregion

	#region 編成ユニット変更
	private void OnToggleUnitButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Unit switching also saves first, and ChangeUnit runs only after the save succeeds.
			bool result = CheckAndSave(() =>
			{
				ChangeUnit();
			});
			if (!result)
			{
				WarningCostOverDialogWindow();
			}
		}
	}

	/// <summary>
	/// Cycles to the next unit of the village, wrapping at the end: with 3 units, position 2 goes
	/// to 0 and position 0 goes to 1. Setting EditingUnitId raises the update that rebuilds the
	/// slots.
	/// </summary>
	private void ChangeUnit()
	{
		List<Unit> villageUnitList = GameModel.Current.Card.Units.GetByVillageId(cardModel.EditingVillageId);
		ChangeUnitButtonState();

		int pos = villageUnitList.FindIndex(x => x.UnitId == cardModel.EditingUnitId);
		int nextpos = (villageUnitList.Count - 1) > pos ? pos + 1 : 0;
		int nextUnitId = villageUnitList[nextpos].UnitId;
		GameModel.Current.Card.EditingUnitId = nextUnitId;
	}

	/// <summary>
	/// Switching is enabled only in deck mode and only when the village has more than one unit.
	/// </summary>
	private void ChangeUnitButtonState()
	{
		bool isChange = false;
		if (!_viewModel.IsDuel)
		{
			List<Unit> villageUnitList = GameModel.Current.Card.Units.GetByVillageId(cardModel.EditingVillageId);
			isChange = villageUnitList.Count > 1 ? true : false;
		}
		toggleUnitButton.controlIsEnabled = isChange;
	}
	#endregion

	#region マップ移動
	private void OnMoveMapButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Scene changes happen only when the save check passes; otherwise the over-cost dialog
			// shows and the player stays.
			bool result = CheckAndSave(null);
			if (result)
			{
				GameModel.Current.SceneChanger.Change("Map");
			}
			else
			{
				WarningCostOverDialogWindow();
			}
		}
	}
	private void OnPressReturn(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			bool result = CheckAndSave(null);
			if (result)
			{
				GameModel.Current.SceneChanger.Back();
			}
			else
			{
				WarningCostOverDialogWindow();
			}
		}
	}
	#endregion

	#region ユニオン移動
	private void OnMoveUnionButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			bool result = CheckAndSave(null);
			if (result)
			{
				GameModel.Current.SceneChanger.Change("Union", false, "AnimationScreen");
			}
			else
			{
				WarningCostOverDialogWindow();
			}
		}
	}
	#endregion

	#region ソートボタン
	/// <summary>
	/// Tutorial guides are hidden under the sort dialog and shown again when it closes.
	/// </summary>
	private void OnPressSortButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			this.HideTutorial();
			deckView.CreateSortDialog(() => { ShowTutorial(); });
		}
	}
	#endregion


	#region デュエル画面を戻る
	/// <summary>
	/// Leaving a duel deck with changed cards asks for confirmation first; without changes it goes
	/// straight back.
	/// </summary>
	private void OnDuelReturnButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (GameModel.Current.Duel.IsChangeDuelCard(GetCurrentCardIds()))
			{
				GameModel.Current.ShowDialog(TermDefinition.Instance.DuelReturnWarningDialogMessage,
						new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, f => { 
							GameModel.Current.CloseDialog(); 
							GameModel.Current.SceneChanger.Back(); 
						}),
						new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, f => { GameModel.Current.CloseDialog(); }));
			}
			else
			{
				GameModel.Current.SceneChanger.Back();
			}
		}
	}
	#endregion

	#region デュエル登録
	/// <summary>
	/// Order of checks: cost within MaxCost first, then at least one card set, then the
	/// confirmation dialog.
	/// </summary>
	private void OnRegisterButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			var ids = GetCurrentCardIds();
			if (DuelCostCheck(ids))
			{
				var num = ids.ToList().FindAll(p => { return p != null; }).Count;
				if(num == 0)
				{
					WarningDuelCardUnsetDialogWindow();
				}
				else
				{
					this.RegisterDuel();
				}
			}
			else
			{
				this.WarningDuelCostOverDialogWindow();
			}
		}
	}

	/// <summary>
	/// The confirmation text uses the change-card wording when an entry already exists and the
	/// cards differ. A warning line is appended when fewer than three slots are filled.
	/// </summary>
	private void RegisterDuel()
	{
		string message;
		if (GameModel.Current.Duel.IsRegistered() && GameModel.Current.Duel.IsChangeDuelCard(GetCurrentCardIds()))
		{
			message = TermDefinition.Instance.DuelEntryChangeCardDialogMessage + "\n";
		}
		else
		{
			message = TermDefinition.Instance.DuelEntryDialogMessage + "\n";
		}

		var ids = GetCurrentCardIds();
		var num = ids.ToList().FindAll(p => { return p != null; }).Count;
		if (num < ids.Count())
		{
			message += "[#FF3C3C]" + TermDefinition.Instance.DuelCardNotFullMessage;
		}

		GameModel.Current.ShowDialog(message,
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, f =>
			{
				GameModel.Current.CloseDialog();
				// The ids are read again on accept, so the entry sends the slots as they are when
				// the player confirms.
				GameModel.Current.Duel.RegisterDuel(GetCurrentCardIds())
				.OnComplete(r =>
				{
					// On success the server message, if any, is shown before going back; with an
					// error the callback does nothing, and the player stays on the screen.
					if (r.Error == null)
					{
						if (r.Result.Message != null)
						{
							GameModel.Current.ShowDialog(r.Result.Message,
								new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f2 => 
								{ 
									GameModel.Current.CloseDialog(); 
									GameModel.Current.SceneChanger.Back(); 
								}));
						}
						else
						{
							GameModel.Current.SceneChanger.Back();
						}
					}
				});
			}),
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Back, f => { GameModel.Current.CloseDialog(); }));

	}
	#endregion

	#region デュエルキャンセル
	/// <summary>
	/// Cancelling goes to the dissolve confirmation only when the duel model allows it; otherwise a
	/// warning shows.
	/// </summary>
	private void OnDuelCancelButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (GameModel.Current.Duel.IsDissolveDuel())
			{
				this.DissolveDuel();
			}
			else
			{
				this.WarningDuelNotDissolveDialogWindow();
			}
		}
	}

	/// <summary>
	/// Confirmation, server dissolve, then a completion dialog whose OK goes back; with an error
	/// the callback does nothing.
	/// </summary>
	private void DissolveDuel()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.DuelCancelDialogMessage,
		new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, f => 
		{
			GameModel.Current.CloseDialog();
			GameModel.Current.Duel.DissolveDuel()
				.OnComplete(r =>
				{
					if (r.Error == null)
					{
						GameModel.Current.ShowDialog(TermDefinition.Instance.DuelCancelDialogCompleteMessage,
							new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f2 =>
 							{
								GameModel.Current.CloseDialog();
								GameModel.Current.SceneChanger.Back();
							}));
					}
				});
			}),
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Back, f => { GameModel.Current.CloseDialog(); }));
	}

	#endregion

	#region コストアップ
	/// <summary>
	/// Builds one row per cost-up slot, hides the tutorial until the dialog closes, and enables
	/// each row's short and long purchase buttons only when that charge item exists and IsSold is
	/// true.
	/// </summary>
	private void OnPressCostUp(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			CostUpDialogWindow costUpView = costUpDailogGameObject.GetComponent<CostUpDialogWindow>();

			List<CostUpDialogWindow.CostUpStruct> costUpStructList = CreateCostUpStructList();

			this.HideTutorial();
			costUpView.SetDialogData((int)deckCostLimit
				, costUpStructList
				, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, 
					(string res) => {
						GameModel.Current.CloseDialog();
				}),
				new Action(ShowTutorial)
			);
			

			ChargeItemMaster m1 = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_COST_SHORT);
			ChargeItemMaster m2 = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_COST_LONG);

			for (int i = 0; i < costUpStructList.Count; i++)
			{
				costUpView.SetCostShortButtonEnable(i, m1 != null && m1.IsSold);
				costUpView.SetCostLongButtuonEnable(i, m2 != null && m2.IsSold);
			}
			panelManager.BringIn(uiCostUpDialogPanel);
		}
	}

	/// <summary>
	/// Both charge items must exist in the master data; Begin hides the cost-up button otherwise.
	/// </summary>
	private bool IsExistCostUp()
	{
		ChargeItemMaster m1 = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_COST_SHORT);
		ChargeItemMaster m2 = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_COST_LONG);
		return m1 != null && m2 != null;
	}

	/// <summary>
	/// コストアップ表示用
	/// </summary>
	/// <param name="chargeStatus">チャージステータス(nullの可能性あり)</param>
	private CostUpDialogWindow.CostUpStruct GetCostUpStruct(int index, ChargeStatus chargeStatus)
	{
		// chargeStatus may be null for an unused slot, and then the row shows the InvalidAddCost
		// text in place of a valid-until date.
		ChargeItemMaster m1 = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_COST_SHORT);
		ChargeItemMaster m2 = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_ADD_COST_LONG);
		string untilDate = TermDefinition.Instance.InvalidAddCost;
		if (chargeStatus != null)
		{
			untilDate = GameModel.Current.ParseDate(chargeStatus.ValidDate, false);
		}
		// The row label is the one-based slot number and the short item's name, for example "2:"
		// then the name for index 1.
		var result = new CostUpDialogWindow.CostUpStruct((index + 1) + ":" + m1.ChargeItemName, untilDate,
			new CommonDialogWindow.ButtonStruct(m1 != null ? string.Format(TermDefinition.Instance.PurchaseChargeItem, m1.ValidDays, m1.Price) : string.Empty, GetPaymentCostItemFunc(index, chargeStatus, m1)),
			new CommonDialogWindow.ButtonStruct(m2 != null ? string.Format(TermDefinition.Instance.PurchaseChargeItem, m2.ValidDays, m2.Price) : string.Empty, GetPaymentCostItemFunc(index, chargeStatus, m2))
		);
		return result;
	}

	///<summary>
	/// コストアップ表示用　Funcの設定
	/// </summary>
	private Action<string> GetPaymentCostItemFunc(int index, ChargeStatus chargeStatus, ChargeItemMaster chargeMaster)
	{
		// The item id is captured now, and the returned action opens the purchase confirmation
		// and, once it is confirmed, buys it and shows the cost-up panel again.
		ChargeItemMaster.ItemId chargeItemId = (ChargeItemMaster.ItemId)chargeMaster.ChargeItemId;
		var result = new Action<string>(r =>
		{
			GameModel.Current.ShopConfirmPurchasePopup(chargeMaster, chargeStatus != null ? chargeStatus.ValidDate : String.Empty,
				new Action(() =>
				{
					ExecPaymentCostItem(index, chargeItemId, chargeMaster);
					uiCostUpDialogPanel.Reveal();
				})
			);
 		});
		return result;
	}

	/// <summary>
	/// コストアップを購入する処理
	/// </summary>
	private void ExecPaymentCostItem(int index, ChargeItemMaster.ItemId chargeItemId, ChargeItemMaster chargeMaster)
	{
		// Slots are sent one-based. The new limit is read from the response's entry for the
		// editing village, the open dialog is refreshed, and isCostUpdate makes Update redraw the
		// cost text.
		GameModel.Current.CloseDialog();
		GameModel.Current.Card.PurchaseAddCost(index + 1, chargeItemId, (PurchaseUpDeckCostResponse res) =>
		{
			CostUpDialogWindow cdw = costUpDailogGameObject.GetComponent<CostUpDialogWindow>();
			deckCostLimit = res.LoginUserInfo.Village.Find(x => x.VillageId == cardModel.EditingVillageId).CardCostLimit;
			cdw.UpdateCostUpDialog((int)deckCostLimit, CreateCostUpStructList());

			isCostUpdate = true;

			GameModel.Current.ShowDialog(
				string.Format(TermDefinition.Instance.PurchaseChargeItemCompleted, chargeMaster.ChargeItemName, chargeMaster.Price),
					new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, f => { GameModel.Current.CloseDialog(); })
				);
		});
	}
	
	/// <summary>
	/// Makes one row per filled status and at most one extra row for the first empty status.
	/// Statuses [A, null, B, null] give rows for indexes 0 and 2, then 1. A null list gives a
	/// single row at index 0, and a full list adds no empty row.
	/// </summary>
	private List<CostUpDialogWindow.CostUpStruct> CreateCostUpStructList()
	{
		List<CostUpDialogWindow.CostUpStruct> result = new List<CostUpDialogWindow.CostUpStruct>();
		List<ChargeStatus> upDeckCostStatus = GameModel.Current.User.UpDeckCostStatus;

		int i = 0;
		if (upDeckCostStatus == null)
		{
			result.Add(GetCostUpStruct(0, null));
		}
		else
		{
			foreach (ChargeStatus chargeStatus in upDeckCostStatus)
			{
				if (chargeStatus != null)
				{
					result.Add(GetCostUpStruct(i, chargeStatus));
				}
				i++;
			}
			i = 0;
			if (result.Count != upDeckCostStatus.Count)
			{
				foreach (ChargeStatus chargeStatus in upDeckCostStatus)
				{
					if (chargeStatus == null)
					{
						result.Add(GetCostUpStruct(i, chargeStatus));
						break;
					}
					i++;
				}
			}
		}
		return result;
	}
	#endregion

	#endregion

	/// <summary>
	/// Invoking both events with null arguments asks their listeners to clear any guide on screen.
	/// </summary>
	public void HideTutorial()
	{
		if (DuelEntryTutorialChanged != null)
		{
			DuelEntryTutorialChanged(null, null, default(Vector3));
		}
		if (DeckTutorialChanged != null)
		{
			DeckTutorialChanged(null, default(Vector3), null);
		}
	}

	/// <summary>
	/// Shows the guide for the key quest again, then the duel entry guide, which itself returns
	/// outside the duel tutorial.
	/// </summary>
	public void ShowTutorial()
	{
		Quest q = GameModel.Current.User.KeyQuest;
		if (q != null && !q.IsComplete)
		{
			if (q.QuestId == (int)QuestID.TroopProduction)
			{
				UpdateTutorialTroopProduction();
			}
			if (q.QuestId == (int)QuestID.SetupUnit)
			{
				UpdateTutorialSetupUnit();
			}
		}

		UpdateTutorialDuelEntry();
	}

	/// <summary>
	/// Ready when the filled slots equal the smaller of three and the number of owned cards; a
	/// player with two cards is ready with two slots filled.
	/// </summary>
	private bool IsRegisterReady()
	{
		var ids = GetCurrentCardIds();
		int count = ids.Count(p => { return p != null; });
		int min = Math.Min(deckStruct.Length, GameModel.Current.Card.Cards.Count());
		return count == min;
	}

	#region [Tutorial Duel]

	/// <summary>
	/// Polls once per frame until some listener subscribes to the event, so the first guide is not
	/// lost when Begin runs before the listener attaches.
	/// </summary>
	private IEnumerator CheckTutorialDuelEntry()
	{
		if (!GameModel.Current.Duel.IsTutorial)
		{
			yield break;
		}
		while (true)
		{
			if (this.DuelEntryTutorialChanged != null)
			{
				break;
			}
			yield return null;
		}
		this.UpdateTutorialDuelEntry();
	}

	/// <summary>
	/// Clears the duel guide first, then shows either an arrow 38 units above the entry button plus
	/// a balloon, or, when no card is set, a balloon asking for cards. Neither shows when some but
	/// not all needed slots are filled.
	/// </summary>
	private void UpdateTutorialDuelEntry()
	{
		if (!GameModel.Current.Duel.IsTutorial)
		{
			return;
		}
		if (this.DuelEntryTutorialChanged == null)
		{
			return;
		}
		string message = string.Empty;
		// Guides sit at a z one less than the entry button's.
		var z = this.duelEntryButton.transform.position.z - 1;
		this.DuelEntryTutorialChanged(null, null, default(Vector3));
		if (this.IsRegisterReady())
		{
			var pos = this.duelEntryButton.transform.position;
			pos.z = z;
			pos.y += 38;
			this.DuelEntryTutorialChanged(TutorialType.Arrow, null, pos);
			message = TermDefinition.Instance.TutorialDuelEntryBalloonMessage;
			this.DuelEntryTutorialChanged(TutorialType.Goddess, message, TutorialViewModel.DefaultBalloonPosision(z));
		}
		else if (!this.IsDeckSet())
		{
			message = TermDefinition.Instance.TutorialDuelEntryReadyBalloonMessage;
			this.DuelEntryTutorialChanged(TutorialType.Goddess, message, TutorialViewModel.DefaultBalloonPosision(z));
		}
	}
	#endregion

	#region [Tutorial TroopProduction]

	/// <summary>
	/// Same wait-for-listener pattern as the duel tutorial, gated by the user's tutorial flag.
	/// </summary>
	private IEnumerator CheckTutorialTroopProduction()
	{
		if (!GameModel.Current.User.IsTutorial)
		{
			yield break;
		}
		while (true)
		{
			if (this.DeckTutorialChanged != null)
			{
				break;
			}
			yield return null;
		}
		this.UpdateTutorialTroopProduction();
	}

	/// <summary>
	/// Points at a trainable card in the list, with z lowered by 10; nothing shows when the list
	/// reports no such card.
	/// </summary>
	private void UpdateTutorialTroopProduction()
	{
		if (this.DeckTutorialChanged == null)
		{
			return;
		}
		var pos = this.deckView.CardList.GetTutorialTrainableCardPosition();
		if (pos != null)
		{
			var result = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator);
			var dummy = pos.Value;
			dummy.z -= 10;
			this.DeckTutorialChanged(result, dummy, null);
		}
	}
	#endregion

	#region [Tutorial SetupUnit]

	/// <summary>
	/// After the guide shows, waits until any slot holds a card and then saves once, with no
	/// success callback.
	/// </summary>
	private IEnumerator CheckTutorialSetupUnit()
	{
		if (!GameModel.Current.User.IsTutorial)
		{
			yield break;
		}
		while (true)
		{
			if (this.DeckTutorialChanged != null)
			{
				break;
			}
			yield return null;
		}
		this.UpdateTutorialSetupUnit();

		while (IsDeckSet() != true)
		{
			yield return null;
		}
		this.CheckAndSave(null);

	}

	/// <summary>
	/// Clears first; while no card is set it shows the indicator with Move as its animation plus a
	/// balloon, and with a card set only the clear remains.
	/// </summary>
	private void UpdateTutorialSetupUnit()
	{
		if (!GameModel.Current.User.IsTutorial)
		{
			return;
		}
		if (this.DeckTutorialChanged == null)
		{
			return;
		}
		this.DeckTutorialChanged(null, default(Vector3), null);
		if (!this.IsDeckSet())
		{
			var pos = this.deckView.CardList.GetTutorialTrainableCardPosition();
			Tutorial result;
			if (pos != null)
			{
				result = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.LocationIndicator);
				var dummy = pos.Value;
				dummy.z -= 51;
				dummy.y -= 50;
				this.DeckTutorialChanged(result, dummy, this.Move);
			}
			result = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SetupUnitSelectBalloon);
			this.DeckTutorialChanged(result, TutorialViewModel.DefaultBalloonPosision(-50), null);
		}
	}

	/// <summary>
	/// Loops the indicator from its start toward 20 units below slot 0. The ease value is (1 −
	/// cos(π·counter)) / 2, so counter 0, 0.5 and 1 give 0, 0.5 and 1. At the end it waits one
	/// second, snaps back, waits half a second and repeats. The object is destroyed once any card
	/// is set.
	/// </summary>
	private IEnumerator Move(GameObject obj)
	{
		var startPos = obj.transform.localPosition;
		var tgtPos = deckPosTable[0];
		tgtPos.y -= 20;

		var distX = tgtPos.x - startPos.x;
		var distY = tgtPos.y - startPos.y;

		// counter starts above 1, so the first frame takes the pause-and-reset branch before any
		// movement.
		var counter = 1f;
		while (true)
		{
			var time = 1f;
			counter += Time.deltaTime / time;

			if (counter > 1f)
			{
				counter = 0;
				yield return new WaitForSeconds(1);
				obj.transform.localPosition = startPos;
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				var pos = startPos;
				var dist = (((float)Math.Sin(Math.PI * ((counter * 180) - 90) / 180)) + 1) * 0.5f;
				pos.x += dist * distX;
				pos.y += dist * distY;
				obj.transform.localPosition = pos;
			}
			if (this.IsDeckSet())
			{
				Destroy(obj);
				yield break;
			}
			yield return null;
		}
		
	}
	#endregion
}
