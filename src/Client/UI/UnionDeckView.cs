/*
 * Drives the card union screen, where the player drags one card from the deck list into a base
 * slot and one or more cards into a material slot, then spends points to level the base up or to
 * teach it a skill. Update polls the DeckView each frame for drops, moves cards between slots, and
 * refreshes the cost text and guidance balloons. In level-up mode, extra materials pile into a
 * stack behind the single material slot. That stack, the two one-element slot arrays, and the
 * current union and coin types are the state every handler reads. Begin must run first, because
 * Update does nothing until Begin sets the initialized flag, and pressing union leads through
 * confirmation, payment and warning dialogs to a server request whose callback clears the
 * materials and shows a result dialog.
 */
using UnityEngine;
using System;
using System.Linq;
using FennoRo.Models;
using FennoRo.ViewModels;
using FennoRo.RPC;
using Solleren.IteratorTasks;
using FennoRo.Collections;
using System.Collections.Generic;

/// <summary>
/// 合成デッキ
/// </summary>
public class UnionDeckView : MonoBehaviour {

	/// <summary>
	/// コインタイプ
	/// </summary>
	private enum COIN_TYPE : int {
		COIN_SP = 0,		///< スマイルポイントを使用する場合
		COIN_CP = 1,		///< コロニーポイントを使用する場合
	};
	
	/// <summary>
	/// 合成タイプ判別用
	/// </summary>
	private enum UNION_TYPE : int {
		UNION_NORMAL = 0,	///< レベルアップ
		UNION_ADD = 1,		///< スキル取得
	};
	
    #region SerializeField

    /// <summary>
    /// 合成履歴ボタン
    /// </summary>
	[SerializeField]
	private UIButton historyButton;
	
    /// <summary>
    /// 抽選ボタン
    /// </summary>
    [SerializeField]
	private UIButton lotButton;

    /// <summary>
    /// デッキボタン
    /// </summary>
    [SerializeField]
	private UIButton deckButton;

    /// <summary>
    /// 戻るボタン
    /// </summary>
    [SerializeField]
	private UIButton exitButton;

    /// <summary>
    /// 合成ボタン
    /// </summary>
    [SerializeField]
	private UIButton unionButton;

    /// <summary>
    /// ソートボタン
    /// </summary>
    [SerializeField]
	private UIButton sortButton;

    /// <summary>
    /// レベルアッ合成ボタン
    /// </summary>
    [SerializeField]
	private UIButton lvUpDeckButton;

    /// <summary>
    /// スキル追加合成ボタン
    /// </summary>
    [SerializeField]
	private UIButton addSkillDeckButton;

	/// <summary>
	/// デザイナー用
	/// </summary>
	[SerializeField]
	public UIPanelManager uiPanelManager;

    /// <summary>
    /// デッキゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject deckViewGameObject;
	/// <summary>
	/// Cached from deckViewGameObject in Initialize; every drag, hit test, slot move and card id
	/// lookup in this class goes through it.
	/// </summary>
	private DeckView _deckView;	///< デッキ
	
    /// <summary>
    /// スキル選択ゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject skillSelectDailogGameObject;
	private SkillSelectDialogWindow skillSelectDialogView;	///< スキル選択ダイアログ
	
    /// <summary>
    /// 支払いゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject paymentDailogGameObject;

    /// <summary>
    /// 合成アニメーションゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject unionAnimationPanel;

    /// <summary>
    /// 合成警告ウィンドウゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject unionWarningObject;

    /// <summary>
    /// レベルアップゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject levelUpDeck;

    /// <summary>
    /// スキル追加合成ゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject addSkillDeck;

    /// <summary>
    /// 合成タイトル
    /// </summary>
    [SerializeField]
	private SpriteText titleUnion;

    /// <summary>
    /// 消費CP数
    /// </summary>
    [SerializeField]
	private SpriteText ConsumptionCPNum;

    /// <summary>
    /// 所持CP数
    /// </summary>
    [SerializeField]
	private SpriteText PossessionCPNum;

    /// <summary>
    /// 消費CPラベル
    /// </summary>
    [SerializeField]
	private SpriteText ConsumptionCPLabel;

    /// <summary>
    /// 所持CPラベル
    /// </summary>
    [SerializeField]
	private SpriteText PossessionCPLabel;

    /// <summary>
    /// レベルアップ合成テキスト
    /// </summary>
    [SerializeField]
	private SpriteText levelUpDeckText;

    /// <summary>
    /// スキル追加合成テキスト
    /// </summary>
    [SerializeField]
	private SpriteText addSkillDeckText;

    /// <summary>
    /// 合成元カードテキスト
    /// </summary>
    [SerializeField]
	private SpriteText baseCardText;

    /// <summary>
    /// 合成素材カードテキスト
    /// </summary>
    [SerializeField]
	private SpriteText materialCardNumText;

    /// <summary>
    /// 結果ウィンドウゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject unionResultWindowGameObject;

    /// <summary>
    /// 一般合成ウィンドウゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject unionWindowGameObject;

    /// <summary>
    /// ナビゲーションバルーンゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject navigationBalloon;

    /// <summary>
    /// 限界突破バルーンゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject limitBreakBalloon;

    /// <summary>
    /// 限界突破ラベルゲームオブジェクト
    /// </summary>
    [SerializeField]
	private GameObject limitBreakLabel;
	#endregion

    //カスタムキャッシュ
	//ダイアログ
	private DeckVillageListView villageListView;
	private UIBistateInteractivePanel uiCommonDialogPanel;

	//スキルダイアログ
	private UIBistateInteractivePanel uiSkillSelectDialogPanel;
	
	//支払いダイアログ
	private UIBistateInteractivePanel uiPaymentDialogPanel;
	
	/// <summary>
	/// Set last in Begin; Update returns at once while it is false, so no slot polling happens
	/// before the slot arrays and DeckView are prepared.
	/// </summary>
	private bool _initialized = false;	///< 初期化フラグ
	/// <summary>
	/// Recomputed every frame in Update from the base slot, and read by SetDeckNavigation and
	/// OnPressUnion.
	/// </summary>
	private bool isBaseCardSet = false;	///< 合成元がセットされたか
	
	/// <summary>
	/// Snapshot of the base card taken when the level-up confirmation window opens; both result
	/// dialogs compare its stats and skills with the card as it is after the union.
	/// </summary>
	private CardCharacter beforeCard;
	/// <summary>
	/// Also the denominator of the material count label, e.g. 3/10.
	/// </summary>
	private const int MaxMaterialCards = 10;	///< 素材カード保持上限
	[SerializeField]
	private int materialStackSize = MaxMaterialCards;	///< 素材カード保持上限
	private UNION_TYPE _currentUnionType = UNION_TYPE.UNION_NORMAL;	///< 合成種類デフォルトは通常合成
	private UnityEngine.Vector3 deckPosBase = new Vector3( -110f, -108f, -20f );		///< 合成元の位置
	private UnityEngine.Vector3 deckPosMaterial = new Vector3( -28f, -108f, -20f );	///< 素材の位置
	/// <summary>
	/// Each array has one element, so there is exactly one base slot and one material slot;
	/// GetBaseCard and GetMaterialCard read index 0.
	/// </summary>
	private DeckView.DeckStruct[] deckStructBase = new DeckView.DeckStruct[1];		///< 合成元の構造
	private DeckView.DeckStruct[] deckStructMaterial = new DeckView.DeckStruct[1];	///< 素材の構造
    /// <summary>
    /// Filled by SetMaterialCardsNameList when union is pressed, with rare names already wrapped in
    /// colour tags, and read later by the confirmation and skill result dialogs.
    /// </summary>
    private List<String> materialCardsName = new List<string>();	///< 素材名前リスト
    /// <summary>
    /// Masters of the same material cards, in the same order, passed to the level-up result window.
    /// </summary>
    private List<CardCharacterMaster> materialCardMasterLists = new List<CardCharacterMaster>();
	/// <summary>
	/// Holds materials pushed out of the material slot in level-up mode. The card in the slot
	/// itself is not in this stack, so the material total is stack count plus one.
	/// </summary>
	RemovableStack<GameObject> materialStack = new RemovableStack<GameObject>();	///< 素材カードのリスト
	/// <summary>
	/// Each stacked card sits a further 5 units right of the material slot, at x offsets 5, 10, 15
	/// and so on.
	/// </summary>
	private const float materialStackOffsetX = 5.0f;	///< 素材カードを重ねて表示するためのずらし幅
	/// <summary>
	/// Multiplied by the running x offset to get the depth shift, so x offsets 5, 10 and 15 give z
	/// shifts 1, 2 and 3.
	/// </summary>
	private const float materialStackOffsetZ = 0.2f;
	/// <summary>
	/// Set by the payment buttons and read for confirmation text and for the isCharge flag of both
	/// union requests; Begin resets it to smile points.
	/// </summary>
	private COIN_TYPE useCoinType;

