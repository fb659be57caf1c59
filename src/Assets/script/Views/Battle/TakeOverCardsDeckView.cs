/*
 * Runs the screen where the player picks which cards of one sub-world to carry over. Begin stores
 * the world and callback, then builds one selection panel per page of slots plus a parallel jagged
 * deckStruct array, and loads the previously chosen cards into the slots. After that, Update polls
 * the shared DeckView each frame for drops and moves, swaps, places or removes cards on the
 * current page only. Next and Prev page through the panels, and every change refreshes the count
 * text. Confirm requires the slot total to match the limit and runs the important-card check; it
 * then opens the confirmation panel, whose accept hands the chosen ids to the next-sub-world
 * callback.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//This is controller which controls the deck view of user taking over.
public class TakeOverCardsDeckView: EventDrivenBehavior
{
    /// <summary>
    /// One selection panel per page, indexed the same way as the first dimension of deckStruct.
    /// </summary>
    List<TakeOverCardsSelectionPanel> _cardPanelComponent;
    /// <summary>
    /// Page currently shown; Update, drops and IsDeckSet act only on this page.
    /// </summary>
    int _panelIndex;

    [SerializeField] UIButton backButton;
    [SerializeField] UIButton exitButton;
    [SerializeField] UIButton sortButton;


    /// <summary>
    /// Slot data as [page][slot]. A slot holds a card when its gameObject is non-null, which is
    /// what the counting methods test.
    /// </summary>
    DeckView.DeckStruct[][] deckStruct;

    //Select card area
    [SerializeField] GameObject deckViewGameObject;
    [SerializeField] GameObject confirmPanelObject;
    [SerializeField] GameObject selectedCardsArea;
    [SerializeField] UIButton nextButton;
    [SerializeField] UIButton prevButton;
    [SerializeField] GameObject cardPanelPrefab;

    //card detail area

    [SerializeField] SpriteText titleDeck;
    [SerializeField] SpriteText takeOverCardCount;
    [SerializeField] GameObject navigationBalloon;


    UIPanel _confirmationPanel;
    DeckView deckView;
    /// <summary>
    /// Number of cards that must be placed before Confirm is accepted; it is also the total number
    /// of slots across all pages.
    /// </summary>
    int _chooseCardsLimit;
    int _worldId;
    TakeOverCardsViewModel _vm;
    /// <summary>
    /// Receives the chosen card ids once the confirmation panel is accepted.
    /// </summary>
    System.Action<List<int>> _NextSubWorldFunc;
    /// <summary>
    /// Stays false until Begin has finished loading the deck, so Update does nothing before the
    /// panels and deckView exist.
    /// </summary>
    bool _initialized;

    /// <summary>
    /// Called from Begin after _vm is set, since the limit depends on the view model's card
    /// characters.
    /// </summary>
    void Initialize()
    {
        nextButton.SetInputDelegate(OnPressNext);
        prevButton.SetInputDelegate(OnPressPrev);


        //set listening card number
        _chooseCardsLimit = GameModel.Current.TakeOver.TakingOverCardNum;
        // When the sub-world has fewer card characters than the take-over number, the limit
        // becomes the size of the player's whole card collection instead.
        if (_vm.SubWorldCardCharacter.Count < GameModel.Current.TakeOver.TakingOverCardNum)
        {
            _chooseCardsLimit = GameModel.Current.Card.Cards.Count();
        }

        //set default card panel count.
        _cardPanelComponent = new List<TakeOverCardsSelectionPanel>();
        int MaxItem = TakeOverCardsSelectionPanel.MaxItem;
        // Ceiling division into pages: a limit of 12 with MaxItem 5 gives (12 + 4) / 5 = 3 panels.
        int CardPanelCount = (_chooseCardsLimit + MaxItem - 1) / MaxItem;
        //set deck struct
        Vector3 TargetPosition = new Vector3(selectedCardsArea.transform.position.x, selectedCardsArea.transform.position.y, selectedCardsArea.transform.position.z);

        // Counts down by MaxItem per page so the last page gets only the remainder: a limit of 12
        // gives pages of 5, 5 and 2 slots.
        int cardSize = _chooseCardsLimit;
        deckStruct = new DeckView.DeckStruct[CardPanelCount][];

        for (int i = 0; i < CardPanelCount; i++)
        {
            var cardPanel = CreateCardPanels();
            cardPanel.Create(i);
            _cardPanelComponent.Add(cardPanel);
            int CurrentMaxItem = Mathf.Min(MaxItem, cardSize);
            deckStruct[i] = new DeckView.DeckStruct[CurrentMaxItem];
            for (int j = 0; j < CurrentMaxItem; j++)
            {
                deckStruct[i][j] = new DeckView.DeckStruct();
                deckStruct[i][j].posIndex = j;

                // Centers the row on the area. MaxItem / 2 is 2 in integer math, so slots 0 to 4
                // sit at -2, -1, 0, 1 and 2 spacings from the area's x, using the first panel's
                // spacing.
                TargetPosition.x = (j - MaxItem / 2) * _cardPanelComponent[0].ItemSpacingX + selectedCardsArea.transform.position.x;
                deckStruct[i][j].targetPos = TargetPosition;

                // Each slot starts with an empty placeholder object; ChangeItem later swaps it for
                // a card and destroys the placeholder.
                _cardPanelComponent[i].AddItem(new GameObject());
            }
            cardSize -= MaxItem;
        }
        // Panels are created hidden, so only the first is shown. This indexes panel 0 and so needs
        // a limit of at least one.
        _cardPanelComponent[0].gameObject.SetActiveRecursively(true);
        _panelIndex = 0;
        // Sets the arrow buttons for page 0 and fills the count text.
        UpdatePanelButton();

        //Set Texts
            //Navigation Balloon
            backButton.Text = TermDefinition.Instance.Back;
            exitButton.Text = TermDefinition.Instance.Done;
            sortButton.Text = TermDefinition.Instance.Sort;

            SpriteText navigation = this.navigationBalloon.GetComponentInChildren<SpriteText>();
            // The hint text is set only when the balloon has a SpriteText child.
            if (navigation)
            {
                navigation.Text = "[#24162A]" + TermDefinition.Instance.TakeOverDragHereToCard;
            }

        // deckView is looked up here, so Begin must call Initialize before BeginDeckView and
        // InitializeDeckCard.
        deckView = deckViewGameObject.GetComponent<DeckView>();
    }

    /// <summary>
    /// Entry point, called once with the world to edit. The order matters: _vm is set before
    /// Initialize, Initialize runs before anything that uses deckView or deckStruct, and
    /// _initialized is set only after the saved cards are placed.
    /// </summary>
    public void Begin(int worldId, string worldName, string userName,TakeOverCardsViewModel vm,System.Action<List<int>> nextSunWorldFunc)
    {
        _worldId = worldId;
        _NextSubWorldFunc = nextSunWorldFunc;
        _vm = vm;

        titleDeck.Text = string.Format("{0} ({1})", TermDefinition.Instance.Title_TakeOverCards, worldName);

        Initialize();

        _confirmationPanel = confirmPanelObject.GetComponent<UIPanel>();
        // The confirmation panel starts dismissed and is brought in by Confirm.
        _confirmationPanel.Dismiss();//disable look
        sortButton.AddInputDelegate(OnPressSortButton);
        backButton.AddInputDelegate(OnPressReturn);
        exitButton.AddInputDelegate(OnPressConfirm);


        deckView.BeginDeckView(DeckView.DeckType.TAKEOVER,OnTapCardCallBack);//OnTapCardCallBackを登録

        InitializeDeckCard();

        _initialized = true;

        string messageText = string.Empty;

        // Chooses the welcome text. With no more characters than the take-over number, the message
        // shows that number; otherwise it shows the computed limit. When the count equals the
        // take-over number, both give the same value, because Initialize then keeps the limit
        // equal to it.
        if (_vm.SubWorldCardCharacter.Count <= GameModel.Current.TakeOver.TakingOverCardNum)
        {
            messageText = string.Format(TermDefinition.Instance.TakeOverWelcomeMessage2, worldName, GameModel.Current.TakeOver.TakingOverCardNum);
        }
        else
        {
            messageText = string.Format(TermDefinition.Instance.TakeOverWelcomeMessage, worldName, _chooseCardsLimit);
        }

        GameModel.Current.ShowDialog(messageText
               , new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, (f) => { GameModel.Current.CloseDialog(); }));
    }

    void OnTapCardCallBack(int cardId)
    {
        deckView.ShowCardDetailFromTakeOver(cardId);
    }

    /// <summary>
    /// Polls the shared DeckView every frame once initialized; only slots on the current page are
    /// tested.
    /// </summary>
    protected void Update()
    {
        if (_initialized == false)
        {
            return;
        }
        // The flag is reset here and not read further in this class.
        if (deckView.isChangeCard)
        {
            deckView.isChangeCard = false;
        }

        DeckView.DeckStruct[] deckTargetStruct = deckStruct[_panelIndex];
        for (int i = 0; i < deckTargetStruct.Length; i++)
        {
            DeckView.DeckStruct deckTarget = deckTargetStruct[i];
            // A card already in slot i was dropped, so it is moved to another slot or taken out of
            // the deck.
            if (deckView.isDrop(deckTarget) ==true)
            {
                ChangeCardFromDeck(deckTargetStruct, i);
            }
        }
        // A card dragged from the card list was dropped, so it is placed into a slot of the
        // current page if it lies over one.
        if (deckView.isDrop()==true)
        {
            SetCardInDeck(deckView.GetCardListDragCard());
        }
    }

    /// <summary>
    /// Refills the slots with the ids stored for this world, page by page in slot order: with 7
    /// slots and 6 ids, page 0 gets five and page 1 gets one. Ids beyond the slot total are
    /// ignored, and a null list leaves every slot empty.
    /// </summary>
    void InitializeDeckCard()
    {
        var cardIds = GameModel.Current.TakeOver.GetSubWorldCardIds(_worldId);
        if (cardIds != null)
        {
            int count = 0;
            for (int panelIndex = 0; panelIndex < _cardPanelComponent.Count; panelIndex++)
            {
                DeckView.DeckStruct[] deckStructList = deckStruct[panelIndex];
                for (int i = 0; i < deckStructList.Length; i++)
                {
                    if (count < cardIds.Count)
                    {
                        int? newCardId = cardIds[count++];
                        Vector3 targetPos = deckStructList[i].targetPos;

                        deckView.CreateDeckCard(newCardId.Value, deckStructList[i], targetPos);
                        // Replaces the slot's placeholder on the panel with the object the slot
                        // now holds.
                        _cardPanelComponent[panelIndex].ChangeItem(i, deckStructList[i].gameObject);
                    }
                }
            }
        }
        // Runs even when no ids were stored, so the count then reads 0 of the limit.
        UpdateDeckTexts();
    }

    /// <summary>
    /// The count covers all pages, but the navigation hint follows only the current page: it is
    /// shown while that page has no card.
    /// </summary>
    void UpdateDeckTexts()
    {
        int currentNum = getDeckSetCardNum();
        navigationBalloon.SetActiveRecursively(!IsDeckSet());
        takeOverCardCount.Text = string.Format(TermDefinition.Instance.TakeOverCardsCount, currentNum, _chooseCardsLimit);
    }

    /// <summary>
    /// Instantiates one page under the selected-cards area at its local origin, hidden. The caller
    /// must call Create on it before adding items.
    /// </summary>
    TakeOverCardsSelectionPanel CreateCardPanels()
    {
        GameObject panel = (GameObject)Instantiate(cardPanelPrefab);
        var panelComponent = panel.GetComponent<TakeOverCardsSelectionPanel>();
        panel.transform.parent = selectedCardsArea.transform;
        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.SetActiveRecursively(false);

        return panelComponent;
    }

    bool IsTransitioning()
    {
        return false;
    }

    /// <summary>
    /// Acts on taps only. It dismisses the current page forward and brings in the next one; on the
    /// last page the index stays put. UpdatePanelButton also refreshes the texts, so the hint
    /// balloon follows the new page.
    /// </summary>
    protected void OnPressNext(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (IsTransitioning() == false)//Don't change panel when transitioning
            {
                if (_panelIndex < _cardPanelComponent.Count - 1)
                {
                    _cardPanelComponent[_panelIndex].GetPanel().StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
                    if (_panelIndex + 1 < _cardPanelComponent.Count)
                    {
                        _cardPanelComponent[_panelIndex + 1].GetPanel().StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
                    }

                    _panelIndex++;
                }
                UpdatePanelButton();
            }
        }
    }

    /// <summary>
    /// Mirrors OnPressNext, moving back one page; on page 0 it only refreshes the buttons.
    /// </summary>
    protected void OnPressPrev(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (IsTransitioning() == false)//Don't change panel when transitioning
            {
                if (_panelIndex > 0)
                {
                    _cardPanelComponent[_panelIndex].GetPanel().StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
                    if (_panelIndex - 1 >= 0)
                    {
                        _cardPanelComponent[_panelIndex - 1].GetPanel().StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
                    }
                    _panelIndex--;
                }
                UpdatePanelButton();
            }
        }
    }


    /// <summary>
    /// Enables the arrows by position: with three pages, page 0 disables Prev and page 2 disables
    /// Next.
    /// </summary>
    void UpdatePanelButton()
    {
        nextButton.controlIsEnabled = _panelIndex < _cardPanelComponent.Count - 1;
        prevButton.controlIsEnabled = _panelIndex > 0;

        UpdateDeckTexts();
    }

    IEnumerator InitializeDeckPosition(int? cardId, int i)
    {
        _initialized = false;
        // 各カードが一定の間隔で飛んでくるように wait
        yield return new WaitForSeconds(i * 0.07f);

        if (cardId != null)//cardがnullでない場合
        {
            Vector3 pos = new Vector3(0, 0, 0);

            // 子は飛んでくる前提なのであらかじめ上に退避
            pos.y += 20;

            DeckView.DeckStruct[] deckList = deckStruct[_panelIndex];
            deckView.CreateDeckCard((int)cardId, deckList[i], pos);
            deckView.UpdatePosition(deckList[i]);
        }
        _initialized = true;
    }

    /// <summary>
    /// If the dropped card lies over a slot of the current page, that slot's card is overridden and
    /// the panel shows the new object; otherwise nothing is placed. In both cases the drag is ended
    /// and the count refreshed.
    /// </summary>
    public void SetCardInDeck(GameObject dragCardPrefab)
    {
        int index;
        DeckView.DeckStruct[] cardList = deckStruct[_panelIndex];
        if (deckView.isBehindDeck(dragCardPrefab, cardList, out index))
        {
            deckView.OverrideDeck(dragCardPrefab, cardList[index]);
            _cardPanelComponent[_panelIndex].ChangeItem(index, cardList[index].gameObject);
        }

        deckView.DragEnd();

        UpdateDeckTexts();
    }

    //remove card from deck in drag and drop case
    void ChangeCardFromDeck(DeckView.DeckStruct[] deckStructList, int index)
    {
        // The dragged slot first loses its object on the panel, where a placeholder takes its
        // place. If the card was dropped over another slot, DeckView swaps the two and the panel
        // shows the target slot's object; otherwise the card is removed from the deck.
        int changedCardIndex;
        DeckView.DeckStruct targetDeckStruct = deckStructList[index];
        _cardPanelComponent[_panelIndex].ChangeItem(index, new GameObject());

        if (deckView.isBehindDeck(targetDeckStruct.gameObject, deckStructList, out changedCardIndex))
        {
            deckView.ChangeDeck(deckStructList, index, changedCardIndex, targetDeckStruct.gameObject.transform.position);

            _cardPanelComponent[_panelIndex].ChangeItem(changedCardIndex, deckStruct[_panelIndex][changedCardIndex].gameObject);
        }
        else
        {
            deckView.RemoveCard(targetDeckStruct);
        }
        deckView.DragEnd();
        UpdateDeckTexts();
    }

    /// <summary>
    /// Requires a CardThumbnailView on the object; its CardId is cast to int.
    /// </summary>
    int GetCardId(GameObject card)
    {
        var view = card.GetComponent<CardThumbnailView>();
        return (int)view.CardId;
    }

    /// <summary>
    /// Counts filled slots across every page. Confirm needs this to equal _chooseCardsLimit, and
    /// Return shows a warning when it is above zero.
    /// </summary>
    int getDeckSetCardNum()
    {
        int count = 0;
        foreach (var cards in deckStruct)
        {
            foreach (var card in cards)
            {
                if (card.gameObject != null)
                {
                    count++;
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Ids come out in page-then-slot order, matching the layout the player sees.
    /// </summary>
    List<int> getDeckSetCardIds()
    {
        List<int> list = new List<int>();
        foreach (var cards in deckStruct)
        {
            foreach (var card in cards)
            {
                if (card.gameObject != null)
                {
                    list.Add(GetCardId(card.gameObject));
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Checks the current page only, not the whole deck.
    /// </summary>
    bool IsDeckSet()
    {
        foreach (var deckCard in deckStruct[_panelIndex])
        {
            if (deckCard.gameObject != null)
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// The slots add up to the limit, so a mismatch at Confirm always means too few cards; this
    /// dialog reports the required number.
    /// </summary>
    void WarningLackCardDialogWindow()
    {
        GameModel.Current.ShowDialog(string.Format(TermDefinition.Instance.TakeOverLackCardMessage, _chooseCardsLimit)
                                      , new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok, (f) => { GameModel.Current.CloseDialog(); }));
    }

    /// <summary>
    /// Asks TakeOver for a message about important cards among the chosen ids. A non-empty message
    /// opens an Accept/Decline dialog where only Accept runs AcceptFunc; an empty one runs
    /// AcceptFunc at once.
    /// </summary>
    void CheckImportantCards(List<int> cardIds, System.Action AcceptFunc)
    {
        var message = GameModel.Current.TakeOver.GetImportantCardsMessage(cardIds,_vm.SubWorldCardCharacter);
        if (message != string.Empty)//メッセージがある場合はダイアログボックスに突入
        {
            GameModel.Current.ShowDialog(string.Format(TermDefinition.Instance.TakeOverImportantCardsDialogMessage, "[#FF3C3C]"+message + "[#24162A]")
                                                    , new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, (f) => { GameModel.Current.CloseDialog(); AcceptFunc(); })
                                                    , new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, (f) => { GameModel.Current.CloseDialog(); })
                                                    , CommonDialogWindow.DialogSize.Middle, CommonDialogWindow.AlignmentType.Left);
        }
        else
        {
            AcceptFunc();
        }
    }


    /// <summary>
    /// When TakeOver steps back to a previous sub-world, this scene is reloaded for it; otherwise
    /// the scene changer returns to the prior scene.
    /// </summary>
    void _BackScene()
    {
        if (GameModel.Current.TakeOver.BackSubWorld() == true)
        {
            GameModel.Current.SceneChanger.Change("TakeOverCards");
        }
        else
        {
            GameModel.Current.SceneChanger.Back();
        }
    }


    /// <summary>
    /// Acts on taps only. If any cards are placed, a warning dialog comes first, and the screen is
    /// left only through its Accept button.
    /// </summary>
    void OnPressReturn(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            //セットカード数が0でない場合は注意事項を表示
            if (getDeckSetCardNum() > 0)
            {
                GameModel.Current.ShowDialog(TermDefinition.Instance.TakeOverSetCardWarningMessage
                   , new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, (f) => { GameModel.Current.CloseDialog(); _BackScene(); })
                   , new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, (f) => { GameModel.Current.CloseDialog(); }));
            }
            else
            {
                _BackScene();
            }
        }
    }

    /// <summary>
    /// Acts on taps only. It requires every slot to be filled, then runs the important-card check,
    /// then opens the confirmation panel. Both callbacks capture the same cardIds list, so the
    /// panel shows exactly what is passed on.
    /// </summary>
    void OnPressConfirm(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (getDeckSetCardNum() == _chooseCardsLimit)
            {
                var cardIds = getDeckSetCardIds();

                CheckImportantCards(cardIds, () =>
                    {
                        var config =
                            confirmPanelObject.GetComponent<TakeOverCardsConfirmationPanel>();
                        config.SetData(_vm.SubWorldCardCharacter, cardIds,
                            () => { _NextSubWorldFunc(cardIds); });
                        _confirmationPanel.BringIn();
                    });
            }
            else
            {
                WarningLackCardDialogWindow();
            }


        }
    }


    void OnPressSortButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            deckView.CreateSortDialog(null);
        }
    }



}
