/*
 * Drives a card-deck editing screen: it shows the owned-card list, lets the player drag cards from
 * that list or from deck slots, and snaps dropped cards to the nearest slot. BeginDeckView must
 * run first, because it wires the CardListView, CardInput and CardDragView that almost every other
 * method uses. Each placed card's button carries its DeckStruct as data, so OnCardInput can
 * recover the slot from the touched button. Sort choices are kept in PlayerPrefs under a key
 * chosen by the screen type, and every change refreshes the list and the sort button label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FennoRo.Models;
using FennoRo.ViewModels;
using UnityEngine;

public class DeckView : MonoBehaviour
{
	/// <summary>
	/// Set true by every placement, swap or removal, and reset to false only in BeginDeckView, so
	/// callers can tell whether the deck was edited since the screen opened.
	/// </summary>
	public bool isChangeCard { get; set; }

	[SerializeField]
	private GameObject cardPrefab;

	[SerializeField]
	GameObject cardListViewGameObject;

	// ソートダイアログ
	[SerializeField]
	private UIBistateInteractivePanel sortDialogPanel;
	[SerializeField]
	private SpriteText sortButtonOrder;

    // No.3090(視認性と違和感)の修正
    // 最初に横方向判定にすると、可動域が衝突してしまうため、
    // 縦方向優先で判定してから横方向に判定する
    [SerializeField]
    private int dragThreshold = 6;

// ソートキー(プレイヤープレハブに保存)
	private string keySortDeck = "SortDeck";
	/// <summary>
	/// The screen-type keys are also suffixed with "Type" and "Desc" in GetSortOrder and
	/// SetSortOrder, for example "SortDuelType" and "SortDuelDesc".
	/// </summary>
	private string keySortUnionBase = "keySortUnionBase";
	private string keySortDuel = "SortDuel";
    private string keySortTakeOver = "TakeOver";

	// ドラッグカード
	private GameObject dragCardPrefab;
	/// <summary>
	/// Card id recorded when a drag starts, from the list or from a deck slot; isDrop treats a drop
	/// as finished only when the dragged card still has this id.
	/// </summary>
	private int dragCardId;

	private CardInput cardInput;
	private CardDetailPopupView detailPopUpView;
	private GameObject cardDetailPanel;
	private CardDragView cardDragView;
	private CardListView listView;

	/// <summary>
	/// Holds the single card currently dragged out of the card list; a non-null gameObject means a
	/// list drag is in progress.
	/// </summary>
	private DeckStruct deckStructCardList = new DeckStruct();

	/// <summary>
	/// リストビュー
	/// </summary>
	public CardListView CardList
	{
		get { return listView; }
	}

	/// <summary>
	/// ソート？
	/// </summary>
	static private OrderSetting[] orderDeckList = new[] {
		// ユニット編成のソート機能
		new OrderSetting{ Type = CardOrderType.Acquisition },
		new OrderSetting{ Type = CardOrderType.SkillId },
		new OrderSetting{ Type = CardOrderType.Element, Descending = true },
		new OrderSetting{ Type = CardOrderType.Rarity },
		new OrderSetting{ Type = CardOrderType.UnionCount },
		new OrderSetting{ Type = CardOrderType.Cost },
		new OrderSetting{ Type = CardOrderType.TroopCount },
		new OrderSetting{ Type = CardOrderType.CombatPower },
		new OrderSetting{ Type = CardOrderType.CombatPowerOfOriginal },
		new OrderSetting{ Type = CardOrderType.Attack },
		new OrderSetting{ Type = CardOrderType.Move },
		new OrderSetting{ Type = CardOrderType.Destroy },
		new OrderSetting{ Type = CardOrderType.Morale },
		new OrderSetting{ Type = CardOrderType.AbilityRank },
		new OrderSetting{ Type = CardOrderType.ElementResistance },
	};
	/// <summary>
	/// The sort dialog returns an index into one of these arrays and GetDefaultOrder reads fixed
	/// positions, so reordering entries changes both which item is picked and the default order.
	/// </summary>
	static private OrderSetting[] orderDuelList = new[] {
		new OrderSetting{ Type = CardOrderType.CombatPowerOfOriginal },
		new OrderSetting{ Type = CardOrderType.AttackOfOriginal },
		new OrderSetting{ Type = CardOrderType.Cost },
		new OrderSetting{ Type = CardOrderType.ElementResistance },
	};
	static private OrderSetting[] orderUnionList = new[] {
		// 合成のソート機能
		new OrderSetting{ Type = CardOrderType.Recommend },
		new OrderSetting{ Type = CardOrderType.Acquisition },
		new OrderSetting{ Type = CardOrderType.SkillId },
		new OrderSetting{ Type = CardOrderType.Element, Descending = true },
		new OrderSetting{ Type = CardOrderType.Rarity },
		new OrderSetting{ Type = CardOrderType.UnionCount },
		new OrderSetting{ Type = CardOrderType.Cost },
		new OrderSetting{ Type = CardOrderType.TroopCount },
		new OrderSetting{ Type = CardOrderType.CombatPower },
		new OrderSetting{ Type = CardOrderType.CombatPowerOfOriginal },
		new OrderSetting{ Type = CardOrderType.Attack },
		new OrderSetting{ Type = CardOrderType.Move },
		new OrderSetting{ Type = CardOrderType.Destroy },
		new OrderSetting{ Type = CardOrderType.Morale },
		new OrderSetting{ Type = CardOrderType.AbilityRank },
		new OrderSetting{ Type = CardOrderType.ElementResistance },
	};
	static private OrderSetting[] orderTakeOverList = new[]
	{
		// 譲渡のソート機能
			new OrderSetting{ Type = CardOrderType.Acquisition },
			new OrderSetting{ Type = CardOrderType.SkillId },
			new OrderSetting{ Type = CardOrderType.Element, Descending = true },
			new OrderSetting{ Type = CardOrderType.Rarity },
			new OrderSetting{ Type = CardOrderType.UnionCount },
			new OrderSetting{ Type = CardOrderType.Cost },
			new OrderSetting{ Type = CardOrderType.CombatPowerOfOriginal },
			new OrderSetting{ Type = CardOrderType.Attack },
			new OrderSetting{ Type = CardOrderType.Move },
			new OrderSetting{ Type = CardOrderType.Destroy },
			new OrderSetting{ Type = CardOrderType.AbilityRank },
			new OrderSetting{ Type = CardOrderType.ElementResistance }, 
	};

	/// <summary>
	/// デッキの種類
	/// </summary>
	public enum DeckType {
		DECK = 1,	// デッキ編成（メイン）
		UNION,		// 合成
		DUEL,		// 決闘
		TAKEOVER,	// 譲渡
	}

	/// <summary>
	/// Chooses the sort item list, the PlayerPrefs key and the duel/union display flags; only set
	/// in BeginDeckView.
	/// </summary>
	private DeckType _deckType;

	private Action<int> OnTapCard;
	/// <summary>
	/// Static, so the setting names are filled once for all DeckView instances rather than once per
	/// Awake.
	/// </summary>
	private static bool _isCardOrderInitialized = false;
    
    
     /// <summary>
	/// カード一覧を表示
	/// </summary>
	/// <param name="type">画面の種類</param>
	/// <param name="onTapCard">カードをタップした時の挙動</param>
	public void BeginDeckView(DeckType type, Action<int> onTapCard)
    {
		// Everything below depends on these being set first: GetSortOrder reads _deckType to pick
		// its key.
		OnTapCard = onTapCard;
		_deckType = type;
        isChangeCard = false;

		// The drag threshold from the inspector is handed to the shared CardInput, which decides
		// between tap and drag in OnCardInput.
		cardInput = CardInput.Instance(dragThreshold);
		
        listView = cardListViewGameObject.GetComponent<CardListView>();
		// Read before the list is built so the first RefreshCardList already uses the saved order.
		OrderSetting initSetting = GetSortOrder();

		listView.BeginCardListView(_deckType, CardListDragStart, cardInput, OnTapCard);
        cardDragView = GetComponent<CardDragView>();

		sortButtonOrder.Text = GetSortText(initSetting);

		// ソートを設定
		listView.ViewModel.OrderSetting = initSetting;

		// カード一覧作成
		listView.RefreshCardList();

    }

    
	//vecのデッキ状態内のカード位置

	int NearDeckPosition(Vector3 vec, Vector3[] deckPosList)
	{
		// Finds the slot closest to vec by Manhattan distance on x and y, ignoring z. Index 0
		// seeds the minimum and later slots win only when strictly closer, so ties keep the lower
		// index. Example: vec (10,0) against slots (0,0) and (20,5) gives distances 10 and 25, so
		// 0 is returned.
		int nearPositionIndex = 0;
		float minDistance = 0;
		for (int i = 0; i < deckPosList.Length; ++i)
        {
			float diffX = Math.Abs(deckPosList[i].x - vec.x);
			float diffY = Math.Abs(deckPosList[i].y - vec.y);
			if (i == 0 || (diffY + diffX < minDistance))
			{
				minDistance = diffY + diffX;
				nearPositionIndex = i;
			}
		}
		return nearPositionIndex;
	}

	/// <summary>
	/// カードがデッキ状態の1つの位置の近さがあるかどうか判定
	/// </summary>
	/// <param name="src">座標の位置</param>
	/// <param name="tgt">目的の座標</param>
	/// <param name="isWideCollision">幅広の位置補正を行うかどうか</param>
	/// <returns>1以上の許容誤差の場合はtrue</returns>
	bool IsInsideDeckPosition(Vector3 src, Vector3 tgt, bool isWideCollision)
	{
        // Both tests are strict. With isWideCollision a card 70 units off horizontally and 30
        // vertically is inside; without it the same card is outside because 70 is not below 50.
        float diffX = Math.Abs(tgt.x - src.x);
        float diffY = Math.Abs(tgt.y - src.y);
        
        // No.3090(視認性と違和感)の修正
        // 横方向の幅が90でも問題ないと判断し、50->90に拡張する
        if (diffX < (isWideCollision ? 90 : 50) && diffY < 50) {
            return true;
        }
        
        return false;

	}

	/// <summary>
	/// 交換可能なデッキの位置かどうか調べる
	/// </summary>
	/// <param name="gameObject">操作カードのGameObject</param>
	/// <param name="deckStructList">デッキ状態のリスト</param>
	/// <param name="index">ドラッグしているインデックス</param>
	/// <returns>交換できる場合はTrue</returns>
	public bool isBehindDeck(GameObject gameObject, DeckStruct[] deckStructList, out int index)
	{
		// Only the targetPos of each slot is compared, and this overload always uses the narrow
		// 50-unit horizontal limit.
		Vector3[] vectorList = new Vector3[deckStructList.Length];
		for (int i = 0; i < deckStructList.Length; ++i)
		{
			vectorList[i] = deckStructList[i].targetPos;
		}
		return isBehindDeck(gameObject, vectorList, out index, false);
	}

	/// <summary>
	/// 交換可能なデッキの位置かどうか調べる
	/// </summary>
	/// <param name="gameObject">操作カードのGameObject</param>
	/// <param name="deckPosList">デッキ状態のpositonのリスト</param>
	/// <param name="index">ドラッグしているインデックス</param>
	/// <param name="isWideCollision">幅広の位置補正を行うかどうか</param>
	/// <returns>交換できる場合はTrue</returns>
	public bool isBehindDeck(GameObject gameObject
                             , Vector3[] deckPosList
                             , out int index
                             , bool isWideCollision)
	{
		// A null gameObject returns false with index left at 0, so callers should check the result
		// before using index.
		bool isDragDeck = false;
		index = 0;
		if (gameObject != null)
		{
			Vector3 vecDragCard = gameObject.transform.position;
			// The nearest slot is picked first and only that one is range-tested, so a card
			// between two slots is checked only against the closer one.
			index = NearDeckPosition(vecDragCard,deckPosList);
			
			Vector3 vecDeckCard = deckPosList[index];
			if (IsInsideDeckPosition(vecDragCard, vecDeckCard, isWideCollision))
			{
				//近い所があるのでドロップ可能
				isDragDeck = true;
			}
		}
		return isDragDeck;
	}


	public void OverrideDeck(GameObject gameObject, DeckStruct deck)
	{
		OverrideDeck(gameObject, deck, false);
	}

	public void OverrideDeck(GameObject gameObject, DeckStruct deck, bool isPageInit)
	{
		// An occupied slot is emptied first, which ends any drag view and unlocks the old card in
		// the list before the new one is created.
		if (deck.gameObject)
		{
			//置き換え時は解除する
			RemoveCard(deck);
		}
		var cardThumbnail = gameObject.GetComponent<CardThumbnailView>();
		// メインパネル上の座標
		Vector3 pos = gameObject.transform.position;
		// The new slot card starts where the dragged card currently is, so it appears to stay
		// under the finger.
		CreateDeckCard(cardThumbnail.CardId.Value, deck, pos);
		
		// 置き換え時はページを一番上に戻す
		if (isPageInit) {
			listView.ViewModel.PageReset();
		}
		
	}

	/// <summary>
	/// デッキの位置を変更する
	/// </summary>
	/// <param name="deckStructList">デッキのカードの座標</param>
	/// <param name="srcIndex">ドラッグ元の座標</param>
	/// <param name="dstIndex">ドラック先の座標</param>
	/// <param name="pos">カード本体の座標</param>
	public void ChangeDeck(DeckStruct[] deckStructList, int srcIndex, int dstIndex, Vector3 pos)
	{
		// When the indexes differ, the source card and button move into the destination, and any
		// card already in the destination is destroyed and unlocked in the list. When they are
		// equal only ChangeDeckEx runs, which rebinds the card at pos.
		DeckStruct deckStructDst = deckStructList[dstIndex];
		if (srcIndex != dstIndex) {
			//行先にカードがある場合
			if (deckStructDst.gameObject) {
				DestroyCard(deckStructDst.gameObject);
			}
			deckStructDst.gameObject = deckStructList[srcIndex].gameObject;
			deckStructDst.button = deckStructList[srcIndex].button;
			deckStructList[srcIndex].gameObject = null;
		}
		ChangeDeckEx(deckStructDst.gameObject, deckStructDst, pos);
	}

	public void ChangeDeckEx(GameObject gameObject, DeckStruct deck, Vector3 pos)
	{
		// Needs a child named "Button" holding a UIButton; its input is routed to OnCardInput.
		UIButton button = gameObject.transform.FindChild("Button").GetComponent<UIButton>();
		button.SetInputDelegate(OnCardInput);
		deck.gameObject = gameObject;
		deck.button = button;
		
		deck.button.Hide(false); // visible切り替えはこれじゃないとダメっぽい

		// Resets delta and startPos and points the button's data back at this slot, which
		// OnCardInput relies on to find it.
		SetDeckStruct(deck, pos);

		// ドラッグカードをロック
		listView.LockCard(GetCardId(deck.gameObject), true);

        isChangeCard = true;
	}

	public void ShowCardDetailFromUnion(int cardId, IEnumerable<int> materialCardList, Action onSellCallBack)
	{
		bool isMaterial = false;
		// Linear scan; a card found in the material list is shown as in use as a material.
		foreach (int materialCard in materialCardList) {
			if (materialCard == cardId) {
				// 作成中のリストに含まれている場合は素材使用していると判断する
				isMaterial = true;
				break;
			}
		}

		ShowCardDetail(cardId, null, isMaterial, onSellCallBack, null, false);
	}

	/// <summary>
	/// カード詳細表示(デッキ表示に使用)
	/// </summary>
	/// <param name="cardId">表示するカードのID</param>
	/// <param name="editingCardList">編成中のリスト</param>
	/// <param name="onSellCallBack">売却後のコールバック</param>
	/// <param name="onCloseCallBack">編成ダイアログを閉じた時の挙動</param>
	public void ShowCardDetailFromDeck(int cardId, List<int?> editingCardList, Action onSellCallBack, Action onCloseCallBack, bool isDuel)
	{
		ShowCardDetail(cardId, editingCardList, false, onSellCallBack, onCloseCallBack, isDuel);
	}

	public void ShowCardDetailFromTakeOver(int cardId)
	{
		// The take-over screen always opens the detail with the material and duel flags set and
		// with no sell or close callbacks.
		ShowCardDetail(cardId, null, true, null, null, true);
	}
        

	/// <summary>
	/// 合成用のカードの詳細を表示
	/// </summary>
	/// <param name="cardId">表示するカードのID</param>
	/// <param name="editingCardList">編成中のリスト</param>
	/// <param name="isMaterial">素材使用中かどうか</param>
	/// <param name="onSellCallBack">売却時のコールバック</param>
	/// <param name="onCloseCallBack">編成ダイアログを閉じた時の挙動</param>
	private void ShowCardDetail(int cardId, List<int?> editingCardList, bool isMaterial, Action onSellCallBack, Action onCloseCallBack, bool isDuel)
	{
		// Card data is looked up before the panel exists, so the lookup does not depend on the
		// popup.
		CardMasterPair card = GameModel.Current.Card.Cards.GetCardAndMaster(cardId);
		
		// カード詳細表示
		if (cardDetailPanel == null)
		{
			// カード詳細表示パネル 
			UnityEngine.Object cardDetailPanelPrefab = Resources.Load("Card/Prefabs/CardDetailPanel");
			cardDetailPanel = Instantiate(cardDetailPanelPrefab, new Vector3(0, 0, -50), Quaternion.identity) as GameObject; 
			detailPopUpView = cardDetailPanel.GetComponent<CardDetailPopupView>();
			cardDetailPanel.name = "CardDetailPanel";
		}

		//詳細表示
		detailPopUpView.PopupFromCardList(card, editingCardList, isMaterial, 
		                                  () => {
			OnDetailCloseCallBack();
			if (onCloseCallBack != null) {
				onCloseCallBack();
			}
		}, 
		                                  onSellCallBack, isDuel);
		
		// The card list and the input proxy are disabled while the popup is open;
		// OnDetailCloseCallBack turns both back on.
		listView.CardlistEnable(false);
		
		InputProxy.GetInstance().gameObject.SetActiveRecursively(false);
	}

	private void OnDetailCloseCallBack()
	{
		detailPopUpView.ClosePopup();

		listView.CardlistEnable(true);

		// 最前面にボタンを配置する
		InputProxy.GetInstance().gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// ドラッグカードの位置更新
	/// </summary>
	public void UpdatePosition(CardDragView.CardMoveStruct deck)
	{
		// Movement is forwarded only while delta is below 1; SetDeckStruct and CardListDragStart
		// reset it to 0.
		if( deck != null && deck.gameObject != null && deck.delta < 1) {
		   	cardDragView.UpdateCardMove(deck);
	   	}
	}

	/// <summary>
	/// カードを配置した時の処理
	/// </summary>
	public bool isDrop() {
		return isDrop(deckStructCardList);
	}

	/// <summary>
	/// カードを配置した時カードのドラッグを終了する
	/// </summary>
	/// <param name="deck">カードの情報</param>
	public bool isDrop(DeckStruct deck) {
		bool isDrop = false;
		// Only acts once the deck entry is marked as dragged and the drag view has stopped
		// dragging. The isDrag flag is cleared and true returned only when the dropped card still
		// has dragCardId, but the input state is cleared in both cases.
		if( deck != null && deck.gameObject != null && deck.isDrag && !cardDragView.isDrag ) {
			//カードの削除
			//カードが同じ場合しかサークルがでないので別のカードに入れ替わる場合はここに来ない
			int cardId = GetCardId(deck.gameObject);
			if (dragCardId == cardId) {
				deck.isDrag = false;
				isDrop = true;
			}
			cardInput.Clear();
		}
		return isDrop;
	}

	public void RemoveCard(DeckStruct deck) {
        // Any drag view is ended before the slot card is destroyed, so nothing keeps moving a card
        // that no longer exists.
        cardDragView.CardDragDestroy();
        cardDragView.CardDragEnd();
		DestroyCard(deck.gameObject);
		deck.gameObject = null;
        isChangeCard = true;
	}
    
    public void DestroyCard(GameObject card)
    {
        if (card != null)
        {
            // The id is read before Destroy, while the thumbnail component still exists, so the
            // card becomes selectable in the list again.
            listView.LockCard(GetCardId(card), false);
            Destroy(card);
        }
    }

	private void SetDeckStruct(DeckStruct deck, Vector3 pos)
	{
		deck.delta = 0;
		deck.startPos = pos;
		// Storing the slot in the button data is what lets OnCardInput cast the button's Data back
		// to this DeckStruct.
		deck.button.data = deck;
        isChangeCard = true;
	}

	/// <summary>
	/// カードのIDから表示するカード枚を決める
	/// </summary>
	/// <param name="cardId">カードのID</param>
	/// <param name="deck">デッキの内容</param>
	/// <param name="startPos">表示位置</param>
	public void CreateDeckCard(int cardId, DeckStruct deck, Vector3 startPos)
	{
		GameObject card = Instantiate(cardPrefab) as GameObject;
        
     	CardThumbnailView cardThumbnailView = card.GetComponent<CardThumbnailView>();
		CardModel cardModel = GameModel.Current.Card;
		
		CardMasterPair cardMasterData = cardModel.Cards.GetCardAndMaster(cardId);

		// Duel decks hide troop bonuses and pass false for both later display flags; the union
		// flag is passed to the thumbnail separately.
		bool isDuel = (_deckType == DeckType.DUEL);
		bool isUnion = _deckType == DeckType.UNION;
		
		CardViewModel cardViewModel = new CardViewModel
		{
			Card = cardMasterData.Card,
			IsDeckSet = false,
			IsIncludeTroopBonus = !isDuel,	// 決闘編成では兵士のボーナスを含む攻撃力・防御力を表示しない
		};
		
		cardThumbnailView.SetData(cardViewModel, isUnion, !isDuel, !isDuel);
        // Each slot card is created from cardPrefab and tagged "Card".
        card.tag = "Card";
        
		UIButton button = card.transform.FindChild("Button").GetComponent<UIButton>();

		button.SetInputDelegate(OnCardInput);

		deck.gameObject = card;
		deck.button = button;

		// デッキ状態に保存する
		SetDeckStruct(deck, startPos);

		// カードを表示する場所に表示する
		card.transform.position = startPos;

		// ドラッグカードをロック
		listView.LockCard(GetCardId(deck.gameObject), true);
	}
        
   

	public void CardListDragStart(GameObject card)
	{                             
		//カードをすでに持ってた場合は何もしない
		if(deckStructCardList.gameObject == null) {
			 bool isDuel = (_deckType == DeckType.DUEL);
			 bool isUnion = _deckType == DeckType.UNION;
	        
			// true marks the drag as starting from the list; a drag from a slot passes false in
			// OnCardInput.
			GameObject instanceCard = cardDragView.CardDragStart( card, true/*リストからドラッグ*/, isUnion, isDuel);
			if (instanceCard)
			{
				deckStructCardList.delta = 0;
				deckStructCardList.gameObject = instanceCard;
				deckStructCardList.startPos = card.transform.position;
				int cardId = GetCardId(card);
				dragCardId = cardId;
				deckStructCardList.isDrag = true;
                // The list stays disabled until DragEnd re-enables it.
                listView.CardlistEnable(false);
			}
		}
	}
 
	/// <summary>
	/// リストからドラッグを開始したカードを取得する
	/// </summary>
	public GameObject GetCardListDragCard()
	{
		return deckStructCardList.gameObject;
	}

	/// <summary>
	/// リストからのドラッグを終了する
	/// </summary>
	public void DragEnd()
	{
        // Clearing the gameObject is what lets CardListDragStart accept the next list drag.
        deckStructCardList.gameObject = null;
        deckStructCardList.isDrag = false;
		cardDragView.CardDragDestroy();
		cardInput.Clear();
		listView.CardlistEnable(true);
	}

	/// <summary>
	/// 使用するステータス判定用のカードを設定する
	/// </summary>
	/// <param name="card">カード</param>
	public void SetMasterCard(GameObject card)
	{               
		int cardId = GetCardId(card);
		
		
		// The previous base card is unlocked before being replaced, so only one base card stays
		// locked at a time.
		if (listView.ViewModel.BaseCard != null) {
			listView.LockCard(listView.ViewModel.BaseCard.CardId, false);
		}
		
		listView.ViewModel.BaseCard = GameModel.Current.Card.Cards.GetById(cardId);
		
		// 最新のソート状態を取得
		ExecSort(GetSortOrder());

		// カードのリストを更新(ステータスを再計算後)
		listView.RefreshCardList(cardId);
		
		listView.LockCard(cardId, true);

		// ソートがIDの場合は、ベースカードでカード位置を関連付けているので、
		OrderSetting orderSetting = GetSortOrder();
		if (orderSetting.Type == CardOrderType.SkillId) {
			// ページリセットを行わないと位置関連付けがおかしくなってしまう
			listView.ViewModel.PageReset();
		}

	}

	/// <summary>
	/// 作成する進化カードを設定する
	/// </summary>
	/// <param name="card">カード</param>
	public void SetMaterialCard(GameObject card)
	{
		listView.LockCard(GetCardId(card), true);
	}

	/// <summary>
	/// 作成する進化カードを設定する
	/// </summary>
	/// <param name="card">カード</param>
	public void RemoveMaterialCard(GameObject card)
	{
		listView.LockCard(GetCardId(card), false);
	}

	/// <summary>
	/// 作成する進化カードを設定する
	/// </summary>
	/// <param name="card">カード</param>
	public void RemoveMasterCard(GameObject card)
	{               
		// Cleared before the refresh so the list is rebuilt with no base card, then the removed
		// card is unlocked.
		listView.ViewModel.BaseCard = null;
		
		// 最新のソート状態を取得
		ExecSort(GetSortOrder());

		// カードのリストを更新(ステータスを再計算後)
		listView.RefreshCardList();

		listView.LockCard(GetCardId(card), false);
	}

	/// <summary>
	/// カードリストを初期化する
	/// </summary>
	/// <param name="unitId">ユニットのID</param>
	public void initializeCardList(int unitId = 0)
	{
	}

	/// <summary>
	/// カードリストを初期化して再生成する
	/// </summary>
	public void UpdateCardList()
	{               
		// Keeps the current base card id so the rebuilt list stays tied to the card chosen in
		// SetMasterCard.
		listView.RefreshCardList(listView.ViewModel.BaseCardId);
	}

	void Awake()
	{
		// 設定を静的初期化する
		if (!_isCardOrderInitialized)
		{
			CardOrder.FillSettingName(orderDeckList);
			CardOrder.FillSettingName(orderUnionList);
			CardOrder.FillSettingName(orderDuelList);
			CardOrder.FillSettingName(orderTakeOverList);
            
			_isCardOrderInitialized = true;
		}
	}

	/// <summary>
	/// ソート設定ダイアログの生成
	/// </summary>
	public void CreateSortDialog(Action closeFunc)
	{
        // メニューに表示するソート項目
		IEnumerable<OrderSetting> list;
		// Any unlisted type falls back to the deck list.
		switch (_deckType)
		{
			case DeckType.DECK:		list = orderDeckList;	break;
			case DeckType.UNION:	list = orderUnionList;	break;
			case DeckType.DUEL:		list = orderDuelList;  break;
			case DeckType.TAKEOVER:	list = orderTakeOverList;	break;
			default:				list = orderDeckList;	break;
		}

		// Kept so CloseSortDialog can notify the caller whether the dialog ends by a choice or by
		// cancel.
		_closeFunc = closeFunc;
		CreateSortPanel(list);

		// ダイアログを開く
		sortDialogPanel.Reveal();
	}
    
	Action _closeFunc;                              // 閉じるダイアログ用

	/// <summary>
	/// ソートのパネルを作る
	/// </summary>
	private void CreateSortPanel(IEnumerable<OrderSetting> list)
	{
		OrderSetting selectingSetting = GetSortOrder();
        
		// The same list is captured in the callback so the index string from the dialog is
		// resolved against the items that were shown.
		sortDialogPanel.GetComponent<SortDialogWindow>().SetDialogData(
			TermDefinition.Instance.SortOrderDialogText,
			list,
			selectingSetting,
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.SortOrderAscButtonText, (string f) => DecodeExecSort(f, list)), //実行するメソッド
			CloseSortDialog //キャンセル時の実行メソッド
			);
	}

	private void CloseSortDialog()
	{
		//ダイアログを閉じる
		sortDialogPanel.Hide();

		if (_closeFunc != null)
        {
			_closeFunc();
		}
	}

	/// <summary>
	/// Data Stringから並べる項目を取得
	/// </summary>
	/// <param name="orderStr">ソートオーダーの文字列</param>
	/// <param name="list">項目の一覧</param>
	private void DecodeExecSort(string orderStr, IEnumerable<OrderSetting> list)
	{
		// A string that fails to parse leaves order at 0, so the first item of the list is used.
		int order = 0;
		if (int.TryParse(orderStr, out order))
		{
			// 取得に失敗した場合は１番目の項目が設定される筈
			ExecSort(list.ElementAt(0));	// ソート再実施
		}

		// ソート順の設定を取得
		OrderSetting setting = list.ElementAt(order);

		SetSortOrder(setting);
        
		// ページをリセット
		listView.ViewModel.PageReset();

		//ダイアログを閉じる
		CloseSortDialog();
	}

	/// <summary>
	///	ソート
	/// </summary>
	private void ExecSort(OrderSetting order)
	{
		// ソートを反映させる
        UpdateCardList();

		// ソート項目を設定
		sortButtonOrder.Text = GetSortText(order);
	}

	/// <summary>
	/// ソート文字列を取得
	/// </summary>
	private string GetSortText(OrderSetting order)
	{
		// Makes sure Name is filled even for settings built in GetSortOrder, which only set Type
		// and Descending.
		CardOrder.FillSettingName(order);

		return "[#24162A]" + order.Name;
	}
        
	/// <summary>
	/// A type not matched below returns string.Empty, which GetDefaultOrder does not contain, so it
	/// falls back to Rarity.
	/// </summary>
	private string GetSortOrderKey()
	{
		string setting = string.Empty;
		switch (_deckType)
		{
			case DeckType.DECK:		setting = keySortDeck;	break;
			case DeckType.UNION:	setting = keySortUnionBase;	break;
			case DeckType.DUEL:		setting = keySortDuel; break;
			case DeckType.TAKEOVER:	setting = keySortTakeOver; break;
		}
		return setting;
	}

	/// <summary>
	/// ソート順のデフォルト値を取得
	/// </summary>
	/// <param name="key">ソート順情報の保存キー</param>
	public CardOrderType GetDefaultOrder(string key)
	{
		// 辞書
		Dictionary<string, CardOrderType> dictionary = new Dictionary<string, CardOrderType>() {
			{ keySortUnionBase, (orderUnionList)[1].Type },
			{ keySortDeck, (orderDeckList)[0].Type },
			{ keySortDuel, (orderDuelList)[0].Type },
			{ keySortTakeOver, orderTakeOverList[0].Type},
		};

		if (dictionary.ContainsKey(key))
		{
			return dictionary[key];
		}

		// 存在しないタイプの場合は、レアリティ順
		return CardOrderType.Rarity;
	}
		
		/// <summary>
		/// 保存したソート順を取得
		/// </summary>
		public OrderSetting GetSortOrder()
		{                                                
				string keyName = GetSortOrderKey();
				string keyType = keyName + "Type";
				string keyDesc = keyName + "Desc";
		
				// ソート項目
				CardOrderType type = PlayerPrefs.HasKey(keyType) ? (CardOrderType)PlayerPrefs.GetInt(keyType) : GetDefaultOrder(keyName);
				// 昇降順設定
				bool isDescending =  PlayerPrefs.HasKey(keyDesc) ? PlayerPrefs.GetInt(keyDesc) != 0 : false;
		
				OrderSetting setting = new OrderSetting
				{
					Type = type,
					Descending = isDescending,
				};
		
				return setting;
		}

		/// <summary>
		/// ソート順を記憶して次回読み込み時にはこの設定で読み込む
		/// </summary>
		private void SetSortOrder(OrderSetting setting)
		{
				string keyName = GetSortOrderKey();
				string keyType = keyName + "Type";
				string keyDesc = keyName + "Desc";

				// Type and direction are saved separately, matching the two keys GetSortOrder
				// reads.
				PlayerPrefs.SetInt(keyType, (int)setting.Type);
				PlayerPrefs.SetInt(keyDesc, setting.Descending ? 1 : 0);

				listView.ViewModel.OrderSetting = setting;
				// ソートを反映させる
				listView.RefreshCardList(listView.ViewModel.BaseCardId);

				// ソートの内容
				sortButtonOrder.Text = GetSortText(setting);
		}

		private void OnCardInput(ref POINTER_INFO ptr)
		{
			// Input without a target is ignored before the cast below.
			if(ptr.targetObj == null) {
				return;
			}
			// Set by SetDeckStruct; only buttons of slot cards are routed here, so Data is
			// expected to be their DeckStruct.
			DeckStruct deck = (DeckStruct)((UIButton)ptr.targetObj).Data;
            bool isDuel = (_deckType == DeckType.DUEL);
            bool isUnion = _deckType == DeckType.UNION;
                
            // A slot already being dragged ignores further input until isDrop or RemoveCard ends
            // it.
            if ( deck.isDrag == false ) {
				switch (cardInput.OnCardInput(ref ptr))
				{
				case CardInput.CARD_INPUT.DRAG:
					// The button is a child of the thumbnail root, so its parent holds the
					// CardThumbnailView.
					GameObject thumbnailCardRoot = ptr.targetObj.gameObject.transform.parent.gameObject;
					
					CardThumbnailView thumbnailCard = thumbnailCardRoot.GetComponent<CardThumbnailView>();
					// Locked thumbnails cannot be dragged out of a slot.
					if (!thumbnailCard.isLocked)
					{
						var instanceCard = cardDragView.CardDragStart(deck.gameObject, false/*ロックは解除してからドラッグ*/, isUnion, isDuel);
						if (instanceCard)
						{
							dragCardId = thumbnailCard.CardId.Value;
							// デッキ状態からドラッグを開始
							deck.isDrag = true;

							listView.CardlistEnable(false);
							
						}
					}
					
					break;
				case CardInput.CARD_INPUT.TAP:
					int cardId = GetCardId(ptr.targetObj.gameObject.transform.parent.gameObject);
					// The tap handler given to BeginDeckView receives the card id.
					OnTapCard(cardId);
					break;
				}
			}
		}

		// カードが配置しているスクロール場合に更新をかける
		public void UpdateDeckView()
		{
				// Forwards to the list so it can update its panel after scrolling while cards are
				// placed.
				listView.UpDateCardListViewPanel();
		}

		public int GetCardId(GameObject card)
		{
				CardThumbnailView cardThumbnailView = card.GetComponent<CardThumbnailView>();
				return cardThumbnailView.CardId.Value;
		}

		public CardMasterPair GetCardAndMaster(GameObject card)
		{               
				if (card == null) {
						return null;
				}
				
				//カード情報を取得
				int cardId = GetCardId(card);
				return GameModel.Current.Card.Cards.GetCardAndMaster(cardId);
		} 

		public IEnumerable<int> GetCardIds(IEnumerable<GameObject> cards)
		{
			List<int> cardIds = new List<int>();
			foreach (GameObject card in cards) {
				// Null entries are skipped, so the result can be shorter than the input and index
				// positions may not match.
				if (card != null) {
					cardIds.Add(GetCardId(card));
				}
			}
			return cardIds;
		}


        
		/// <summary>
		/// A deck slot: the inherited move data, the slot card's button, an index and whether that
		/// card is being dragged; isDrag is set when a drag starts and cleared by isDrop or
		/// DragEnd.
		/// </summary>
		public class DeckStruct : CardDragView.CardMoveStruct {
				public UIButton button;
				public int posIndex;
				public bool isDrag;
		}
}