	/// <summary>
	/// Appended after rare-coloured text to switch the colour back.
	/// </summary>
	private string normalFontColor = "[#24162A]";	///< 通常フォント色
	private string rareCardFontColor = "[#FF3C3C]";	///< レアカードフォント色
	
	//ナビゲーションが邪魔になる場合はこれを呼んでください
	private UnityEngine.Vector3 navigationOffset = new Vector3(68f, 28f, -1f);		///< ナビゲーションのオフセット座標

	/// <summary>
	/// 初期化
	/// </summary>
	private void Initialize () {
		// Gives each slot a fresh DeckStruct with its index and the target position DeckView uses
		// for the card held in that slot.
		for (int i = 0; i < deckStructBase.Length; i++) {
			deckStructBase[i] = new DeckView.DeckStruct();
			deckStructBase[i].posIndex = i;
			deckStructBase[i].targetPos = deckPosBase;
		}
		for (int i = 0; i < deckStructMaterial.Length; i++) {
			deckStructMaterial[i] = new DeckView.DeckStruct();
			deckStructMaterial[i].posIndex = i;
			deckStructMaterial[i].targetPos = deckPosMaterial;
		}
		
		// Components are looked up once here and cached for the handlers and Update.
		_deckView = deckViewGameObject.GetComponent<DeckView>();
		
		uiSkillSelectDialogPanel = skillSelectDailogGameObject.GetComponent<UIBistateInteractivePanel>();
		
		uiPaymentDialogPanel = paymentDailogGameObject.GetComponent<UIBistateInteractivePanel>();

		// Starts with no managed panel shown.
		uiPanelManager.Dismiss();
	}
	
	/// <summary>
	/// 開始
	/// </summary>
	public void Begin () {
		// Must come before the DeckView calls below, which need _deckView and the slot arrays set.
		Initialize();
		
        //ボタンメソッドの紐づけ
		this.exitButton.AddInputDelegate(this.OnPressReturn);       
		this.historyButton.AddInputDelegate(this.OnPressHistory);
		this.lotButton.AddInputDelegate(this.OnPressLot);
		this.deckButton.AddInputDelegate(this.OnPressDeck);
		this.unionButton.AddInputDelegate(this.OnPressUnion);
		this.lvUpDeckButton.AddInputDelegate(this.OnPressUnionLvUp);
		this.addSkillDeckButton.AddInputDelegate(this.OnPressUnionAdd);
		this.sortButton.AddInputDelegate(this.OnPressSortButton);
		
		// All labels come from TermDefinition; GoTo is a format string that takes the destination
		// name as its argument.
		titleUnion.Text = TermDefinition.Instance.Title_Union;
		exitButton.Text = TermDefinition.Instance.Done;
		historyButton.Text = string.Format(TermDefinition.Instance.GoTo, TermDefinition.Instance.UnionHistory);
		lotButton.Text = string.Format(TermDefinition.Instance.GoTo, TermDefinition.Instance.Lot);
		deckButton.Text = string.Format(TermDefinition.Instance.GoTo, (TermDefinition.Instance.Deck + "\n" + TermDefinition.Instance.Edit));
		unionButton.Text = TermDefinition.Instance.Union;
		sortButton.Text = TermDefinition.Instance.Sort;
		lvUpDeckButton.Text = TermDefinition.Instance.BaseUnion;
		addSkillDeckButton.Text = TermDefinition.Instance.SkillFromUnion;
		levelUpDeckText.Text = TermDefinition.Instance.BaseUnion;
		addSkillDeckText.Text = TermDefinition.Instance.SkillFromUnion;
		baseCardText.Text = TermDefinition.Instance.BaseCardLabel;
		// Both labels name SP, matching UpdateText, which always shows the smile point balance.
		ConsumptionCPLabel.Text = TermDefinition.Instance.Consumption + TermDefinition.Instance.SP;
		PossessionCPLabel.Text = TermDefinition.Instance.Possession + TermDefinition.Instance.SP;
		
		useCoinType = COIN_TYPE.COIN_SP;	//デフォルトはスマイルポイント
		_currentUnionType = UNION_TYPE.UNION_NORMAL;
		
		// Registers OnTapCardCallBack, so tapping a card in the list opens its detail together
		// with the current material selection.
		_deckView.BeginDeckView(DeckView.DeckType.UNION, OnTapCardCallBack);
		_deckView.initializeCardList();

		_initialized = true;
	}

	/// <summary>
	/// カードタップ時コールバック
	/// </summary>
	/// <param name="cardId">タップされたカード</param>
	private void OnTapCardCallBack(int cardId) {
		// Passes the ids of every card currently used as material, so the detail view knows which
		// cards are selected; OnSellCardCallBack runs if the card is sold from there.
		var selectedCardIds = _deckView.GetCardIds(GetMaterialCards());
		_deckView.ShowCardDetailFromUnion(cardId, selectedCardIds, OnSellCardCallBack);
	}

	/// <summary>
	/// 売却時コールバック
	/// </summary>
	private void OnSellCardCallBack() {
		// The base slot is checked first, because removing a vanished base also clears every
		// material and leaves less for the following steps.
		UpdateDeck(deckStructBase, true);
		UpdateDeck(deckStructMaterial, false);
		// Removes a stacked card whose id no longer exists, at most one per call.
		RemoveMaterialStack();
		SetMaterialCardCount( GetMaterialCardsNum() );
		_deckView.UpdateCardList();
        // Limit-break feedback is recomputed because the base or the materials may have changed.
        LimitBreakFeedBack();
    }

