/*
 * Shows one card's detail popup: its stats, skills, illustration, resistance chart, production
 * status, and buttons to produce troops, sell the card or protect it. PopupFromCardList and
 * PopupFromSortie set the mode flags, then Popup calls SetData to read the card's state from
 * GameModel.Current, and UpdateTroopButton to pick the production button's role. Troop queue
 * updates for the shown card run SetData again. The protect button only flips local state, and
 * ChangeCardProtectionState sends it to the model before the popup closes or the card is sold. The
 * fullscreen illustration, the chart and the production panel are created on first use and
 * destroyed in OnDisable.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.Constant;
using FennoRo.ViewModels;
using FennoRo.Infrastructure;

using ButtonStruct = CommonDialogWindow.ButtonStruct;

/// <summary>
/// カードの詳細
/// </summary>
public class CardDetailPopupView : GameEventDrivenBehavior
{
	/// <summary>
	/// カードのステータス
	/// </summary>
	private CardStatusView statusView;
	/// <summary>
	/// カードのスキル
	/// </summary>
	private CardSkillView skillView;
	/// <summary>
	/// カードのスキル詳細
	/// </summary>
	private CardSkillDetailView skilldetailView;
	/// <summary>
	/// 属性チャート表示パネル
	/// </summary>
	[SerializeField]
	private GameObject resistanceChart;
	/// <summary>
	/// 生産状況表示パネル
	/// </summary>
	[SerializeField]
	private GameObject productionView;
	/// <summary>
	/// 生産数テキスト
	/// </summary>
	[SerializeField]
	private SpriteText productionAmount;
	/// <summary>
	/// 生産時間テキスト
	/// </summary>
	[SerializeField]
	private SpriteText productionTime;
	/// <summary>
	/// 配備されている城塞の名前
	/// </summary>
	[SerializeField]
	private SpriteText villageName;
	/// <summary>
	/// 戻るボタン
	/// </summary>
	[SerializeField]
	private UIButton backButton;
	/// <summary>
	/// 生産・生産中止ボタン
	/// </summary>
	[SerializeField]
	private UIButton troopButton;
	/// <summary>
	/// 売却ボタン
	/// </summary>
	[SerializeField]
	private UIButton sellCardButton;
	/// <summary>
	/// 属性チャートボタン
	/// </summary>
	[SerializeField]
	private UIButton elementChartButton;
	/// <summary>
	/// 保護ボタン
	/// </summary>
	[SerializeField]
	private UIButton lockCardButton;
	/// <summary>
	/// 保護アイコン
	/// </summary>
	[SerializeField]
	private SimpleSprite lockCardIcon;
	/// <summary>
	/// カードの絵
	/// </summary>
	[SerializeField]
	private SimpleSprite cardDetailIllust;
	/// <summary>
	/// スキルレベル
	/// </summary>
	[SerializeField]
	private SpriteText skillLevel;
	/// <summary>
	/// ローディング中のスプライト
	/// </summary>
	[SerializeField]
	private PackedSprite loadingIcon;
	/// <summary>
	/// ローディング中のマテリアル
	/// </summary>
	[SerializeField]
	private Material loadingMaterial;
	/// <summary>
	/// カードのイラストのプレファブ
	/// </summary>
	[SerializeField]
	private GameObject cardIllustPrefab;

	/// <summary>
	/// カードの詳細のマテリアル
	/// </summary>
	private Material cardDetailIllustMaterial;
	/// <summary>
	/// 全幅表示の座標
	/// </summary>
	private static readonly Vector3 fullScreenIllustPos = new Vector3( 0.0f, 0.0f, -10.0f );
	/// <summary>
	/// フルスクリーンで表示しているか
	/// </summary>
	private bool isFullScreen;
	/// <summary>
	/// 選択したカードのID
	/// </summary>
	public int SelectCardID { get; private set; }
	/// <summary>
	/// 表示しているカードの番号
	/// </summary>
	private int CardNumber { get; set; }
	/// <summary>
	/// コピー元のデッキの画面
	/// </summary>
	private CardDeckView cardDeckView;
	/// <summary>
	/// 生産用のキャラクターのデータ
	/// </summary>
	private QueueTroop queueTroop;
	/// <summary>
	/// Component of the fullscreen illustration clone, fetched in CreateCardIllust; it is only
	/// usable while _cardClone exists.
	/// </summary>
	private CardIllustView cardIllustView;
	/// <summary>
	/// 生成画面
	/// </summary>
	private TroopProductView productView;
	/// <summary>
	/// 出陣メンバーのカードの一覧
	/// </summary>
	private List<int?> editCardList = null;
	/// <summary>
	/// 生産中か
	/// </summary>
	private bool isTraining;
	/// <summary>
	/// 素材として使われた際の表示か
	/// </summary>
	private bool isMaterial;
	/// <summary>
	/// 出陣中か
	/// </summary>
	private bool isSortie;
	/// <summary>
	/// 属性チャートを表示しているか
	/// </summary>
	private bool showElements = false;
	/// <summary>
	/// Protection state as last confirmed by the model; ChangeCardProtectionState compares it with
	/// isLocked to decide whether a request is needed.
	/// </summary>
	private bool _protectionFlag =false;
	/// <summary>
	/// Protection state the user has chosen on screen; it can differ from _protectionFlag until the
	/// change is committed.
	/// </summary>
	private bool isLocked = false;
	/// <summary>
	/// Fullscreen illustration instance, created on the first tap on the illustration and destroyed
	/// in OnDisable.
	/// </summary>
	private GameObject _cardClone;
	/// <summary>
	/// Resistance chart instance, created on the first show and destroyed in OnDisable.
	/// </summary>
	private GameObject _chartClone;
	/// <summary>
	/// Pair kept from the last SetData so that the fullscreen view can show the same card.
	/// </summary>
	private CardMasterPair _cardMasterPair;
	private CardCharacterMaster _cardMaster;
	private bool isDuel = false;
	/// <summary>
	/// Set in Popup to true for duel views, otherwise to isMaterial.
	/// </summary>
	private bool isHideOperate = false;
	/// <summary>
	/// Raised by SetTutorial with a tutorial and a screen position, only in the Deck scene.
	/// </summary>
	public event Action<Tutorial, Vector3> TroopProductionTutorialChanged;
	
	/// <summary>
	/// ボタンが押されたら呼び出されるコールバック
	/// </summary>
	private Action OnBackButtonCallBack;
	/// <summary>
	/// Run after a sale succeeds, before OnBackButtonCallBack; when it is null on open, Popup
	/// disables the sell button.
	/// </summary>
	private Action OnSellButtonCallBack;
	/// <summary>
	/// Production panel instance; CreateProductView checks it so that only one panel is
	/// instantiated.
	/// </summary>
	private GameObject _productViewObject;
	
	/// <summary>
	/// Attaches TroopQueueUpdated, so that production changes for the shown card refresh the popup.
	/// </summary>
	protected override void SubscribeModel(GameModel.ChildModels model)
	{
		// ユニットリストが変わったら更新
		model.Card.TroopQueue.Updated += TroopQueueUpdated;
	}
	
	/// <summary>
	/// Detaches the same handler that SubscribeModel attached, which keeps the two calls paired.
	/// </summary>
	protected override void UnsubscribeModel(GameModel.ChildModels model)
	{
		// ユニットリストが変わったら更新
		model.Card.TroopQueue.Updated -= TroopQueueUpdated;
	}
	
	/// <summary>
	/// パネルを表示する
	/// </summary>
	/// <param name="pair">
	/// 表示するカードの情報<see cref="CardMasterPair"/>
	/// </param>
	/// <param name="editList">
	/// 出陣メンバー<see cref="List"/>
	/// </param>
	/// <param name="onBackButtonFunc">
	/// 戻るを押された際のコールバック<see cref="Action"/>
	/// </param>
	/// <param name="onSellButtonFunc">
	/// 売却された際のコールバック<see cref="Action"/>
	/// </param>
	/// <param name="isDuel">
	/// 決闘場から開いているか<see cref="System.Boolean"/>
	/// </param>
	/// <param name="isSortie">
	/// 出陣時の表示か<see cref="System.Boolean"/>
	/// </param>
	private void Popup(CardMasterPair pair, List<int?> editList, Action onBackButtonFunc, Action onSellButtonFunc, bool isDuel, bool isSortie)
	{
		// The panel is brought in before the data is filled in; SetData and the button updates
		// then run on the visible panel.
		this.GetComponent<UIPanel>().BringIn();
		this.isDuel = isDuel;
		// isMaterial must already be set by the public caller, because this line and the lock
		// button state read it.
		isHideOperate = isDuel ? true : isMaterial;
		// 表示する
		SetData(pair);
		
		if(productView) {
			productView.Hide();
		}
		// 編集するデッキ
		editCardList = editList;
		OnBackButtonCallBack = onBackButtonFunc;
		OnSellButtonCallBack = onSellButtonFunc;
		
		// The sell-button disable comes after SetData, because SetLockButtonState inside SetData
		// enables selling for unlocked cards.
		lockCardButton.controlIsEnabled = !isMaterial;
		if(onSellButtonFunc == null) {
			sellCardButton.controlIsEnabled = false;
		}
		// Duel and sortie views hide the sell and protect buttons entirely, not only disable them.
		if(isDuel || isSortie) {
			sellCardButton.gameObject.SetActiveRecursively(false);
			lockCardButton.gameObject.SetActiveRecursively(false);
		}
		UpdateTroopButton();
		// The tutorial is set through a coroutine, so it runs about 0.1 s after the popup opens.
		StartCoroutine(LateSetTutorial(TutorialViewModel.GetCurrentQuestTutorial(TutorialName.SelectionIndicator), new Vector3(38.0f, -58.0f, -51.0f)));
	}

	void Awake()
	{
		// Status and skill views are child components, looked up once here and reused by every
		// SetData.
		statusView = GetComponentInChildren< CardStatusView >();
		skillView = GetComponentInChildren< CardSkillView >();
		// Taps on the illustration go to OnTapIllust, which opens the fullscreen view.
		cardDetailIllust.GetComponentInChildren<UIButton>().SetInputDelegate(OnTapIllust);
		// The deck view is only looked up in the Deck scene; elsewhere it stays null, and
		// OnStartProduction cannot save an edited deck.
		if(Application.loadedLevelName == "Deck")
		{
			cardDeckView = GameObject.Find("CardDeckView").GetComponent< CardDeckView >();
		}
		else
		{
			cardDeckView = null;
		}
	}

	void Start()
	{
		SetGame(GameModel.Current);
		// Button handlers are wired in Start, after Awake has found the child views.
		backButton.SetInputDelegate(OnBackButtonPress);
		sellCardButton.SetInputDelegate(OnSellCardButton);
		lockCardButton.SetInputDelegate(OnLockCardButton);
		elementChartButton.SetInputDelegate(OnElementChartButton);
		backButton.Text = TermDefinition.Instance.Back;
		sellCardButton.Text = TermDefinition.Instance.Sell;
	}
	
	void Update()
	{
		// Refreshes the remaining-time text while the shown card is in production, throttled by a
		// frame counter.
		if(isTraining && queueTroop != null)
		{
			// The counter counts frames, not seconds: it reaches 11, passes the > 10 test, resets
			// to 0, so the text is refreshed every 11th frame.
			RateUpdateTime++;
			if(RateUpdateTime > 10)
			{
				RateUpdateTime = 0;
				UpdateProductionText();
			}
		}
	}
	
	/// <summary>
	/// Frame counter used only by Update's throttle.
	/// </summary>
	private uint RateUpdateTime = 0;
	
	/// <summary>
	/// 生産テキストの更新
	/// </summary>
	private void UpdateProductionText()
	{
		// 完了時間の表示文字列を更新
		if(queueTroop != null) {
			// Shows the queued troop count and the time left, measured against
			// GameModel.Current.Now.
			productionAmount.Text = Constants.DefaultFontColorTag + queueTroop.TroopCount.ToString() + TermDefinition.Instance.InProductionAmount;
			productionTime.Text = Constants.DefaultFontColorTag +queueTroop.GetRemainingTimeString( GameModel.Current.Now );
		}
	}
	
	void OnEnable()
	{
		// Resets the toggle flags on every enable, which matches OnDisable destroying the chart
		// and the fullscreen clones.
		showElements = false;
		isFullScreen = false;
		elementChartButton.Text = TermDefinition.Instance.DisplayResistance;
		skillLevel.Text = string.Empty;
	}
	
	void OnDisable()
	{
		// Destroying the clones forces a new instance next time; Unity's destroyed-object check
		// makes productView test as null, so CreateProductView runs again.
		if(_chartClone) Destroy(_chartClone);
		if(_cardClone) Destroy(_cardClone);
		if(_productViewObject) Destroy(_productViewObject);
	}
	
	/// <summary>
	/// 生産キューを受け取った際のコールバック
	/// </summary>
	private void TroopQueueUpdated(QueueUpdateType type, IEnumerable<QueueTroop> items)
	{
		// Only the entry for the card on screen matters; updates for other cards leave the popup
		// unchanged, whatever the update type.
		QueueTroop qt = null;
		foreach(var i in items) {
			if(i.CardId == SelectCardID) {
				qt = i;
				break;
			}
		}
		
		if(qt != null) {
			// Re-reads the pair from the model, so that SetData sees the card's current state and
			// not the one passed to Popup.
			var pair = GameModel.Current.Card.Cards.GetCardAndMaster(qt.CardId);
			SetData(pair);
			UpdateTroopButton();
		}
	}
	
	/// <summary>
	/// 表示するカードの情報をセットする
	/// </summary>
	private void SetData(CardMasterPair pair)
	{
		// SelectCardID and CardNumber are written first, because the illustration callback
		// compares against CardNumber and the queue lookups use SelectCardID.
		SelectCardID = pair.Card.CardId;
		CardNumber = pair.Master.CardNumber;
		// isTraining and queueTroop must be set before UpdateProductionText and UpdateTroopButton,
		// which both read them.
		isTraining = GameModel.Current.Card.TroopQueue.CheckTraining(SelectCardID);
		queueTroop = GameModel.Current.Card.TroopQueue.GetByCardID(SelectCardID);
		statusView.SetDetail(pair, isDuel);
		skillView.SetInitPanelState();
		skillView.SetOutline(pair);
		LoadCardDetailIllust(pair);
		_cardMasterPair = pair;
		_cardMaster = pair.Master;
		
		// The production panel is only shown while the card is in the troop queue.
		if(isTraining) {
			UpdateProductionText();
			productionView.gameObject.SetActiveRecursively(true);
		} else {
			productionView.gameObject.SetActiveRecursively(false);
		}
		
		// Shows the village and the unit slot the card is deployed in, or the undeployed text.
		villageName.Text = CreateAttachText(pair.Card.CardId);
		// Both protection fields start from the card's stored flag, so no request is pending after
		// a fresh SetData.
		_protectionFlag = pair.Card.ProtectFlg;
		isLocked = _protectionFlag;
		SetLockButtonState(isLocked);
	}
	
	/// <summary>
	/// 見やすく表示できるようにしたパネルを表示
	/// 素材として使用されていない可能性が高いカードで使用
	/// 出陣している DeckViewより
	/// </summary>
	public void PopupFromCardList(CardMasterPair pair, List<int?> editList, bool isMaterial, Action onBackButtonFunc, Action onSellButtonFunc, bool isDuel)
	{
		// Card list opens are never sortie views; the material flag comes from the caller.
		isSortie = false;
		this.isMaterial = isMaterial;
		Popup(pair, editList, onBackButtonFunc, onSellButtonFunc, isDuel, isSortie);
	}
	
	/// <summary>
	/// 出陣時表示で表示する
	/// </summary>
	public void PopupFromSortie(CardMasterPair pair, Action onBackButtonFunc)
	{
		// Sortie views pass no deck list and no sell callback, so the sell button is disabled and
		// production shows the sortie error.
		isSortie = true;
		isMaterial = false;
		Popup(pair, null, onBackButtonFunc, null, false, isSortie);
	}
	
	/// <summary>
	/// イラストがタップされたらフルスクリーンで表示する
	/// </summary>
	private void OnTapIllust(ref POINTER_INFO ptr)
	{
		// Only a completed tap opens the view; other pointer events are ignored.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if(_cardClone == null) {
				CreateCardIllust();
			}
			// The tap callback is set on each open, so a tap on the fullscreen view calls
			// ToggleIllustView and hides it again.
			cardIllustView.SetTapCallBack(ToggleIllustView);
			ToggleIllustView();
		}
	}
	
	public void ToggleIllustView()
	{
		if(!isFullScreen) {
			// The fullscreen view takes the small illustration's current material, so it shows the
			// loaded texture, or the loading material if the texture has not arrived yet.
			cardIllustView.SetData(_cardMasterPair, cardDetailIllust.renderer.material);
			_cardClone.SetActiveRecursively(true);
			isFullScreen = true;
		} else {
			_cardClone.SetActiveRecursively(false);
			isFullScreen = false;
		}
	}
	
	private void CreateCardIllust()
	{
		// The clone is parented to this popup, so it moves and is destroyed with it.
		_cardClone = Instantiate(cardIllustPrefab) as GameObject;
		_cardClone.transform.parent = this.transform;
		_cardClone.transform.localPosition = fullScreenIllustPos;
		// Rotates the clone a quarter turn about the z axis.
		_cardClone.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
		cardIllustView = _cardClone.GetComponent<CardIllustView>();
	}
	
	/// <summary>
	/// Card number whose illustration is reserved under the "CardDetail_" key; it is null when
	/// nothing is reserved.
	/// </summary>
	private int? _lastCardNumber;
	
	/// <summary>
	/// カードイラストのマテリアルを解放する
	/// </summary>
	private void UnloadCardDetailIllust()
	{
		// Releases the previous reservation once, then clears the number, so a second call does
		// nothing.
		if(_lastCardNumber != null) {
			GameModel.Current.AssetLoader.UnloadCardIllustReserved((int)_lastCardNumber, "CardDetail_");
			_lastCardNumber = null;
		}
	}
	
	/// <summary>
	/// カード詳細のイラストのロード（ロード時間が遅い際に使用）
	/// </summary>
	/// <param name='pair'>
	/// ペア<see cref="CardMasterPair"/>
	/// </param>
	private void LoadCardDetailIllust(CardMasterPair pair)
	{
		// Shows the loading icon and loading material until the texture callback arrives.
		loadingIcon.Hide(false);
		loadingIcon.PlayAnim(0);
		cardDetailIllust.renderer.material = loadingMaterial;
		
		if(cardDetailIllustMaterial == null)
		{
			cardDetailIllustMaterial = Resources.Load("Card/Materials/CardDetailIllust") as Material;
		}
		
		// The previous card's illustration is released before the new one is requested, so only
		// one reservation is held at a time.
		UnloadCardDetailIllust();
		
		int cardNumber = pair.Master.CardNumber;
		// Recorded before the request, so a later load, or a callback on a destroyed popup, can
		// release it.
		_lastCardNumber = cardNumber;
		
		GameModel.Current.AssetLoader.GetCardIllust(
			pair.Master.CardNumber, "CardDetail_",
			(tex) => {
				// すでに破棄されているか
				if(this != null) {
					// Drops late results: if card 12 is requested and card 30 is opened before
					// 12's texture arrives, CardNumber is 30 and 12's callback changes nothing.
					if(cardNumber == CardNumber) {
						SetCardDetailIllust(new Rect(0.000f, 0.000f, 1.000f, 1.000f), tex);
						SetSkillLevel(pair);
						loadingIcon.Hide(true);
					}
				} else {
					// With the popup already destroyed, Unity's null check is true, and the
					// reservation is released instead of being applied.
					UnloadCardDetailIllust();
				}
			}
		);
	}
	
	/// <summary>
	/// カードのイラストセット
	/// </summary>
	/// <param name='rect'>
	/// セットするRect情報<see cref="Rect"/>
	/// </param>
	private void SetCardDetailIllust(Rect rect, Texture tex)
	{
		// Switches from the loading material to the shared detail material before the texture is
		// assigned.
		cardDetailIllust.renderer.material = cardDetailIllustMaterial;
		cardDetailIllust.renderer.material.mainTexture = tex;
		cardDetailIllust.renderer.material.name = "CardDetailIllustMaterial";
		cardDetailIllust.SetUVs(rect);
	}
	
	/// <summary>
	/// スキルレベルテキストのセット
	/// </summary>
	private void SetSkillLevel(CardMasterPair pair)
	{
		// Reads the level of the first skill; the card must have at least one skill entry.
		int level = pair.Card.Skill[0].SkillLevel;
		skillLevel.Text = level.ToString();
	}

	/// <summary>
	/// 生産チュートリアルを設定
	/// コルーチンで少し遅らせて呼び出す必要があるため
	/// </summary>
	private IEnumerator LateSetTutorial(Tutorial tutorial, Vector3 pos)
	{
		// The 0.1 s wait is the delay that LateSetTutorial's summary requires.
		yield return new WaitForSeconds(0.1f);
		SetTutorial(tutorial, pos);
	}
	
	/// <summary>
	/// 生産チュートリアルを設定
	/// </summary>
	private void SetTutorial(Tutorial tutorial, Vector3 pos)
	{
		// Listeners are only notified in the Deck scene.
		if(Application.loadedLevelName == "Deck") {
			if (TroopProductionTutorialChanged != null) {
				TroopProductionTutorialChanged(tutorial, pos);
			}
		}
	}
	
	/// <summary>
	/// 開いているパネルを閉じる
	/// </summary>
	public void ClosePopup()
	{
		// Pending protection changes are committed first; the panel is only dismissed after the
		// model accepts the change, or right away when nothing changed.
		ChangeCardProtectionState(SelectCardID, isLocked, () => {
			this.GetComponent<UIPanel>().Dismiss();
			// -1 marks that no card is selected.
			SelectCardID = -1;
		});
	}
	
	/// <summary>
	/// ボタン表示更新
	/// </summary>
	public void SetButtonVisible()
	{
		UpdateTroopButton();
	}
	
	/// <summary>
	/// 生産開始ボタンが押されたらコンテナを表示する
	/// </summary>
	private void OnStartProduction(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// The checks run in this order and the first that matches shows its message: unit
			// away, sortie view, material view, queue full, material-only card.
			Unit unit = GameModel.Current.Card.Units.GetByCardId( SelectCardID );
			bool canTrain = GameModel.Current.Card.TroopQueue.CanTrain( SelectCardID );
			bool isMaterialExclusiveFlag = GameModel.Current.Card.Cards.IsMaterialExclusiveCard( SelectCardID );
			// A card in a unit that is not staying cannot start production.
			if( unit != null && unit.MoveType != (int)UnitSet.MoveType.Stay )
			{
				SimpleMessageDialog( TermDefinition.Instance.TroopProductErrorMessage );
			}
			else if( isSortie )
			{
				SimpleMessageDialog( TermDefinition.Instance.TroopProductSortieErrorMessage );
			}
			else if( isMaterial )
			{
				SimpleMessageDialog( TermDefinition.Instance.TroopProductUnionErrorMessage );
			}
			else if( !isTraining && !canTrain )
			{
				SimpleMessageDialog( TermDefinition.Instance.TroopProductUnionQueueErrorMessage );
			}
			else if( isMaterialExclusiveFlag )
			{
				SimpleMessageDialog( TermDefinition.Instance.MaterialCardNotProductionMessage );
			}
			else
			{
				CardModel card = GameModel.Current.Card;
				UnitSet set = card.Units;
				// With a deck list, the list must match the saved editing unit before the
				// production panel opens with it.
				if( editCardList != null )
				{
					if( set.Equals( card.EditingUnitId, editCardList.ToArray() ) )
					{
						ShowTroopProduct( editCardList );
					}
					else
					{
						// Without a deck view, a changed list neither saves nor shows a message.
						if( cardDeckView != null )
						{
							// The unsaved deck is saved first, and the panel then opens without a
							// list; when CheckAndSave returns false, an error is shown instead.
							bool send = cardDeckView.CheckAndSave(() => ShowTroopProduct( null ) );

							if( !send )
							{
								SimpleMessageDialog( TermDefinition.Instance.TroopCantProduct );
							}
						}
					}
				}
				else
				{
					ShowTroopProduct( null );
				}
			}
		}
	}
	
	/// <summary>
	/// 生産中止ボタンが押されたら呼び出される
	/// </summary>
	private void OnCancelProduction(ref POINTER_INFO ptr)
	{
		// タップ終了時
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Builds a confirmation text that warns when the refunded mana would go over the
			// maximum.
			string dialogText = TermDefinition.Instance.TroopProductCancel + "\n";
			
			// 中止後にマナがオーバーフローするかどうかをユーザーに通達する
			GameModel gm = GameModel.Current;
			// queueTroop is non-null here, because UpdateTroopButton only sets this handler while
			// isTraining is true.
			CardCharacter card = gm.Card.Cards.GetById(queueTroop.CardId);
			CardCharacterMaster cm = gm.Master.GetCardMaster(card.CardNumber);
			int productCount = gm.Card.TroopQueue.GetById(queueTroop.QueueId).TroopCount;
			// Refund is the troop count times the mana per troop: 3 troops at 50 mana return 150.
			int returnMana = productCount * gm.Card.GetRequiredMana(cm);
			
			ResourceStatus resource = gm.City.ResourceStatus;
			Terms t = TermDefinition.Instance;
			string manaText = resource.GetCurrentMana(gm.Now) + "/" + resource.MaxResource.Mana + t.RightArrow;
			
			// With 900 of 1000 mana and 150 returned, 1050 > 1000, so the warning line and the
			// highlight tag are added.
			if(resource.GetCurrentMana(gm.Now) + returnMana > resource.MaxResource.Mana) {
				dialogText += "[#FF3C3C]" + TermDefinition.Instance.TroopProductionCancelWarningMessage + "\n[#24162A]";
				manaText += "[#FF3C3C]";
			}
			// The two numbers are added before the string is joined, so the text reads "900/1000"
			// plus the arrow, then "1050/1000", and does not concatenate the digits.
			manaText += returnMana + resource.GetCurrentMana(gm.Now) + "[#24162A]/" + resource.MaxResource.Mana;
			dialogText += t.Mana  + ":" + manaText;
			
			GameModel.Current.ShowDialog(dialogText, new ButtonStruct(
				TermDefinition.Instance.Accept,
				f => {
					// Cancelling happens only on accept; both buttons close the dialog.
					GameModel.Current.Card.TroopQueue.CancelTrainTroop(queueTroop.QueueId);
					GameModel.Current.CloseDialog();
				}),
				new ButtonStruct(
				TermDefinition.Instance.Decline,
				f => {
					GameModel.Current.CloseDialog();
				})
			);
		}		
	}
	
	/// <summary>
	/// 生産開始の場合コンテナを表示する
	/// </summary>
	/// <param name="editCardList">
	/// 出陣メンバー<see cref="List"/>
	/// </param>
	private void ShowTroopProduct(List<int?> editCardList)
	{
		// CanTroop is the final gate; when it fails, an error is shown and no panel is created.
		if(!GameModel.Current.Card.CanTroop(SelectCardID)) {
			SimpleMessageDialog(TermDefinition.Instance.TroopCantProduct);
		} else {
			// A non-empty deck list is passed on to the panel; a null or empty list opens it for
			// the card alone.
			if(editCardList != null && editCardList.Count > 0)
			{
				if(productView == null) {
					CreateProductView();
				}
				
				productView.Show(SelectCardID, editCardList);
			} else
			{
				if(productView == null) {
					CreateProductView();
				}
				
				productView.Show(SelectCardID);
			}
		}
		// The troop button is refreshed in every case, including the error path.
		SetButtonVisible();
	}
	
	private void CreateProductView()
	{
		// Guards against a second instance while the panel object still exists.
		if(!_productViewObject) {
			// 生産ビューのインスタンス化
			UnityEngine.Object obj = Resources.Load("Card/Prefabs/TroopProductionPanel");
			_productViewObject = Instantiate(obj) as GameObject;
			_productViewObject.transform.parent = this.transform;
			// Placed at z -12, in front of the popup's content, like the fullscreen illustration
			// at -10.
			_productViewObject.transform.localPosition = new Vector3(0.0f, 0.0f, -12.0f);
			productView = _productViewObject.GetComponent<TroopProductView>();
			productView.SetProductButtonDelegate(OnTroopProductionButton);
			productView.SetCancelButtonDelegate(OnTroopCancelButtonTap);
		}
	}
	
	/// <summary>
	/// 単純なメッセージダイアログ表示
	/// </summary>
	/// <param name='message'>
	/// 表示するメッセージ<see cref="System.String"/>
	/// </param>
	private void SimpleMessageDialog(string message)
	{
		GameModel.Current.ShowDialog(
			message,
			new ButtonStruct(
				TermDefinition.Instance.Ok,
				f => {
					GameModel.Current.CloseDialog();
				}),
			null
		);
	}
	
	/// <summary>
	/// カード売却時の注意用ダイアログ表示
	/// </summary>
	/// <param name='removeFunc'>
	/// 売却を承認した際に呼び出す処理<see cref="Action"/>
	/// </param>
	private void SellCardWarningMessageDialog(Action removeFunc)
	{
		CardMasterPair pair = GameModel.Current.Card.Cards.GetCardAndMaster( SelectCardID );
		CardRarityMaster master = GameModel.Current.Master.GetRarityMaster( pair.Master );
		
		// Warnings are gathered in the highlight color; each condition that holds adds one line.
		string message = "[#FF3C3C]";
		
		// レアリティ3以上の場合
		if(pair.Master.Rarity >= 3) {
			// Cards of rarity 3 or higher get the rarity warning.
			message += TermDefinition.Instance.SellCardRarityWarningMessage + "\n";
		}
		// 合成したカードだった場合
		if(pair.Card.UnionCount >= 1) {
			message += TermDefinition.Instance.SellCardUnionWarningMessage + "\n";
		}
		// 生産中の場合
		if( GameModel.Current.Card.TroopQueue.GetByCardID( SelectCardID ) != null ) {
			message += TermDefinition.Instance.SellCardTrainWarningMessage + "\n";
		}
		// デッキに編集中の場合
		if( IsUnitSet( SelectCardID, editCardList ) )
		{
			message += TermDefinition.Instance.SellCardDeckSetWarningMessage + "\n";
		}
		
		// Shows the SP before and after the sale: 1200 SP with a price of 300 reads 1200, an
		// arrow, then 1500.
		string point = "[#24162A]"
			+ TermDefinition.Instance.Possession + TermDefinition.Instance.SP + " : "
			+ GameModel.Current.User.UserPoint.Sp + " " + TermDefinition.Instance.RightArrow + " [#FF3C3C]"
			+ (GameModel.Current.User.UserPoint.Sp + master.Price);
		
		GameModel.Current.ShowDialog(
			string.Format( TermDefinition.Instance.SellCardMessage, master.Price ) + "\n\n" + message + "\n" + point,
			new ButtonStruct(
				TermDefinition.Instance.Accept,
				f => {
					removeFunc();
					GameModel.Current.CloseDialog();
				}),
			new ButtonStruct(
				TermDefinition.Instance.Decline,
				f => {
					GameModel.Current.CloseDialog();
				})
		);
	}
	
	/// <summary>
	/// デッキに編集中か
	/// </summary>
	/// <returns>
	/// デッキに編集中はtrue<see cref="System.Boolean"/>
	/// </returns>
	/// <param name='cardId'>
	/// カードのID<see cref="System.Int32"/>
	/// </param>
	/// <param name='editCardList'>
	/// 出陣メンバー<see cref="List"/>
	/// </param>
	private bool IsUnitSet( int cardId, List<int?> editCardList  )
	{
		// Decides whether the card is in a deck, for the sell warning.
		bool isUnitSet = false;
		
		// デッキ画面から表示された場合
		if( editCardList != null && editCardList.Count > 0 )
		{
			// From the deck screen, the card counts as set if the edited list holds its ID.
			foreach( int? editingId in editCardList )
			{
				if( editingId == cardId && editingId != null )
				{
					isUnitSet = true;
					break;
				}
			}
			
			// It also counts as set if it belongs to a saved unit other than the one being edited.
			Unit setUnit = GameModel.Current.Card.Units.GetByCardId( cardId );
			
			if( setUnit != null && setUnit.UnitId != GameModel.Current.Card.EditingUnitId )
			{
				isUnitSet = true;
			}
		}
		// デッキ画面からじゃないときは出陣させているものがダメ
		else
		{
			// Outside the deck screen, belonging to any unit is enough.
			isUnitSet = ( GameModel.Current.Card.Units.GetByCardId( cardId ) != null );
		}
		
		return isUnitSet;
	}
	
	/// <summary>
	/// 属性チャート表示ボタンがおされたら属性チャートを表示更新する
	/// </summary>
	private void OnElementChartButton( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			// The flag is flipped on each tap, and OnEnable resets it to false.
			showElements = !showElements;
			ToggleElementChart( showElements );
		}
	}
	
	private void ToggleElementChart( bool isShow )
	{
		if( isShow )
		{
			elementChartButton.Text = TermDefinition.Instance.HideResistance;
			// The chart is cloned on first show and reused until OnDisable destroys it.
			if(!_chartClone) {
				_chartClone = Instantiate(resistanceChart) as GameObject;
				_chartClone.transform.parent = this.transform;
				Vector3 cardPos = cardDetailIllust.transform.localPosition;
    			// Placed over the illustration's x and y, slightly in front at z -0.5.
    			_chartClone.transform.localPosition = new Vector3( cardPos.x, cardPos.y, -0.5f );
    			_chartClone.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			}
			_chartClone.SetActiveRecursively(true);
			// The graph gets the master's element, the base resistance and this card's own
			// resistance values.
			CardCharacter card = GameModel.Current.Card.Cards.GetById(SelectCardID);
			_chartClone.GetComponentInChildren<ResistanceGraph>()
				.SetData(
					(Constants.ElementType)_cardMaster.Element,
					_cardMaster.BaseElementResistance,
					card.ElementResistance
				);
		}
		else
		{
			elementChartButton.Text = TermDefinition.Instance.DisplayResistance;
			// The hide branch needs a clone; showElements only becomes false again after a show
			// has created one, or after OnEnable resets it.
			_chartClone.SetActiveRecursively( false );
		}
	}
	/// <summary>
	/// 戻るボタンが押された際のコールバック
	/// </summary>
	private void OnBackButtonPress(ref POINTER_INFO ptr)
	{
		// Without a back callback, the button does nothing.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && OnBackButtonCallBack != null)
		{
			OnBackButtonCallBack();
		}
	}
	
	/// <summary>
	/// 売却ボタン
	/// </summary>
	private void OnSellCardButton(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			StartSellCardCharacter();
		}
	}
	
	/// <summary>
	/// カードの売却を開始する
	/// </summary>
	private void StartSellCardCharacter()
	{
		// Any pending protection change is committed before the sale checks run.
		ChangeCardProtectionState(SelectCardID, isLocked, () => {
			// カードID
			Unit unit = GameModel.Current.Card.Units.GetByCardId( SelectCardID );
			CardMasterPair pair = GameModel.Current.Card.Cards.GetCardAndMaster(SelectCardID);
			
			// カードの所持数が1枚の場合
			if( GameModel.Current.Card.Cards.Count() <= 1 ) {
				SimpleMessageDialog(TermDefinition.Instance.SellCardErrorMessageHasOne);
			// カードが出撃中はなしにするように変更
			} else if(unit != null && unit.MoveType != (int)UnitSet.MoveType.Stay) {
				SimpleMessageDialog(TermDefinition.Instance.SellCardErrorMessage);
			// 決闘場に配置されていた場合
			} else if( pair.Card.RegistDuel ) {
				SimpleMessageDialog(TermDefinition.Instance.DuelSellCardErrorMessage);
			} else if(pair.Master.IsMaterial ?? false) {
				SimpleMessageDialog(TermDefinition.Instance.SellCardErrorMessageIsMaterial);
			} else {
				// 売却していいかを聞く
				SellCardWarningMessageDialog(() => ExecSellCardCharacter(SelectCardID));
			}
		});
	}
	
	/// <summary>
	/// カードの売却を実行する
	/// </summary>
	private void ExecSellCardCharacter(int cardId)
	{
		CardModel model = GameModel.Current.Card;
		// On completion, the completion dialog is shown, then the sell callback runs, then the
		// back callback runs.
		model.Cards.SellCardCharacter(new[] {cardId}, (res) =>
			{
				// 完了メッセージ表示
				SimpleMessageDialog(TermDefinition.Instance.SellCardCompletedMessage);
				// 売却コールバック
				if(OnSellButtonCallBack != null)
				{
					OnSellButtonCallBack();
				}
				// 戻るコールバック
				if(OnBackButtonCallBack != null)
				{
					OnBackButtonCallBack();
				}
			}
		);
	}
	
	/// <summary>
	/// 保護ボタンを押した場合
	/// </summary>
	private void OnLockCardButton(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Only the on-screen state changes here; the model is updated later, by ClosePopup or
			// by selling.
			isLocked = !isLocked;
			
			SetLockButtonState(isLocked);
		}
	}
	
	private void ChangeCardProtectionState(int cardId, bool isLocked, Action callBack)
	{
		// When the chosen state matches the confirmed one, no request is sent and the callback
		// runs at once.
		if(_protectionFlag != isLocked) {
			CardModel model = GameModel.Current.Card;
			model.Cards.ProtectCardCharacter(new [] {cardId}, isLocked)
				.OnComplete(res => {
					if(res.Error == null) {
						// On success, both fields take the sent value, so no change is pending any
						// more.
						_protectionFlag = this.isLocked = isLocked;
						callBack();
					}
                });
		} else {
			// The parameter isLocked shadows the field, which is why the success path writes
			// this.isLocked explicitly.
			callBack();
		}
	}
	
	private void SetLockButtonState(bool isLocked)
	{
		if(isLocked) {
			lockCardButton.Text = TermDefinition.Instance.LockedCard;
			// The locked state uses the left half of the icon texture and the unlocked state the
			// right half; locking disables selling.
			lockCardIcon.SetUVs(new Rect(0.0f, 0.0f, 0.5f, 1.0f));
			sellCardButton.controlIsEnabled = false;
		} else {
			lockCardButton.Text = "[#cbb0d4]" + TermDefinition.Instance.UnlockedCard;
			lockCardIcon.SetUVs(new Rect(0.5f, 0.0f, 0.5f, 1.0f));
			sellCardButton.controlIsEnabled = true;
		}
	}

	#region 生産コンテナコールバック
	/// <summary>
	/// 生産コンテナで表示を閉じる際に呼び出されるコールバック
	/// </summary>
	private void OnTroopCancelButtonTap()
	{
		// ボタン表示更新
		SetButtonVisible();
	}

	/// <summary>
	/// 生産コンテナの生成数が決定した際のコールバック
	/// </summary>
	/// <param name="useMana">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="productNum">
	/// A <see cref="System.Int32"/>
	/// </param>
	private void OnTroopProductionButton(int useMana, int productNum)
	{
		// The troop button stays disabled until the train request completes and SetButtonVisible
		// recomputes it.
		troopButton.controlIsEnabled = false;
		
		GameModel.Current.Card.TroopQueue.TrainTroop( SelectCardID, productNum, useMana )
			.OnComplete( t => {
				// 完了時のコールバック
	        	SetButtonVisible();
	        });
	}
	#endregion
	
	/// <summary>
	/// 生産ボタンの更新
	/// </summary>
	private void UpdateTroopButton()
	{
		// Duel views hide the production button and stop here.
		if(isDuel) {
			troopButton.Hide(true);
			troopButton.controlIsEnabled = false;
			return;
		}
		
		// A card that can still train takes priority over the cancel role.
		bool canTroop = GameModel.Current.Card.TroopQueue.CanTrain( SelectCardID );
		
		// 生産できる場合
		if( canTroop )
		{
			troopButton.SetInputDelegate( OnStartProduction );
			troopButton.Text = TermDefinition.Instance.ProduceServant;
			troopButton.controlIsEnabled = true;
		}
		// 生産中の場合
		else if( isTraining )
		{
			troopButton.SetInputDelegate( OnCancelProduction );
			troopButton.Text = TermDefinition.Instance.CancelProduction;
			troopButton.controlIsEnabled = true;
		}
		// 生産できないし生産中じゃない場合
		else
		{
			// The third case keeps the start label but leaves the button's enabled state as it
			// was, and drops the stale queue entry.
			troopButton.SetInputDelegate( OnStartProduction );
			troopButton.Text = TermDefinition.Instance.ProduceServant;
			
			queueTroop = null;
		}
	}
	
	private string CreateAttachText( int cardId )
	{
		string attachText = string.Empty;
		Unit unit = GameModel.Current.Card.Units.GetByCardId( cardId );
		
		if( unit == null )
		{
			attachText = TermDefinition.Instance.UnDeployment;
		}
		else
		{
			// The village is looked up by the unit's village ID.
			Village village = GameModel.Current.City.Villages.GetById( unit.VillageId );
			
			attachText = village.VillageName;
			List<Unit> units = GameModel.Current.Card.Units.GetByVillageId( unit.VillageId );
			
			// The unit's slot number is its 1-based position among the village's units.
			for( int i = 0; i < units.Count; i++ )
			{
				if( units[i].UnitId == unit.UnitId )
				{
					// A unit at index 1 of that list gives the village name, ":", the unit term
					// and "2".
					attachText = attachText + ":" + TermDefinition.Instance.TroopsUnit + ( i + 1 );
					break;
				}
			}
			
		}
		
		return attachText;
	}
}
