/*
 * Builds the take-over confirmation list when the scene starts. After fading in and wiring the
 * view's buttons, it walks every sub-world's chosen cards, adding a tag row for the world followed
 * by one row per card to a single scroll list. Decision moves on to the user registration scene,
 * and Back returns to the previous scene.
 */
using UnityEngine;

using FennoRo.Models;
using FennoRo.RPC;

public class TakeOverConfirmationController : MonoBehaviour
{
    [SerializeField] TakeOverConfirmationView view;
    [SerializeField] GameObject takeOverCardListItemPrefab;
    [SerializeField] GameObject takeOverTagItemPrefab;
    [SerializeField] UIScrollList takeOverCardsScrollList;


    void Start()
    {
        GameModel.Current.Fader.AdjustScreen();
        GameModel.Current.Fader.FadeIn();

        view.DecisionButton.SetInputDelegate(OnDecisionButton);
        view.BackButton.SetInputDelegate(OnBackButton);

        var model = GameModel.Current;

        foreach (TakingOverSubWorldCards cards in model.TakeOver.SubWorldCards)
        {
            // The shared card collection is re-initialized with this world's cached characters
            // before its ids are looked up, so each world's cards resolve against that world's
            // data.
            var cardCharacters = model.TakeOver.SubWorldCardCharacterCache[cards.WorldId];
            model.Card.Cards.Init(cardCharacters);

            GameObject takeOverTag = (GameObject)Instantiate(takeOverTagItemPrefab);
            var tagItem = takeOverTag.GetComponent<TakeOverCardTagItem>();

            UIListItemContainer item = takeOverTag.GetComponent<UIListItemContainer>();
            // The tag is added before the card rows so it heads them. Its text is set only after
            // the loop, once insertCount holds the world's card total.
            takeOverCardsScrollList.AddItem(item);

            int insertCount = 0;
            foreach (var c in cards.CardId)
            {
                var cardAndMaster = model.Card.Cards.GetCardAndMaster(c);

                GameObject takeOverCardListItem = (GameObject)Instantiate(takeOverCardListItemPrefab);
                var cardItem = takeOverCardListItem.GetComponent<TakeOverCardListItem>();
                cardItem.SetData(cardCharacters, cardAndMaster);

                foreach (var s in cardItem.BackGrounds)
                {
                    // Row shading alternates within each world: even positions are white and odd
                    // ones light gray, restarting after each tag.
                    s.SetColor(insertCount % 2 ==0 ? new Color(1f, 1f, 1f) : new Color(0.85f, 0.85f, 0.85f));
                }

                item = takeOverCardListItem.GetComponent<UIListItemContainer>();
                takeOverCardsScrollList.AddItem(item);
                insertCount++;
            }
            TakingOverWorldInfo info = model.TakeOver.GetTakingOverWorldInfo(cards.WorldId);
            // Without world info, the tag is left blank.
            if (info != null)
            {
                tagItem.TakeOverCardsOfWorld.Text = string.Format(TermDefinition.Instance.TakeOverCardsOfSubWorldInfo, info.WorldName, insertCount);
            }
            else
            {
                tagItem.TakeOverCardsOfWorld.Text = string.Empty;
            }
        }
    }

    void OnBackButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Back();
        }
    }

    void OnDecisionButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            //ユーザー名の登録
            GameModel.Current.SceneChanger.Change("TakeOverUserRegistration");
        }
    }

}