    /// <summary>
    /// デッキが存在するかチェック 削除されていると 無いと出ます
    /// </summary>
    /// <param name="deckStructList"></param>
    /// <param name="isBase"></param>
    private void UpdateDeck( DeckView.DeckStruct[] deckStructList, bool isBase ) {
		// A slot is cleared when the id of the card it holds no longer resolves in the player's
		// card collection, for example after that card was sold.
		for (int i = 0; i < deckStructList.Length; i++) {
			var deck = deckStructList[i];
			var gameObject = deck.gameObject;
			// Empty slots are skipped.
			if (gameObject == null) continue;
			if (GameModel.Current.Card.Cards.GetById( _deckView.GetCardId( gameObject )) == null) {
				RemoveDeck( deck, isBase );
			}
		}
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	private void Update () {
		if( _initialized == false ) return;
		
		// Runs once for the single base slot; a card dragged out of it is either swapped with
		// another base slot or removed, and the base flag and navigation are refreshed.
		for (int i = 0; i < deckStructBase.Length; i++) {
			var deck = deckStructBase[i];

			if( _deckView.isDrop(deck) == true ){
				DropCardFromDeck( deckStructBase, i, true );
			}			
			_deckView.UpdatePosition(deck);

			// Refreshed every frame, so SetDeckNavigation sees a base removed by any path.
			this.isBaseCardSet = (deckStructBase[i].gameObject == null) ? false : true;
			// Runs every frame; when no base is set, it also empties the material stack.
			SetDeckNavigation ();
		}
		for (int i = 0; i < deckStructMaterial.Length; i++) {
			var deck = deckStructMaterial[i];

			// A card dragged out of the material slot is handled the same way as a base card, with
			// isBase false.
			if( _deckView.isDrop(deck) == true ){
				DropCardFromDeck( deckStructMaterial, i, false );
			}			
			_deckView.UpdatePosition(deck);
		}
		
		// A drop that started from the card list rather than from a slot is routed to
		// SetCardInDeck.
		if( _deckView.isDrop() == true ) {
			SetCardInDeck( _deckView.GetCardListDragCard() );
		}
		// The cost text is rebuilt every frame, so it follows balance and material changes without
		// explicit refresh calls.
		UpdateText();
	}
	
	/// <summary>
	/// テキスト更新
	/// </summary>
	private void UpdateText() {
		// Despite the variable name, this is the smile point balance, shown as the amount held.
		int resultCost = GameModel.Current.User.UserPoint.Sp;

		// With no base card, the consumption field shows a placeholder.
		ConsumptionCPNum.Text = "[#675B6B]---";
		PossessionCPNum.Text = "[#675B6B]" + resultCost;

		var baseCard = GetBaseCard();
		if ( baseCard != null)
		{
			int cardId = _deckView.GetCardId( baseCard );
			
			// Level-up cost is the base card's per-material cost times the material count; skill
			// union has a flat cost. A per-material cost of 200 with 3 materials gives 600.
			int cost = _currentUnionType == UNION_TYPE.UNION_NORMAL ?
				(GameModel.Current.Card.Cards.GetUnionLevelUpCost( cardId ) * GetMaterialCardsNum()) :
				GameModel.Current.User.UnionSkillCost;
			
			// The cost is drawn in the rare colour when it exceeds the balance, e.g. 600 against
			// 500 SP.
			string cpColor = resultCost < cost ? rareCardFontColor : "[#675B6B]";
			ConsumptionCPNum.Text = cpColor + cost;
		}
	}

	/// <summary>
	/// カードがデッキに入っているかチェック
	/// </summary>
	/// <param name="dragCardPrefab">ドラッグしているカード</param>
    public void SetCardInDeck( GameObject dragCardPrefab ) {
		int deckIndex;
		// Id of the dragged card, used by every rule below.
		int selectCardId = _deckView.GetCardId( dragCardPrefab );
		// Tests the base slot first; the material branch is tried only when the card was not
		// dropped over a base slot.
		if ( _deckView.isBehindDeck( dragCardPrefab, deckStructBase, out deckIndex ) == true) {
			
			// 素材専用カードはBaseに置けない仕様なのでここでリターン 
			bool isExclusive = GameModel.Current.Card.Cards.IsMaterialExclusiveCard( selectCardId );
			if ( isExclusive ) {
				WarningDialog( TermDefinition.Instance.NotBaseCardSetMessage );
			} else {
				// Placing a base replaces whatever base was there, and whether the list is sorted
				// by Recommend is forwarded to OverrideDeck.
				bool isSortRecommend = _deckView.GetSortOrder().Type == CardOrderType.Recommend;
				
				_deckView.OverrideDeck( dragCardPrefab, deckStructBase[ deckIndex ], isSortRecommend );
				_deckView.SetMasterCard( dragCardPrefab );

				// A new base may not fit the materials already chosen. Only the first listed
				// material id is checked for a limit-break mismatch against it, and on a mismatch
				// all materials are cleared.
				var materialCardIds = _deckView.GetCardIds( GetMaterialCards() );
				if (materialCardIds.Count() > 0 && IsMismatchedLimitBreakWithMaterialOnlyCard(selectCardId, materialCardIds.First())) {
					RemoveMaterialCards();
				}
			}
		} else if(GetBaseCard() != null && _deckView.isBehindDeck( dragCardPrefab, new Vector3[] { deckStructMaterial[0].targetPos + new Vector3( 30f, 0.0f, 0.0f )},
			out deckIndex, true) == true) {
			// Materials need a base, and the drop is hit-tested against one point 30 units right
			// of the material slot. Checks run in this order, and the first that fails shows its
			// warning and leaves the slots as they were: stack full, card in training, protected,
			// registered for duel, limit-break mismatch.
			if ( this.materialStack.Count >= this.materialStackSize - 1 ) {
				// 素材数が上限に達している
				WarningDialog( TermDefinition.Instance.CardUnionSetLimit + materialStackSize + TermDefinition.Instance.NumberOFCards );
			} else if ( GameModel.Current.Card.TroopQueue.CheckTraining ( selectCardId ) ) {
				// 派兵中のカードが含まれている
				WarningDialog( TermDefinition.Instance.CardUnionSetTraining );
			} else if ( GameModel.Current.Card.Cards.GetCardAndMaster(selectCardId).Card.ProtectFlg ) {
				//  保護カードが含まれている
				WarningDialog( TermDefinition.Instance.ProtectedCardWarningMessage );
			} else if ( GameModel.Current.Card.Cards.GetById( selectCardId ).RegistDuel ) {
				//  合成不可カードが含まれている
				WarningDialog( TermDefinition.Instance.DuelUnionCardErrorMessage );
			} else if ( IsMismatchedLimitBreakWithMaterialOnlyCard(_deckView.GetCardId(GetBaseCard()), selectCardId)) {
				// 限界突破専用素材カードの合成ベースカードが適合しない場合
				WarningDialog( TermDefinition.Instance.LimitBreakMismatchedMessage );
			} else {
				// 素材構造にセットする
				var deck = deckStructMaterial[ deckIndex ];
				// A card of rarity 4 or higher can only be the first material of a level-up union;
				// if the slot already holds a card, the new card is refused.
				var pair = GameModel.Current.Card.Cards.GetCardAndMaster (selectCardId);
				if (_currentUnionType == UNION_TYPE.UNION_NORMAL && deck.gameObject != null && pair.Master.Rarity >= 4) {
					WarningDialog( TermDefinition.Instance.UnionMultiLevelUpRarityWarningMessage );
				} else {
					// レベルアップ合成の場合は末尾にスタック
					if ( _currentUnionType == UNION_TYPE.UNION_NORMAL && deck.gameObject ) {
						PushMaterialStack( deck.gameObject );
						deck.gameObject = null;
					}
					_deckView.OverrideDeck( dragCardPrefab, deck );
					_deckView.SetMaterialCard( dragCardPrefab );
					
					// The label is refreshed from stack plus slot after the card is placed.
					SetMaterialCardCount( GetMaterialCardsNum() );
				}
			}			
		}

		// Ends the drag for every outcome, including refused drops, then refreshes the limit-break
		// display.
		_deckView.DragEnd();
        LimitBreakFeedBack();
    }

    /// <summary>
    /// 専用素材カードを基本合成したとき限界突破条件を満たさない場合、trueを返します。
    /// </summary>
    /// <param name="baseCardId">Cards.Instanceのカード情報のID</param>
    /// <param name="materialCardId">素材Instanceのカード情報のID</param>
    /// <returns></returns>
    private bool IsMismatchedLimitBreakWithMaterialOnlyCard(int baseCardId, int materialCardId)
    {
        // Only level-up union is checked, so in skill union this always returns false; UnionModel
        // compares the base card id with the material's master record.
        return _currentUnionType == UNION_TYPE.UNION_NORMAL && GameModel.Current.Card.Union.IsMismatchedLimitBreakWithMaterialOnlyCard(baseCardId, GameModel.Current.Card.Cards.GetCardAndMaster(materialCardId).Master);
    }

    /// <summary>
    /// カードがデッキから外れたかチェック
    /// </summary>
    /// <param name="deckStructList">	デッキ構造一覧</param>
    /// <param name="index">			インデックス位置</param>
    /// <param name="isBase">			デッキが合成元かどうか</param>
    private void DropCardFromDeck( DeckView.DeckStruct[] deckStructList, int index, bool isBase ) {
		int deckIndex;
		var deck = deckStructList[ index ];
		// A card dragged from a slot and dropped over another slot of the same list is swapped
		// with it; otherwise it leaves the slots.
		if (_deckView.isBehindDeck( deck.gameObject, deckStructList, out deckIndex ) == true) {
			//デッキの入れ替え作業
			_deckView.ChangeDeck( deckStructList, index, deckIndex, deck.gameObject.transform.position );
		} else {
			//デッキを外す作業
			RemoveDeck( deck, isBase );
		}
		_deckView.DragEnd();
	}
	
	/// <summary>
	/// カードデッキをリセットする
	/// </summary>
	/// <param name="deck">	デッキ</param>
	/// <param name="isBase">カードが合成元かどうか</param>
	private void RemoveDeck(DeckView.DeckStruct deck, bool isBase) {
		// Removing the base also discards every material, because materials only apply to a base.
		if (isBase) {
			this._deckView.RemoveMasterCard(deck.gameObject);
			
			// 合成元を外した場合は素材カードも解放する
			this.RemoveMaterialCards();
		} else {
			// SetMaterialCard and then RemoveMaterialCard are called on the same object, in that
			// order.
			_deckView.SetMaterialCard( deck.gameObject );
			_deckView.RemoveMaterialCard( deck.gameObject );
		}
		
		// After the slot is emptied, the top of the stack is moved into it, so the material slot
		// stays filled while stacked cards remain. For a removed base the stack was already
		// cleared, so this moves nothing.
		_deckView.RemoveCard( deck );
		PopMaterialStack( deck );
		SetMaterialCardCount( GetMaterialCardsNum() );
        LimitBreakFeedBack();
    }

    /// <summary>
    /// カードを強制的に解放してリセットをかける
    /// </summary>
    private void RemoveMaterialCards()
    {
		// Destroys the card in the material slot and every stacked card, then hides limit-break
		// feedback because no materials remain.
		DeckView.DeckStruct deck = this.deckStructMaterial[ 0 ];
		if ( deck != null ) {
			_deckView.DestroyCard( deck.gameObject );
		}
		ClearMaterialStack();
        LimitBreakHideFeedBack();
    }
	
	/// <summary>
	/// 素材Stackへの追加
	/// </summary>
	/// <param name="gameObject">ゲームオブジェクト</param>
	private void PushMaterialStack( GameObject gameObject ) {
		 // The card's child named Button is hidden while the card is stacked; PopMaterialStack
		 // shows it again when the card returns to the slot.
		 UIButton button = gameObject.transform.FindChild("Button").GetComponent<UIButton>();
        button.Hide(true);

		this.materialStack.Push( gameObject );
		// Positions are recomputed for the whole stack after every change.
		AdjustMaterialCardPosition(this.materialStack);
	}

	/// <summary>
	/// 素材Stackから画面から消えたカードを削除する。
	/// </summary>
	private void RemoveMaterialStack() {
		// 素材Stack数取得
		foreach (GameObject gameObject in this.materialStack) {
			// The loop stops after the first removal because the collection has been changed while
			// it is being enumerated; any further missing cards wait for a later call.
			if (GameModel.Current.Card.Cards.GetById(_deckView.GetCardId(gameObject)) == null) {
				this.materialStack.Remove(gameObject);
				_deckView.DestroyCard(gameObject);
				AdjustMaterialCardPosition(this.materialStack);
				break;
			}
		}
	}
	
	/// <summary>
	/// 素材Stackからの取り出し
	/// </summary>
	/// <param name="deck">	デッキ</param>
	/// <returns>Gameオブジェクトを返す</returns>
	private GameObject PopMaterialStack (DeckView.DeckStruct deck) {
		// Returns null and changes nothing when the stack is empty.
		GameObject gameObject = null;
		if ( this.materialStack.Count > 0 ) {
			gameObject = this.materialStack.Pop();
			UIButton button = gameObject.transform.FindChild("Button").GetComponent<UIButton>();
        	button.Hide(false);
			
			// Moves the popped card into the given slot at the material position, then sets its
			// thumbnail overlay to the enabled state.
			_deckView.ChangeDeckEx( gameObject, deck, deckPosMaterial );
			CardThumbnailView thumbnail = deck.gameObject.GetComponent<CardThumbnailView>();
           	thumbnail.SetOverlayColor(CardThumbnailView.OverlayStatus.ENABLE);
			AdjustMaterialCardPosition(this.materialStack);
		}

		return gameObject;
	}

	/// <summary>
	/// 素材Stackの位置調整
	/// </summary>
	/// <param name="materialStack">素材Stack</param>
	private void AdjustMaterialCardPosition(RemovableStack<GameObject> materialStack) {
		// Offsets follow the stack's enumeration order: the first card gets x+5 and z+1, the
		// second x+10 and z+2, and so on.
		float i = materialStackOffsetX;
		foreach (GameObject gameObject in materialStack) {
			gameObject.transform.position = new Vector3(this.deckPosMaterial.x + i, this.deckPosMaterial.y, this.deckPosMaterial.z + i * materialStackOffsetZ);
			i += materialStackOffsetX;
		}
	}

	/// <summary>
	/// 素材Stackのクリア
	/// </summary>
	private void ClearMaterialStack() {
		// Pops and destroys each stacked card until none remain.
		while ( this.materialStack.Count > 0 ) {
			var gameObject = this.materialStack.Pop();
			_deckView.DestroyCard( gameObject );
		}
	}
	
	/// <summary>
	/// 合成元と素材のカード数
	/// </summary>
	/// <returns>合成元と素材が1つづつ入っていたらtrue</returns>
	private bool isCardSet( ){
		// True only when both the base slot and the material slot hold a card; the stack is not
		// consulted.
		return GetBaseCard() != null && GetMaterialCard() != null;
	}

	/// <summary>
	/// 合成元取得
	/// </summary>
	/// <returns>ゲームオブジェクトを1つ</returns>
	private GameObject GetBaseCard( ){
		return deckStructBase[0].gameObject;
	}
	
	/// <summary>
	/// 素材リスト取得
	/// </summary>
	/// <returns>ゲームオブジェクを1つ</returns>
	private GameObject GetMaterialCard( ){
		return deckStructMaterial[0].gameObject;
	}

	/// <summary>
	/// 合成素材取得
	/// </summary>
	private IEnumerable<GameObject> GetMaterialCards() {
		// Stacked cards come first, in the reverse of their enumeration order, and the slot card
		// comes last; the slot entry is added even when it is null.
		var gameObjects = new List<GameObject>(this.materialStack.Reverse());
        gameObjects.Add( GetMaterialCard() );
        return gameObjects;
	}
	
	/// <summary>
	/// 素材の数を取得 スキル合成でもメソッドを使えるように変更
	/// </summary>
	/// <returns>素材の数</returns>
	private int GetMaterialCardsNum(){
		var result = 0;
		// An empty material slot means zero materials; otherwise the slot counts as one, so 2
		// stacked cards give 3.
		if ( GetMaterialCard() != null) {
			result = this.materialStack.Count + 1;
		}
		return result;
	}

	/// <summary>
	/// 合成させるカードに派兵中のカードが含まれているか
	/// </summary>
	/// <returns>true 含まれている</returns>
	private bool isInPossessionTroops() {
		var cardIds = _deckView.GetCardIds( GetMaterialCards() );
		// Returns true at the first material whose troop count is above zero.
		foreach (int cardId in cardIds) {
			var card = GameModel.Current.Card.Cards.GetById( cardId );
			if ( 0 < card.TroopCount ) {
				//派兵中のカードが含まれている
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 警告ダイアログ 
	/// </summary>
	/// <param name="message">	メッセージ</param>
	private void WarningDialog( string message ) {
		// Shows one OK button that only closes the dialog.
		GameModel.Current.ShowDialog( message,
		new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok,
			(string f) => { GameModel.Current.CloseDialog(); }
		));
	}

	#region button callbaks
	
	/// <summary>
	/// 戻るボタンが押された
	/// </summary>
	private void OnPressReturn( ref POINTER_INFO ptr )
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{	
			// With both a base and a material set, leaving asks first: accepting closes the dialog
			// and goes back, and declining stays on this screen.
			if (isCardSet()) {
				GameModel.Current.ShowDialog( TermDefinition.Instance.UnionSetCardWarningMessage,
					new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept,
							(string f) => {GameModel.Current.CloseDialog();
								GameModel.Current.SceneChanger.Back (); }),
					new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline,
							(string f) => {GameModel.Current.CloseDialog();}));
			} else {
				GameModel.Current.SceneChanger.Back ();
			}
		}
	}

