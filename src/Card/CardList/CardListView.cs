/*
 * Shows the player's cards as paged grids of thumbnails, one panel per page, with next, previous,
 * first and last buttons. BeginCardListView must run first: it records the deck type, input
 * handler and callbacks, builds the view model over the card model and subscribes to its page
 * changes. Each page change brings in the panel at the new index, fills it with thumbnails for the
 * view model's current items, and refreshes the counters and buttons. Thumbnail input is
 * classified by the shared CardInput and becomes either a drag start or a tap callback. Paging is
 * ignored while any panel is moving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Infrastructure;
using FennoRo.ViewModels;

/// <summary>
/// カードリストのスクロール
/// </summary>
public class CardListView : GameEventDrivenBehavior
{
	public delegate void CardDragStartDelegate(GameObject gameObject);

	[SerializeField]
	private UIPanelManager cardPanelManager = null;

	// カードを格納する枠のプレハブ
	[SerializeField]
	private GameObject cardThumbnailPrefab = null;
	// カードパネルのプレハブ
	[SerializeField]
    private GameObject cardPanelPrefab = null;

	// ページャー用のボタン
	[SerializeField]
	private UIButton panelNextButton = null;
	[SerializeField]
	private UIButton panelPrevButton = null;
	[SerializeField]
	private UIButton panelLastButton = null;
	[SerializeField]
	private UIButton panelFirstButton = null;
	[SerializeField]
	private SpriteText CardCountText = null;
	[SerializeField]
	private SpriteText PageCountText = null;

	// カード管理用クラス
	private CardModel cardModel;
	private CardInput cardInput;
	// カードリストが選択できる状態かどうか
	private bool _cardlistEnable;
	/// <summary>
	/// Filled by CardPanelComponent with one panel per page, in page order, so a page index is also
	/// a list index.
	/// </summary>
	private List<CardPanel> _cardPanelComponent;

	private CardListView.CardDragStartDelegate deckCardDragStartFunc = null;

	//カード選択時
	private Action<int> OnTapCard = null;

	private bool _initialized = false;
	private bool _isUnion;
	private bool _isDuel;
	private bool _isTakeOver;

	/// <summary>
	/// Pages the card list. It stays null until BeginCardListView, and CardPanelComponent reads its
	/// PageNum.
	/// </summary>
	private CardListViewModel _vm;
	[SerializeField]
	private int pageItem = 10;
	// カードサムネイルのリスト
	private List<CardThumbnailView> cardThumbnailListA = new List<CardThumbnailView>();
	private List<CardThumbnailView> cardThumbnailListB = new List<CardThumbnailView>();

	[SerializeField]
	private GameObject navigationBalloon = null;

	private bool isFlick;

	// カードパネルのプロパティ
	private List<CardPanel> CardPanelComponent
	{
		get
		{
			// The panel count is taken from the page count at first access and is not rebuilt
			// afterwards.
			if(_cardPanelComponent == null)
			{
				_cardPanelComponent = new List<CardPanel>();
				for(int i = 0; i < _vm.PageNum; ++i)
				{
					CreateCardPanels().Create(i);
				}
			}
			return _cardPanelComponent;
		}
	}

	private CardPanel CreateCardPanels()
	{
		GameObject obj = Instantiate(cardPanelPrefab) as GameObject;
		CardPanel panel = obj.GetComponent<CardPanel>();
		// CreateCardPanels appends to _cardPanelComponent itself, so the getter must set the field
		// before calling it.
		_cardPanelComponent.Add(panel);
		obj.transform.parent = cardPanelManager.transform;
		obj.transform.localPosition = new Vector3(0f, 0f, -0.1f);
		cardPanelManager.AddChild(obj);
		
		obj.SetActiveRecursively(false);
		return panel;
	}

    void Update()
	{
		if (!_initialized)
			return;

		UpdateFlick();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Initialize()
	{
		// スクロールを使用可能にする
		_cardlistEnable = true;
		this.gameObject.SetActiveRecursively(true);

		if (navigationBalloon != null)
		{
			//VS-3301 ソートの時のみ文言を変えるため、ここではソート対象なしのテキストをセット
			var navigationBalloonText = navigationBalloon.GetComponentInChildren<SpriteText>();
			if ( navigationBalloonText)
			{
				navigationBalloonText.Text = TermDefinition.Instance.SortTargetNotFound;
			}
			navigationBalloon.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// カードリストを開始する
	/// タイプによって選択可能かどうかを判定させる
	/// </summary>
	public void BeginCardListView(DeckView.DeckType type, CardListView.CardDragStartDelegate func, CardInput input, Action<int> onTapCard)
	{
		_isUnion = false;
		_isDuel = false;
		_isTakeOver = false;
		switch (type)
		{
			case DeckView.DeckType.DUEL:
				_isDuel = true;
				break;
			case DeckView.DeckType.UNION:
				_isUnion = true;
				break;
			case DeckView.DeckType.TAKEOVER:
				_isTakeOver = true;
				break;
		}

        Initialize();

        cardModel = GameModel.Current.Card;
        
        // カード入力クラスを決定する
        cardInput = input;
        
		// カードドラッグ開始時に呼ばれるデリゲートを決定する
		deckCardDragStartFunc = func;
        
		// カードタップ時に呼ばれるデリゲートを決定する
		OnTapCard = onTapCard;

		InitializeButton();

		cardPanelManager.Dismiss();

		_initialized = true;

		// pageItem, 10 by default, sets the number of items per page.
		_vm = new CardListViewModel(pageItem);
		_vm.Source = cardModel.Cards;

		// The troop bonus is included for union and other deck types, and excluded for duel and
		// takeover.
		_vm.SetIsIncludeTroopBonus(!_isDuel && !_isTakeOver);

		SetGame(GameModel.Current);

		// イベントを登録
		_vm.PageIndexChanged += OnPageIndexUpdated;
		// Registering the removal means the page event is detached together with this behaviour's
		// other disposables.
		AddDisposable(() =>
		{
			_vm.PageIndexChanged -= OnPageIndexUpdated;
		});

		// Draws the current page right away instead of waiting for a page change.
		OnPageIndexUpdated();
    }

	protected override void SubscribeModel(GameModel.ChildModels model)
	{
		model.Card.Cards.Updated += OnUpdatedCards;
	}

	protected override void UnsubscribeModel(GameModel.ChildModels model)
	{
		model.Card.Cards.Updated -= OnUpdatedCards;
	}

	private void OnUpdatedCards(EntitySet<CardCharacter>.EntitySetUpdateType type, IEnumerable<CardCharacter> cards)
	{
		_vm.Source = GameModel.Current.Card.Cards;
	}

	public void UpDateCardListViewPanel()
	{
		_vm.Source = GameModel.Current.Card.Cards;
	}

	public CardListViewModel ViewModel
	{
		get { return _vm; }
	}

	// データを更新・反映させる
	private void UpdateData()
	{
		var pageItems = _vm.CurrentPageItems;
		// Example: page 3 (index 2) uses list A and page 4 (index 3) uses list B.
		var thumbnailList = _vm.PageIndex % 2 == 0 ? cardThumbnailListA : cardThumbnailListB;

		var panel = CardPanelComponent[_vm.PageIndex];

		UpdatePageData(pageItems, thumbnailList, panel);

		// Example: 42 owned cards with a limit of 100 show the number-of-cards term, two spaces,
		// then "42/100"; takeover mode leaves the text empty. The page counter is 1-based, so
		// index 0 of 3 pages shows "1/3".
		CardCountText.Text = _isTakeOver ? string.Empty : TermDefinition.Instance.NumberOfCards + "  " + GameModel.Current.Card.Cards.Count() + "/" + GameModel.Current.Card.MaxCardNum;
		PageCountText.Text = TermDefinition.Instance.NumberOfPage + "  " + (_vm.PageIndex + 1) + "/" + _vm.PageNum;
	}

	private void UpdatePageData(PageItems pageItems, List<CardThumbnailView> thumbnailList, CardPanel panel)
	{
		// The panel is emptied and refilled from scratch. Thumbnails beyond the page's item count
		// stay in the pool and are not touched here.
		panel.RemoveAll();
		//現在のページに描画するサムネイルが10枚以下の場合ループ
		for ( int dataIndex = 0; dataIndex < pageItems.Count; dataIndex++)
		{
			CardViewModel viewModel = pageItems[dataIndex];
			CardThumbnailView cardThumbnail = null;
			// A new thumbnail is made only when the page holds more items than this pool has held
			// so far. A new one gets its data in CreateCardThumbnail, while a reused one is
			// refreshed by SetData.
			if( thumbnailList.Count <= dataIndex )
			{
				cardThumbnail = CreateCardThumbnail(viewModel);
				thumbnailList.Add(cardThumbnail);
			}
			else
			{
				cardThumbnail = thumbnailList[dataIndex];
				cardThumbnail.SetData(viewModel, _isUnion, true, !_isDuel);
			}
			cardThumbnail.isDeckSet = viewModel.IsDeckSet;

			cardThumbnail.gameObject.SetActiveRecursively(true);

			panel.AddItem(cardThumbnail.gameObject);
		}
	}

	/// <summary>
	/// 所持カードで空きのある1枚を取得する
	/// </summary>
	/// <returns>選択可能なカードの原点</returns>
	public Vector3? GetTutorialTrainableCardPosition()
	{
		var pageItems = _vm.CurrentPageItems;
		for ( int dataIndex = 0; dataIndex < pageItems.Count; dataIndex++)
		{
			CardViewModel viewModel = pageItems[dataIndex];
			var i = dataIndex;
			var cardId = viewModel.Card.CardId;

			//現在のページに描画するサムネイルが10枚以下の場合ループ
			if(i < pageItem)
			{
				var canTrain = GameModel.Current.Card.TroopQueue.CanTrain(cardId);
				//現在部隊キューにいなければ
				var checkTraining = GameModel.Current.Card.TroopQueue.CheckTraining(cardId);
				// Returns the first card on the current page that the troop queue can train and
				// that is not already training. If no such card exists, the method returns null.
				if (canTrain && !checkTraining)
				{
					Vector3 position = GetSelectableCardPosition(i);
					return position;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// index is a position within the page. Example: index 2 gives x = -166 + 130 = -36 with y 136.
	/// For index 4, (4+1)%5 == 0, so x resets to -166 and y drops to 41.
	/// </summary>
	private static Vector3 GetSelectableCardPosition(int? index)
	{
		var cardPosition = new Vector3(-166.0f, 136.0f, -11.0f);
		if (index != null)
		{
			// X = 166 + width:65 * index
			cardPosition.x += 65 * (int)index;

			//はみ出したら下の段に1つ目から
			if( (((int?)index +1))%5 == 0 )
			{
				cardPosition.x = -166;
				cardPosition.y -= 95;
			}
		}
		return cardPosition;
	}

	private CardThumbnailView CreateCardThumbnail(CardViewModel card)
	{
		GameObject cardObj = Instantiate(cardThumbnailPrefab) as GameObject;
		var cardThumbnailView = cardObj.GetComponent<CardThumbnailView>();
		cardThumbnailView.SetData(card, _isUnion, true, !_isDuel);

		var button = cardObj.GetComponentInChildren<UIButton>();
		// Every thumbnail routes its button input to OnCardInput.
		button.SetInputDelegate(OnCardInput);
		return cardThumbnailView;
	}

	/// <summary>
	/// カードIDを指定し、表示しているカードを取得する
	/// </summary>
	/// <param name="cardId"></param>
	/// <returns></returns>
	private GameObject GetCardThumbnail(int cardId)
	{
		GameObject rtn = null;
		return rtn;
	}

	private void DisableCardThumbnailList()
	{
		foreach (var card in cardThumbnailListA)
		{
			card.gameObject.SetActiveRecursively(false);
		}
		foreach (var card in cardThumbnailListB)
		{
			card.gameObject.SetActiveRecursively(false);
		}
	}

	public void RefreshCardList(int? cardId = null)
	{
		CardModel card = GameModel.Current.Card;

		// カードリストを作り始める前に、全てのカードを削除する
		RemoveAllCardList();

		// カードを一枚も表示しないオブジェクトを移動させる
		DisableCardThumbnailList();

		IEnumerable<CardCharacter> cards = card.Cards;
		// A selected card becomes the view model's BaseCard and is left out of the filtered list.
		// Under skill ID order, only cards that share at least one skill ID with it remain.
		if(cardId != null)
		{
			var selectedCard = card.Cards.GetById((int)cardId);

			_vm.BaseCard = selectedCard;

			// SkillIDでソートしているかどうか
			bool sortedBySkillID = _vm.OrderSetting.Type == CardOrderType.SkillId;
			var cardList = new List<CardCharacter>();
			if (sortedBySkillID) {
				// skillIDでソート中かつ、選択したカードを含んで居ない物をリストアップするように変更
				foreach(var x in cards) {
					if(x.CardId != (int)cardId && IsContainedBaseSkillId((int)cardId,x) ) {
						cardList.Add(x);
					}
				}
			} else {
				// その他のソート中は選択したカードのみ付いて来ないように変更
				foreach(var x in cards) {
	                if(x.CardId != (int)cardId)
					{
	                	cardList.Add(x);
					}
				}
			}

			cards = cardList;
		}
		// The filtered list only decides whether the empty-result balloon shows; UpdateData draws
		// pages from the view model's current items.
		if(navigationBalloon != null)
		{
			navigationBalloon.SetActiveRecursively( 0 == cards.Count());
		}
		UpdateData();
	}

	// baseCardIdの持つスキルIDのどれか一つを、指定したカードが持っているか調べる
	private bool IsContainedBaseSkillId(int baseCardId,CardCharacter checkCard) {

		// Example: base skills {3, 7} and checked skills {7} return true at the first match, while
		// checked skills {5} return false. An empty skill list on either side gives false.
		var baseCard = GameModel.Current.Card.Cards.GetById(baseCardId);
		foreach( Skill tmp1 in baseCard.Skill) {
			foreach( Skill tmp2 in checkCard.Skill) {
				if( tmp2.SkillId == tmp1.SkillId) {
					return true;
				}
			}
		}
		return false;
	}

	// カードをロックする(ドラッグ・選択不可)
	public void LockCard(int cardId, bool isDeckSet)
	{
		// The same card ID can sit in both pools, so both thumbnails are updated along with the
		// view model's flag. If neither pool holds the card, only the view model changes.
		Action<CardThumbnailView> updateDeckAndLock = (component) =>
			{
				if (component == null)
				{
					return;
				}
				component.isDeckSet = isDeckSet;
				_vm.SetIsDeckSet(cardId, isDeckSet);
			};
		var ccA = cardThumbnailListA.FirstOrDefault(x => x.CardId == cardId);
		var ccB = cardThumbnailListB.FirstOrDefault(x => x.CardId == cardId);
		if( ccA != null || ccB != null)
		{
			updateDeckAndLock(ccA);
			updateDeckAndLock(ccB);
		}
		else
		{
			_vm.SetIsDeckSet(cardId, isDeckSet);			
		}
	}

	// カードから、カードのIDを取得する
	private int GetCardId(GameObject card)
	{
		var view = card.GetComponent<CardThumbnailView>();
		return (int)view.CardId;
	}

	private CardCharacter GetCardCharacter(GameObject card)
	{
		int cardId = GetCardId(card);
		CardMasterPair pair = cardModel.Cards.GetCardAndMaster(cardId);
		return pair.Card;
	}

	private void OnCardInput(ref POINTER_INFO ptr)
	{
		// Input is dropped while flicking or while the list is disabled through CardlistEnable.
		if (isFlick)
		{
			return;
		}
		if(_cardlistEnable == false)
		{
			return;
		}
		// The shared CardInput decides whether this event counts as a drag, a tap or neither.
		CardInput.CARD_INPUT cardInput = this.cardInput.OnCardInput(ref ptr);
		switch (cardInput)
		{
			case CardInput.CARD_INPUT.DRAG:
				// The pointer target is the thumbnail's button; its parent is the thumbnail root
				// that carries CardThumbnailView.
				GameObject card = ptr.targetObj.gameObject.transform.parent.gameObject;
	            var view = card.GetComponent<CardThumbnailView>();
	            // A locked card can still be tapped but never starts a drag.
	            if (view.isLocked == false)
	            {
	                deckCardDragStartFunc(card);
	            }
				break;
			case CardInput.CARD_INPUT.TAP:
				int cardId = GetCardId(ptr.targetObj.gameObject.transform.parent.gameObject);
				
				if(OnTapCard != null)
				{
					OnTapCard(cardId);
				}
				break;

		}
	}

	private void RemoveAllCardList()
	{
		foreach (var panel in CardPanelComponent)
		{
			panel.RemoveAll();
		}
	}

	// カードリストが選択できる状態かどうか
	public void CardlistEnable(bool isEnable)
	{
		_cardlistEnable = isEnable;
	}

	private IEnumerable<int> GetUsingCardIds(int unitId)
	{
		// Flattens the card slots of every unit except unitId and skips empty slots. A card used
		// by two other units appears twice.
		var s = from x in GameModel.Current.Card.Units.Where(x => x.UnitId != unitId)
				from y in x.CardIds
				where y.HasValue
				select y.Value;
		return s;
	}

	private void InitializeButton()
	{
		panelNextButton.SetInputDelegate(OnPressNext);
		panelPrevButton.SetInputDelegate(OnPressPrev);
		panelLastButton.SetInputDelegate(OnPressLast);
		panelFirstButton.SetInputDelegate(OnPressFirst);
	}

	private void UpdateButtonState()
	{
		// Next and last share CanPageRight; previous and first share CanPageLeft.
		panelNextButton.controlIsEnabled = _vm.CanPageRight;
		panelPrevButton.controlIsEnabled = _vm.CanPageLeft;
		panelLastButton.controlIsEnabled = _vm.CanPageRight;
		panelFirstButton.controlIsEnabled = _vm.CanPageLeft;
	}

	private void OnPressNext(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Paging requests are ignored while any panel is still moving.
			if (!IsTransitioning())
				_vm.PageRight();
		}
	}

	private void OnPressPrev(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (!IsTransitioning())
				_vm.PageLeft();
		}
	}

	private void OnPressLast(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (!IsTransitioning())
				_vm.PageEnd();
		}
	}

	private void OnPressFirst(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (!IsTransitioning())
				_vm.PageTop();
		}
	}

	private void UpdateFlick()
	{
	}

	private bool IsFlick(out bool isLeft)	// 左にフリックした場合に真
	{
		isLeft = false;
		return false;
	}

	private bool IsTransitioning()
	{
		// Reading CardPanelComponent here creates the panels if they do not exist yet.
		return CardPanelComponent.Any(x => x.GetPanel().IsTransitioning == true);
	}

	private void OnPageIndexUpdated()
	{
		// BringIn runs before UpdateData, which fills the panel at the same new index.
		cardPanelManager.BringIn(_vm.PageIndex);
		UpdateData();
		UpdateButtonState();
	}
}
