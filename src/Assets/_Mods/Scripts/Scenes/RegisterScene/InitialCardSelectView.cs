/*
 * Shows four starter cards for the player to pick one, then passes the chosen card on. Start
 * builds the cards as children of this object, hides them and fades each one in with a staggered
 * delay. Tapping a card fades it out, and when that animation ends MoveNextPanel runs.
 * MoveNextPanel fires MoveForward, fills the detail view and writes the card's number and name
 * into the shared view model. OnEnable logs the visit and shows a modal prompt. CompletedMessage
 * hides that prompt and unsubscribes itself, so each enable adds exactly one handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FennoRo.Models;

public class InitialCardSelectView : MonoBehaviour
{
	[SerializeField]
	private InitialCardDetailView	initialCardDetailView;
	[SerializeField]
	private ConversationView		conversationView;

	private const int INIT_CARD_NUM = 4;
	
	[SerializeField]
	private GameObject InitialCardPrefab;

    /// <summary>
    /// Read-only record for one starter card. CardUVs picks that card's region of the shared card
    /// texture.
    /// </summary>
    private class InitialCard
    {
        public int CardNumber { get; private set; }
        public string CardName { get; private set; }
        public string CardComment { get; private set; }
        public Rect CardUVs { get; private set; }
        
        public InitialCard(int cardNumber, string cardName, string cardComment, Rect cardUVs)
        {
            CardNumber = cardNumber;
            CardName = cardName;
            CardComment = cardComment;
            CardUVs = cardUVs;
        }
    }
	#region Initial cards
	/// <summary>
	/// Filled by CreateInitialCards in creation order, so list index i is the card whose button
	/// data is i.
	/// </summary>
	List<GameObject>  initialCardObjects = new List<GameObject>();
	#endregion
	
	/// <summary>
	/// Local position of the first card. Each later card moves right by InitialCardOffsetX, giving
	/// x = -174, -58, 58, 174 for cards 0 to 3.
	/// </summary>
	Vector3 InitialCardStartPosition = new Vector3(-174.0f, -46.0f, -1.0f);
	float InitialCardOffsetX = 116.0f;

    List<InitialCard> initialCards;

    /// <summary>
    /// Built lazily on first read from the localized term table, then cached. int.Parse throws if a
    /// configured card number is not an integer. The UV rects start at x = 0, 0.25, 0.5 and 0.75
    /// and share one width, so each card shows its own quarter of the texture.
    /// </summary>
    List<InitialCard> InitialCards
    {
        get
        {
            if (initialCards == null)
            {
                initialCards = new List<InitialCard>()
                {
                    new InitialCard(
                        int.Parse(TermDefinition.Instance.InitialFirstCardNumber),
                        TermDefinition.Instance.InitialFirstCardName,
                        TermDefinition.Instance.InitialFirstCardComment,
                        new Rect(0.0f, 0.0f, 0.21484375f, 1.0f)
                        ),
                    new InitialCard(
                        int.Parse(TermDefinition.Instance.InitialSecondCardNumber),
                        TermDefinition.Instance.InitialSecondCardName,
                        TermDefinition.Instance.InitialSecondCardComment,
                        new Rect(0.25f, 0.0f, 0.21484375f, 1.0f)
                        ),
                    new InitialCard(
                        int.Parse(TermDefinition.Instance.InitialThirdCardNumber),
                        TermDefinition.Instance.InitialThirdCardName,
                        TermDefinition.Instance.InitialThirdCardComment,
                        new Rect(0.5f, 0.0f, 0.21484375f, 1.0f)
                        ),
                    new InitialCard(
                        int.Parse(TermDefinition.Instance.InitialFourthCardNumber),
                        TermDefinition.Instance.InitialFourthCardName,
                        TermDefinition.Instance.InitialFourthCardComment,
                        new Rect(0.75f, 0.0f, 0.21484375f, 1.0f)
                        ),
                };
            }
            return initialCards;
        }
    }

    /// <summary>
    /// Must be assigned before a card is tapped, because MoveNextPanel writes the selection into
    /// it.
    /// </summary>
    private WorldSelectionViewModel viewModel;
	public WorldSelectionViewModel ViewModel{
		set{viewModel = value;}
	}
    public System.Action MoveForward;
	
	void Awake()
	{
		conversationView.gameObject.SetActiveRecursively(true);
		conversationView.Modal = true;
	}

	// Use this for initialization
	void Start ()
	{
		CreateInitialCards();
		// Unity runs OnEnable before Start on the first activation, so OnEnable's 0.5 alpha finds
		// no cards yet. The cards created here start fully transparent until their fade-in plays.
		SetMaterialColor(0.0f);
	}
	void OnEnable(){
		GameModel.Current.KpiDriver.LogEvent("InitialCardSelect");

		conversationView.Completed += CompletedMessage;
		conversationView.WindowSize = new Vector2(452.0f, 46.0f);
		conversationView.gameObject.SetActiveRecursively(true);
		conversationView.Modal = true;
		conversationView.SetMessage(TermDefinition.Instance.PleaseSelectYourInitialCard);

		// On later re-enables the cards already exist and come back at half alpha.
		SetMaterialColor(0.5f);
	}
	
	private void CreateInitialCards()
	{
		for (int i = 0; i < 4; ++i)
		{
			GameObject InitialCard = Instantiate (InitialCardPrefab) as GameObject;
			InitialCard.transform.parent = transform;
			Vector3 position = InitialCardStartPosition;
			position.x += InitialCardOffsetX * i;
			InitialCard.transform.localPosition = position;
			SimpleSprite simpleSprite = InitialCard.GetComponentInChildren<SimpleSprite>();
            simpleSprite.SetUVs(InitialCards[i].CardUVs);
			UIButton uiButton = InitialCard.GetComponentInChildren<UIButton>();
			// The button's data carries the card index, which OnCardSelected reads back to know
			// which card was tapped.
			uiButton.SetInputDelegate(OnCardSelected);
			uiButton.data = i;
            var initialCardAnimationView = InitialCard.GetComponent<InitialCardAnimationView>();
            initialCardAnimationView.SetMaterialAlpha(0);
            
            // One coroutine per card, so the fade-ins overlap with staggered starts.
            StartCoroutine(PlayInitialCardsAnimation(initialCardAnimationView, i));
			
			initialCardObjects.Add (InitialCard);
		}
	}

    private void SetMaterialColor(float alpha)
    {
        foreach (GameObject obj in initialCardObjects)
        {
            obj.GetComponent<InitialCardAnimationView>().SetMaterialAlpha(alpha);
        }
    }
    
	
	private IEnumerator PlayInitialCardsAnimation(InitialCardAnimationView anim, int index)
	{
		// Delay grows with the index: 0, 0.33, 0.67 and 1.0 seconds for cards 0 to 3.
		float sec = index / 3.0f;
		yield return new WaitForSeconds(sec);
		anim.PlayFadeInCard();
	}
	
    private void OnCardSelected(ref POINTER_INFO ptr)
    {
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// The index stored in the button's data in CreateInitialCards.
			int index = (int)((IEZDragDrop)(ptr.targetObj)).Data;
		
			// The button sits under the card root, and the animation component lives on that root.
			var flipAnimation = ptr.targetObj.transform.parent.GetComponent<InitialCardAnimationView>();
			flipAnimation.PlayFadeOutCard(()=>
			{
				MoveNextPanel(index);
			});
		}
        
	}
	
	/// <summary>
	/// MoveForward is invoked before the detail view and view model are filled, so the next panel's
	/// setup must not depend on those values at that moment.
	/// </summary>
	public void MoveNextPanel(int index)
	{
        if (MoveForward != null)
        {
            MoveForward();
        }
		initialCardDetailView.SetData(InitialCards[index].CardName, InitialCards[index].CardComment, InitialCards[index].CardUVs);
        viewModel.cardNumber = InitialCards[index].CardNumber;
        viewModel.cardName = InitialCards[index].CardName;
    }
	
	/// <summary>
	/// Unsubscribing here stops a later enable from stacking a second handler.
	/// </summary>
	private void CompletedMessage(){
		conversationView.gameObject.SetActiveRecursively(false);
		conversationView.Completed -= CompletedMessage;
	}
}