	/// <summary>
	/// 履歴ボタンが押された
	/// </summary>
	private void OnPressHistory( ref POINTER_INFO ptr )
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameModel.Current.SceneChanger.Change("UnionHistory");
		}
	}

	/// <summary>
	/// 抽選ボタンが押された
	/// </summary>
	private void OnPressLot( ref POINTER_INFO ptr )
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameModel.Current.SceneChanger.Change("Lot");
		}
	}

	/// <summary>
	/// デッキボタンが押された
	/// </summary>
	private void OnPressDeck( ref POINTER_INFO ptr )
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameModel.Current.SceneChanger.Change("Deck", false, "AnimationScreen");
		}
	}

	/// <summary>
	/// ソートボタンが押された
	/// </summary>
    private void OnPressSortButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
        {
            _deckView.CreateSortDialog(null);
        }
    }

	/// <summary>
	/// 合成ボタンが押された
	/// </summary>
	private void OnPressUnion( ref POINTER_INFO ptr )
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			// Needs both a material and a base; isBaseCardSet is the per-frame copy of the base
			// check.
			if ( isCardSet() == false || isBaseCardSet == false ) {
				GameModel.Current.ShowDialog( TermDefinition.Instance.UnionCardNotSetWarningMessage, new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, (string f) => {GameModel.Current.CloseDialog();}));
				return;
			}

			var sp = GameModel.Current.User.UserPoint.Sp;
			var cardId = _deckView.GetCardId( GetBaseCard() );
			// Uses the same cost rule as UpdateText.
			var cost = _currentUnionType == UNION_TYPE.UNION_NORMAL ?
				(GameModel.Current.Card.Cards.GetUnionLevelUpCost (cardId) * GetMaterialCardsNum ()) :
				GameModel.Current.User.UnionSkillCost;
			
			var cardIds = _deckView.GetCardIds( GetMaterialCards() );
			// Names are captured now, so the confirmation and result dialogs list the materials as
			// they were when union was pressed.
			this.SetMaterialCardsNameList( cardIds );
			
			// Only level-up union is blocked here; a skill union's balance is checked later in
			// CapitalCheckAddUnionDialogWindow, once the coin type is chosen. With 500 SP and a
			// cost of 600, the result is -100 and the shortfall dialog appears.
			if ( _currentUnionType == UNION_TYPE.UNION_NORMAL && sp - cost < 0 ) {
				GameModel.Current.ShowDialog( TermDefinition.Instance.PointIsNotEnough + "\n"
						+ rareCardFontColor + string.Format( TermDefinition.Instance.NecessaryPoint,
																	cost,
																	sp ),
						new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok,
															(string f) => {GameModel.Current.CloseDialog();}));
			} else {
				StartUnion();
			}
		}
	}

	/// <summary>
	/// レベルアップ合成ボタン
	/// </summary>
	private void OnPressUnionLvUp( ref POINTER_INFO ptr )
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			_currentUnionType = UNION_TYPE.UNION_NORMAL;	//通常合成にリセット
			RemoveMaterialCards();	//素材カードを削除する
			levelUpDeck.SetActiveRecursively( true );		//通常合成に切り替える
			addSkillDeck.SetActiveRecursively( false );		//スキル合成のデッキ非表示

            // The count label and limit-break feedback are reset because the materials were just
            // removed.
            SetMaterialCardCount(0);
            LimitBreakHideFeedBack();
        }
	}

	/// <summary>
	/// スキル追加合成ボタン
	/// </summary>
	private void OnPressUnionAdd( ref POINTER_INFO ptr )
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			_currentUnionType = UNION_TYPE.UNION_ADD;		//スキル合成に設定
			RemoveMaterialCards();		//素材カードを削除する
			levelUpDeck.SetActiveRecursively( false );		//通常合成のデッキ非表示
			addSkillDeck.SetActiveRecursively( true );		//スキル合成に切り替える

            SetMaterialCardCount(0);
            LimitBreakHideFeedBack();
        }
	}
	#endregion
	
    /// <summary>
    /// ナビゲーション更新
    /// </summary>
    private void SetDeckNavigation()
    {
		bool isNormalUnion = _currentUnionType == UNION_TYPE.UNION_NORMAL ? true : false;
		
        // ナビゲーション
		SpriteText spriteText = navigationBalloon.GetComponentInChildren<SpriteText>();
		// Without a base, the stack is emptied without destroying its objects and the count is
		// reset, every frame, and the balloon points at the base slot.
		if ( isBaseCardSet == false ) {
			//合成元が抜けたらリセットをかける
			materialStack.Clear();
			SetMaterialCardCount( 0 );
		    navigationBalloon.SetActiveRecursively( true );
			if (spriteText) {
				spriteText.Text = TermDefinition.Instance.DragHereToBaseCard;
			}
			navigationBalloon.transform.localPosition = deckPosBase + navigationOffset;
		} else {
			// Only the deck for the current mode is activated here; the other deck is not
			// deactivated.
			if ( isNormalUnion )
             {
				levelUpDeck.SetActiveRecursively( true );
			} else {
				addSkillDeck.SetActiveRecursively( true );
			}
			
			// The balloon points at the material slot only while no material is set.
			bool cardNumCheck = GetMaterialCardsNum() > 0;
			
			navigationBalloon.SetActiveRecursively( !cardNumCheck );
			if (!cardNumCheck) {
				navigationBalloon.transform.localPosition = deckPosMaterial + navigationOffset;
				if (spriteText) {
					spriteText.Text = TermDefinition.Instance.DragHereToMaterialCard;
				}
			}
		}
    }

	/// <summary>
	/// 合成開始
	/// </summary>
	private void StartUnion() {
		// Level-up goes straight to its confirmation window; skill union first asks which skill to
		// learn.
		if ( _currentUnionType == UNION_TYPE.UNION_NORMAL ) {
			//通常合成
			ExecNormalUnionDialogWindow();
			return;
		}
		//スキル合成
		SelectSkillDialogWindow();
	}
	
	/// <summary>
	/// スキル選択作業
	/// </summary>
	private void SelectSkillDialogWindow() {
		var baseCardId = _deckView.GetCardId( GetBaseCard() );
		var materialCardId = _deckView.GetCardId( GetMaterialCard() );	// スキル合成時は素材一枚だけなので
		var cardModel = GameModel.Current.Card;
		// The base's current skill count decides the path: with fewer than 3 skills the odds are
		// requested, and otherwise a maximum-reached dialog is shown.
		var skillNum = GameModel.Current.Card.Cards.GetById(baseCardId).Skill.Count;

		if (skillNum < 3) {
			// The response lists learnable skills with their probabilities; one button is built
			// per skill, labelled with the skill name, and the probability is given followed by a
			// percent sign.
			cardModel.Cards.GetOddsAddSkill(baseCardId, materialCardId, (GetOddsAddSkillResponse res) => {
				var skillSelectDialogWindowButtons = new List<SkillSelectDialogWindow.ButtonStruct>();
				var addSkill = res.Skill;
				for (var i = 0; i < addSkill.Count; i++) {
					var skillMst = cardModel.Cards.GetSkillMaster(addSkill[i].SkillId);
					// Locals declared inside the loop body are fresh each iteration, so each
					// button's lambda passes its own skill and odds to the payment dialog.
					var tmpAddSkill = addSkill[i];
					skillSelectDialogWindowButtons.Add(new SkillSelectDialogWindow.ButtonStruct( skillMst.SkillName, () => {
						PaymentAddUnionDialogWindow( baseCardId, materialCardId, skillMst, tmpAddSkill);
					}, skillMst, tmpAddSkill.Probability + "%"));
				}

				var skillSelectDialog = skillSelectDailogGameObject.GetComponent<SkillSelectDialogWindow>();
				skillSelectDialog.SetDialogData(TermDefinition.Instance.UnionSelectTheSkillMessage, skillSelectDialogWindowButtons.ToArray(),
					new SkillSelectDialogWindow.ButtonStruct( TermDefinition.Instance.Close, () => {
						// ダイアログ消したかったらここに
						uiPanelManager.Dismiss();
					}));

				// The dialog is brought in only inside the response callback, after the buttons
				// are built.
				uiPanelManager.BringIn( this.uiSkillSelectDialogPanel );
			});
		} else {
			GameModel.Current.ShowDialog( TermDefinition.Instance.CannotUnionSkillsNumMax, new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Ok, (string f) => {GameModel.Current.CloseDialog();}));
		}
	}
	
	/// <summary>
	/// 支払い選択ダイアログ スキル選択時呼ばれます
	/// </summary>
	/// <param name="baseCardId">		mGameModelのMyCollectionID</param>
	/// <param name="materialCardId">	mGameModelのMyCollectionID</param>
	/// <param name="skillMst">			自身が選択したスキル情報</param>
	/// <param name="addSkill">			他リソースも必要になる時に使用する(確率が一個しかない)</param>
	private void PaymentAddUnionDialogWindow( int baseCardId, int materialCardId, SkillMaster skillMst, AddSkill addSkill ) {
		PaymentDialogWindow paymentdialogview = paymentDailogGameObject.GetComponent<PaymentDialogWindow>();
		// Both buttons are re-enabled each time this window is opened, including when the
		// confirmation's Back button reopens it.
		paymentdialogview.SetExecButtonEnable(true);	// ボタンの有効
		paymentdialogview.SetPaymentButtuonEnable(true);	// ボタンの有効
		
		ChargeItemMaster chargeSkill
				= GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_LEARN_SKILL);
		
		// カードチェック
		CommonDialogWindow.ButtonStruct cpDialog = null;
		// The CP button is built only when the learn-skill charge item exists and is on sale;
		// otherwise null is passed in its place.
		if ( chargeSkill != null) {
			if ( chargeSkill.IsSold == true )	//現在量り売りしているかどうかの判定
			{
				cpDialog =	new CommonDialogWindow.ButtonStruct(
						TermDefinition.Instance.UnionPointSelectionPayment,
						(string f) => {
							useCoinType = COIN_TYPE.COIN_CP;	//クレジット
							CapitalCheckAddUnionDialogWindow( baseCardId, materialCardId, skillMst, addSkill);
						});
			}
		}
		
		// Each pay button stores its coin type before the balance check, and Back returns to the
		// skill selection panel.
		paymentdialogview.SetDialogData(baseCardId, materialCardId, skillMst, addSkill,
			new CommonDialogWindow.ButtonStruct(
				TermDefinition.Instance.UnionPointSelectionSP,
				(string f) => {
					useCoinType = COIN_TYPE.COIN_SP;	//スマイルポイント
					CapitalCheckAddUnionDialogWindow( baseCardId, materialCardId, skillMst, addSkill);
				}),
			cpDialog,
			new CommonDialogWindow.ButtonStruct(
				TermDefinition.Instance.Back,
						(string f) => {uiPanelManager.BringIn( uiSkillSelectDialogPanel );}));
		
		uiPanelManager.BringIn( this.uiPaymentDialogPanel );
	}
	
	/// <summary>
	/// カードの能力ランクの高さを判定する
	/// </summary>
	/// <param name="cardId">調べたいカードid</param>
	/// <returns>高いならtrueを</returns>
	public bool CheckHighAbilityRank( int cardId ) {
		// Ranks of 5 or more count as high; a card whose ability master is missing counts as not
		// high.
		var criteriaRank = 5;
		var pair = GameModel.Current.Card.Cards.GetCardAndMaster (cardId);
		var abilityMaster = GameModel.Current.Master.GetAbilityMaster (pair.Card.AbilityId);
		if ( abilityMaster != null && criteriaRank <= abilityMaster.AbilityRank) {
			//能力ランクが基準以上の時
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// レベルアップ合成ウィンドウ(通常合成・強化育成)
	/// </summary>
	private void ExecNormalUnionDialogWindow()
	{
		var cardId = _deckView.GetCardId( GetBaseCard() );
		var cardIds = _deckView.GetCardIds( GetMaterialCards() );
		var cardModel = GameModel.Current.Card;
		var pair = GameModel.Current.Card.Cards.GetCardAndMaster (cardId);
		
		string warningMessage = string.Empty;
		
		// Warnings accumulate: a rare material or a CheckUnion hit adds one line, and reaching the
		// parameter limit appends a second message.
		if ( cardModel.CheckRarity( cardIds, RarityLevel.Rare) || cardModel.CheckUnion( cardIds ) ) {	
			warningMessage = TermDefinition.Instance.UnionRarityLevelWarningMessage + "\n";
		}
		
		if ( GameModel.Current.Card.CheckLimitParameter( cardId ) ) {
			// この数値に合成すると最大値になります。
			warningMessage +=  TermDefinition.Instance.UnionMultiLevelUpMaxParameterWarningMessage;
		}

		GeneralUnionWindow generalUnionWindow = unionWindowGameObject.GetComponent<GeneralUnionWindow>();
		UIBistateInteractivePanel uiPanel = unionWindowGameObject.GetComponent<UIBistateInteractivePanel>();
		uiPanelManager.BringIn (uiPanel);
		// ExecNormalUnion is handed to the window as its execute callback.
		generalUnionWindow.ShowDialog (cardId, cardIds, warningMessage, ExecNormalUnion);
		// The snapshot is taken here, before any request is sent, so the result dialog can compare
		// before and after.
		this.beforeCard = pair.Card;	// ダイアログ終了した時に条件判断してその後に書き換える
	}

    /// <summary>
    /// スキル追加合成ウィンドウ
    /// </summary>
    /// <param name="baseCardId">		合成元カードid</param>
    /// <param name="materialCardId">	合成素材カードid</param>
    /// <param name="skillMst">			選択したスキル</param>
    /// <param name="addSkill">			選択したスキルの確立情報群</param>
    private void CapitalCheckAddUnionDialogWindow( int baseCardId, int materialCardId, SkillMaster skillMst, AddSkill addSkill) {
		int cost;
		int resultCost;
		string messageSub;
		
		// コインタイプでコストを変更する
		if ( useCoinType == COIN_TYPE.COIN_CP) {
			ChargeItemMaster chargeSkill = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_LEARN_SKILL);
			cost = chargeSkill.Price;
			resultCost = GameModel.Current.User.UserPoint.Cp;
			messageSub = TermDefinition.Instance.NecessaryCPoint;
		} else {
			cost = GameModel.Current.User.UnionSkillCost;
			resultCost = GameModel.Current.User.UserPoint.Sp;
			messageSub = TermDefinition.Instance.NecessaryPoint;
		}
		
		// When points are short, CP opens the shop's not-enough-CP popup and SP shows the needed
		// and held amounts; either way the flow stops here.
		if (resultCost < cost) {
			if (useCoinType == COIN_TYPE.COIN_CP) {
				GameModel.Current.ShopNotEnoughCPPopup(cost);
			} else {
			
				GameModel.Current.ShowDialog( TermDefinition.Instance.PointIsNotEnough + "\n"
						+ rareCardFontColor + string.Format( messageSub,
															cost,
															resultCost ),
						new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok,
															(string f) => {GameModel.Current.CloseDialog();}));
			}
			return;
		}
		ConfirmAddUnionDialogWindow( baseCardId, materialCardId, skillMst, addSkill);
	}

    /// <summary>
    /// 選択確認ダイアログ
    /// </summary>
    /// <param name="baseCardId">		合成元カードid</param>
    /// <param name="materialCardId">	合成素材カードid</param>
    /// <param name="skillMst">			選択したスキル</param>
    /// <param name="addSkill">			選択したスキルの確立情報群</param>
    private void ConfirmAddUnionDialogWindow( int baseCardId, int materialCardId, SkillMaster skillMst, AddSkill addSkill) {
		string overrideMessage = string.Empty;
		string priceMessage = string.Empty;
		// コインタイプで使用金額を変更する
		if ( useCoinType == COIN_TYPE.COIN_CP) {
			// CP shows the boosted probability from GetPaymentProbability; SP shows the plain one.
			double paymentProbability = GetPaymentProbability( addSkill.Probability );
			var chargeSkill = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_LEARN_SKILL);
			overrideMessage = string.Format( TermDefinition.Instance.UnionAddSkillCPChance, paymentProbability );
			priceMessage = string.Format( TermDefinition.Instance.NecessaryCPoint, chargeSkill.Price, GameModel.Current.User.UserPoint.Cp );
		} else {
			// コインタイプで使用金額を変更する
			overrideMessage = string.Format( TermDefinition.Instance.UnionAddSkillSPChance, addSkill.Probability );
			priceMessage = string.Format( TermDefinition.Instance.NecessaryPoint, GameModel.Current.User.UnionSkillCost, GameModel.Current.User.UserPoint.Sp );	//１スキルのみ
		}
		
		// Material names come from the list filled when union was pressed, with no suffix.
		string message = TermDefinition.Instance.UseAsMaterial + GetMaterialCardNameList( string.Empty );
		message += string.Format( TermDefinition.Instance.UnionAddSkillStartChallenge,
			skillMst.SkillName);
		
		GameModel.Current.ShowDialog( message
				+ "\n\n"
				+ overrideMessage
				+ "\n\n"
				+ rareCardFontColor + priceMessage,
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Submit,
					(string f) => {
						// Submit closes this dialog and the managed panels, then shows the union
						// warning window with ExecAddUnion for the chosen skill id as its
						// callback.
						GameModel.Current.CloseDialog();
						// ダイアログ消したかったらここに
						uiPanelManager.Dismiss();
						UnionWarningWindow unionWarningWindow = unionWarningObject.GetComponent<UnionWarningWindow>();
						unionWarningWindow.ShowDialog(baseCardId, new int[] { materialCardId }, () => ExecAddUnion(skillMst.SkillId));
					}), new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Back, (string f) => {
						GameModel.Current.CloseDialog();
						//戻る場合はもう一度選択できるように
						PaymentAddUnionDialogWindow( baseCardId, materialCardId, skillMst, addSkill );
					})
		);
	}

	/// <summary>
	/// 通常合成実行
	/// </summary>
	private void ExecNormalUnion()
	{
		var baseCardId = _deckView.GetCardId( GetBaseCard() );
		var materialCardIds = _deckView.GetCardIds( GetMaterialCards() );
		// The charge flag reflects whatever coin type was last stored in useCoinType.
		bool isCharge = useCoinType == COIN_TYPE.COIN_CP;
		var cardModel = GameModel.Current.Card;
		
		var unionAnimationView = unionAnimationPanel.GetComponent<UnionAnimationView>();
		uiPanelManager.BringIn (unionAnimationPanel.GetComponent<UIBistateInteractivePanel>());
		// The animation panel is shown and given the ids before the request is sent.
		unionAnimationView.SetData(baseCardId, materialCardIds);
		
		// On success, the animation starts and the result dialog appears only when the progress
		// callback fires, while materials are destroyed and the list refreshed at once without
		// waiting. On error, the progress bar is destroyed and the panels are dismissed.
		cardModel.Cards.UnionLevelUp( baseCardId, materialCardIds, isCharge ).OnComplete( (t) => {
			if ( t.Error == null ) {
				var unionResult = t.Result;
				unionAnimationView.StartAnimation();
				unionAnimationView.StartProgress(unionResult.Card, () => {
					uiPanelManager.Dismiss();
					CompleteAddUnionNormalDialog( unionResult );
				});
				RemoveMaterialCards();
				_deckView.UpdateCardList();
			} else {
				unionAnimationView.DestroyProgressBar();
				uiPanelManager.Dismiss();
			}
		});
	}
	
	/// <summary>
	/// スキル追加合成実行
	/// </summary>
	/// <param name="skillNo">リクエストに使えるようにスキルidを加える</param>
	private void ExecAddUnion(int skillNo)
	{
		var baseCardId = _deckView.GetCardId( GetBaseCard() );
		var materialCardId = _deckView.GetCardId( GetMaterialCard() );
		int skillId = skillNo;
		bool isCharge = useCoinType == COIN_TYPE.COIN_CP;
		var cardModel = GameModel.Current.Card;
		
		// The response callback shows the result with the skill name looked up by id, then clears
		// the materials and refreshes the list.
		cardModel.Cards.UnionAddSkill( baseCardId, materialCardId, skillId, isCharge,
			(UnionAddSkillResponse res) => {
				CompleteAddUnionSkillDialog( res, cardModel.Cards.GetSkillMaster(skillId).SkillName);
				RemoveMaterialCards();
				_deckView.UpdateCardList();
		});
	}
	
	/// <summary>
	/// 合成完了メッセージを取得
	/// </summary>
	/// <param name="resulttype">合成結果</param>
	/// <returns>変換されたメッセージを渡す</returns>
	private string GetCompleteMessage(CardSet.UnionResultType resulttype) {
		//Failure(0): 失敗
		//Success(1): 成功
		//GreatSuccess(2): 大成功
		
		string midlleMessage = string.Empty;
		
		// A result type not listed adds no text, leaving only the trailing normal colour.
		switch (resulttype) {
		case CardSet.UnionResultType.Failure:
			midlleMessage += TermDefinition.Instance.UnionFailureMessage;
			break;
		case CardSet.UnionResultType.Success:
			midlleMessage += TermDefinition.Instance.UnionSuccessMessage;
			break;
		case CardSet.UnionResultType.GreatSuccess:
			midlleMessage += TermDefinition.Instance.UnionGreatSuccessMessage;
			break;
		}
		
		// The normal colour is appended, so anything concatenated after the result text starts in
		// the normal colour.
		return midlleMessage + normalFontColor;
	}
	
	/// <summary>
	/// 合成完了メッセージダイアログ(スキル追加合成)
	/// </summary>
	/// <param name="res">	合成結果</param>
	/// <param name="skillName">スキル名</param>
	private void CompleteAddUnionSkillDialog( UnionAddSkillResponse res, string skillName )
	{
		// The numeric result type is cast to UnionResultType; the message is the result line, then
		// the bracketed skill name, then the outcome text.
		string message = GetCompleteMessage((CardSet.UnionResultType)res.ResultType ) +"\n";
		message += " [" + skillName + "] ";
		//Failure(0): 失敗
		//Success(1): 成功
		//GreatSuccess(2): 大成功
		switch( (CardSet.UnionResultType)res.ResultType ) {
		case CardSet.UnionResultType.Failure:
			//習得失敗！ 習得ならず・・・
			message += TermDefinition.Instance.UnionAddSkillFailureMessage;
			break;
		case CardSet.UnionResultType.Success:
			//習得成功！ ～を取得することができました！
			message += TermDefinition.Instance.UnionAddSkillSuccessMessage;
			break;
		case CardSet.UnionResultType.GreatSuccess:
			//おめでとうございます！ ～を取得することができました！(ランクアップしました！)
			message += TermDefinition.Instance.UnionAddSkillGreatSuccessMessage;
			break;
		}

		// カード名を連結してメッセージに変更
		string materialCardsNames = GetMaterialCardNameList( TermDefinition.Instance.WasDeleted );

		GameModel.Current.ShowDialog( message + "\n" + materialCardsNames + "\n" + res.HelpMessage,
				new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok,
				(string f) => {
					GameModel.Current.CloseDialog();
				}));
		
		_deckView.UpdateDeckView();
	}

	/// <summary>
	/// 合成完了メッセージダイアログ(レベルアップ合成)
	/// </summary>
	/// <param name="res"></param>
	private void CompleteAddUnionNormalDialog( UnionLevelUpResponse res ) {
		//合成前と合成後のステータスを見比べる
		//スキルも同様に
		
		var cardModel = GameModel.Current.Card.Cards;
		// Looks up the card's state after the union by the id in the response.
		var pair = cardModel.GetCardAndMaster(res.Card.CardId);
        List<SkillAfterUnionDetail> skilldetail = new List<SkillAfterUnionDetail>();
		// Skills are compared by index, so this relies on the updated card having at least as many
		// skills as the snapshot, in the same order. Each entry holds the 1-based slot, experience
		// gained and level before and after; exp going from 120 to 150 gives 30.
		for (var i = 0; i < this.beforeCard.Skill.Count; i++) {
			// 合成前
			var beforeSkill = this.beforeCard.Skill[i];
			// 合成後
			var afterSkill = pair.Card.Skill[i];
			
			var name = FennoRo.Models.GameModel.Current.Card.Cards.GetSkillMaster (beforeSkill.SkillId).SkillName;
			var exp = (afterSkill.SkillExp - beforeSkill.SkillExp);
			skilldetail.Add (new SkillAfterUnionDetail (
				name, (i + 1), exp, beforeSkill.SkillLevel, afterSkill.SkillLevel));
		}

        // Seven base stats, each with the updated card's display name, the snapshot value and the
        // current value.
        List<StatusAfterUnionDetail> status = new List<StatusAfterUnionDetail>();
        status.Add(new StatusAfterUnionDetail(
			pair.Card.CombatPowerName, this.beforeCard.BaseCombatPower, pair.Card.BaseCombatPower));
		status.Add(new StatusAfterUnionDetail(
			pair.Card.MaxHpName, this.beforeCard.BaseMaxHp, pair.Card.BaseMaxHp));
		status.Add(new StatusAfterUnionDetail(
			pair.Card.MaxMpName, this.beforeCard.BaseMaxMp, pair.Card.BaseMaxMp));
		status.Add(new StatusAfterUnionDetail(
			pair.Card.AttackName, this.beforeCard.BaseAttack, pair.Card.BaseAttack));
		status.Add(new StatusAfterUnionDetail(
			pair.Card.SpeedName, this.beforeCard.BaseSpeed, pair.Card.BaseSpeed));
		status.Add(new StatusAfterUnionDetail(
			pair.Card.MoveName, this.beforeCard.BaseMove, pair.Card.BaseMove));
		status.Add(new StatusAfterUnionDetail(
			pair.Card.DestroyName, this.beforeCard.BaseDestroy, pair.Card.BaseDestroy));

		string message = string.Format(TermDefinition.Instance.UnionLevelUpCardStatusMessage, pair.Master.CharacterName);


		UnionResultWindow unionResultWindow = unionResultWindowGameObject.GetComponent<UnionResultWindow>();
		UIBistateInteractivePanel uiPanel = unionResultWindowGameObject.GetComponent<UIBistateInteractivePanel>();

		uiPanelManager.BringIn(uiPanel);
		// Material masters captured when union was pressed are passed along.
		unionResultWindow.ShowDialog(pair.Card.CardId, res.HelpMessage, materialCardMasterLists, skilldetail, status, message);
		
									_deckView.UpdateDeckView();
		// Materials were already removed when the request succeeded, so the count label is reset
		// to 0.
		SetMaterialCardCount(0);
	}
	
	/// <summary>
	/// 比較フォーマット
	/// </summary>
	private string StatusFormat(string name, double before, double after, bool isDouble) {
		// Builds a format of the name, the before value, the normal colour, the arrow term, the
		// after value, the normal colour and the gain in parentheses with a plus sign, using f1
		// when isDouble and f0 otherwise. Move going from 4 to 4.5 with isDouble gives 4.0, the
		// arrow, 4.5 and (+0.5).
		var exp = (after - before);
		var formatdouble = isDouble ? "f1" : "f0";
		var format = "{1:" + formatdouble + "}";
		var format2 = "{2:" + formatdouble + "}";
		var formatFixed = "(+{3:" + formatdouble + "})";

		// fontcolorを与えよう！
		format += normalFontColor;
		format2 += normalFontColor;
		// The s specifier on the name has no effect because strings are not formattable; only the
		// numbers use f0 or f1.
		string statusFormat = "{0:s}  " + format + TermDefinition.Instance.RightArrow + format2 + formatFixed + "\n";
		
		var message = string.Format(statusFormat, name, before, after, exp);

		return message;
	}
	
	/// <summary>
	/// 合成結果のダイアログを表示(基本合成)
	/// </summary>
	/// <param name="pair">カード一式</param>
	private void CompleteNormalUnionDetailDialog( CardMasterPair pair )
	{
		var message = string.Format(TermDefinition.Instance.UnionLevelUpCardStatusMessage, pair.Master.CharacterName) + "\n";
		
		var statusMessage = string.Empty;
		
		// Only combat power uses the base stat; the others compare current values, and only Move
		// is shown with one decimal.
		statusMessage += StatusFormat(pair.Card.CombatPowerName, this.beforeCard.BaseCombatPower, pair.Card.BaseCombatPower, false);
		statusMessage += StatusFormat(pair.Card.MaxHpName, this.beforeCard.MaxHp, pair.Card.MaxHp, false);
		statusMessage += StatusFormat(pair.Card.MaxMpName, this.beforeCard.MaxMp, pair.Card.MaxMp, false);
		statusMessage += StatusFormat(pair.Card.AttackName, this.beforeCard.Attack, pair.Card.Attack, false);
		statusMessage += StatusFormat(pair.Card.SpeedName, this.beforeCard.Speed, pair.Card.Speed, false);
		statusMessage += StatusFormat(pair.Card.MoveName, this.beforeCard.Move, pair.Card.Move, true);
		statusMessage += StatusFormat(pair.Card.DestroyName, this.beforeCard.Destroy, pair.Card.Destroy, false);


		// スキルの取得
		var skillMessage = string.Empty;
		for (int i = 0; i < this.beforeCard.Skill.Count; i++) {
			var beforeSkill = this.beforeCard.Skill[i];
			var afterSkill = pair.Card.Skill[i];

			// A skill whose level changed shows the old level, the arrow and the new level, and
			// its whole line is in the rare colour; otherwise only the new level is shown. Level 2
			// to 3 with exp 40 to 90 shows Exp +50 and Lv. 2, arrow, 3.
			var isRarityUp = !(afterSkill.SkillLevel == beforeSkill.SkillLevel);

			string tempMessage = string.Empty;
			tempMessage += GameModel.Current.Card.Cards.GetSkillMaster(beforeSkill.SkillId).SkillName;
			tempMessage += "  Exp +" + (afterSkill.SkillExp - beforeSkill.SkillExp);
			tempMessage += "  Lv. ";
			if (isRarityUp)
			{
				tempMessage += beforeSkill.SkillLevel + TermDefinition.Instance.RightArrow;
			}

			tempMessage += afterSkill.SkillLevel;
			
			if ( isRarityUp ) {
				// レアリティが上がった場合
				skillMessage += rareCardFontColor + tempMessage + normalFontColor;
			} else {
				// 何も無い場合
				skillMessage += tempMessage;
			}

			skillMessage += "\n";
		}
		
		GameModel.Current.ShowDialog( message + "\n" + statusMessage + "\n" + skillMessage,
				new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok,
				(string f) => {
					GameModel.Current.CloseDialog();
				}));

		_deckView.UpdateDeckView();
	}

	/// <summary>
	/// 合成するカードを名前と派兵数で取得する
	/// </summary>
	/// <param name="materialCardIds">	素材となるカードid</param>
	/// <returns>表示する文章</returns>
	private string GetMaterialCardsNameAndTroopList (IEnumerable<int> materialCardIds)
	{
		var result = string.Empty;

		foreach( int materialCardId in materialCardIds ) {
			var pair = GameModel.Current.Card.Cards.GetCardAndMaster( materialCardId );
			
			// Lists only cards on troop duty, one line each with name and troop count; rarity 3
			// and above is coloured.
			if ( pair.Card.TroopCount > 0 ) {
				string name = pair.Master.CharacterName;
				
				if( pair.Master.Rarity >= 3) {
					name = rareCardFontColor + name + normalFontColor;
				}
				result += "[" + name + "] " + pair.Card.TroopCount + TermDefinition.Instance.CardTroopCount + "\n";
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// 名前リストから文字列を取得する
	/// </summary>
	/// <param name="str">	最後に文字列以外に追加する文章</param>
	/// <returns>合成する</returns>
	private string GetMaterialCardNameList (string str)
	{
		var result = string.Empty;
		
		foreach( string str2 in materialCardsName ) {
			// Each name becomes one line, bracketed and followed by the suffix; with no names the
			// result is empty.
			result += "[" + str2 + "] " + str + "\n";
		}
		
		return result;
	}
	
	/// <summary>
	/// 合成素材名前リストの設定
	/// </summary>
	/// <param name="materialCardIds">素材カードid群</param>
	private void SetMaterialCardsNameList( IEnumerable<int> materialCardIds) {
		// Both lists are cleared first, so they hold exactly the materials of the latest union
		// press, in the same order.
		materialCardsName.Clear();
		materialCardMasterLists.Clear();
		foreach (int materialcardid in materialCardIds) {
			
			var pair = GameModel.Current.Card.Cards.GetCardAndMaster(materialcardid);
			
			string name = pair.Master.CharacterName;
			
			// Names of rarity 3 and above are wrapped in the rare colour and switched back to the
			// normal colour after.
			if( 3 <= pair.Master.Rarity ) {
				name = rareCardFontColor + name + normalFontColor;
			}
			
			materialCardsName.Add( name );
			materialCardMasterLists.Add( pair.Master );			
		}
	}

	/// <summary>
	/// クレジットだと同意が必要なので、中でプラスされる確率を返す
	/// </summary>
	/// <param name="probability">合成確率</param>
	/// <returns>クレジットだとcharge確率値が追加された通常確率がプラスされた同意合成確率に変換</returns>
	public double GetPaymentProbability( double probability ) {
		// Adds UnionProbabilityCharge percent of the probability to itself: 30 with a charge of 50
		// gives 30 + 15 = 45.
		return probability + probability * GameModel.Current.User.UnionProbabilityCharge * .01;
	}

	/// <summary>
	/// 素材数の表示
	/// </summary>
	/// <param name="num">	素材数</param>
	private void SetMaterialCardCount( int num ) {
		// Shows the given count over the constant maximum, e.g. the Material term followed by
		// 3/10.
		materialCardNumText.Text = TermDefinition.Instance.Material + " " + num + "/" + MaxMaterialCards;
	}

    /// <summary>
    /// 限界突破バフ表示切替
    /// </summary>
    private void LimitBreakFeedBack()
    {
        var baseCard = this.GetBaseCard();
        // Feedback applies only to level-up union with a base set; otherwise both indicators are
        // hidden.
        if (_currentUnionType == UNION_TYPE.UNION_NORMAL && baseCard != null)
        {
            var baseCardId = _deckView.GetCardId(baseCard);
            var materialCardIds = _deckView.GetCardIds(this.GetMaterialCards());
            // First asks whether the chosen materials trigger a limit break for this base, then
            // whether the resulting limit break is possible.
            var isSelectBaseCardSeriesLimitBreaked = GameModel.Current.Card.Union.CheckLimitBreak(baseCardId, materialCardIds, false);
            var isLimitParameterFull = GameModel.Current.Card.Union.IsLimitBreakMaxValid(baseCardId, materialCardIds) == UnionModel.LimitBreakability.Possible;

            // Both indicators are hidden before one is shown again. A possible limit break shows
            // the label, an impossible one shows the balloon with the invalid message in the rare
            // colour, and no limit break shows neither.
            LimitBreakHideFeedBack();
            if (isSelectBaseCardSeriesLimitBreaked)
            {
                if (isLimitParameterFull)
                {
                    limitBreakLabel.SetActiveRecursively(true);
                }
                else
                {
                    limitBreakBalloon.SetActiveRecursively(true);
                    SpriteText feedBackBallonText = limitBreakBalloon.GetComponentInChildren<SpriteText>();
                    if(feedBackBallonText != null)
                    {
                        feedBackBallonText.Text = rareCardFontColor + TermDefinition.Instance.LimitBreakInvalidMessage;
                    }
                }
            }
        }
        else
        {
            LimitBreakHideFeedBack();
        }
    }
    /// <summary>
    /// Called wherever the materials are cleared or the union mode changes.
    /// </summary>
    private void LimitBreakHideFeedBack()
    {
        limitBreakLabel.SetActiveRecursively(false);  //限界突破の文字
        limitBreakBalloon.SetActiveRecursively(false); //無効吹き出し
    }
}
