/*
 * Shows the cards chosen for carrying over as a confirmation list and, on Next, dismisses itself
 * and then runs the callback given to SetData. Start labels and wires the two buttons. SetData
 * fills the scroll list with one prefab row per card id and builds the sub-world summary and the
 * caution text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FennoRo.RPC;
using FennoRo.Models;

public class TakeOverCardsConfirmationPanel : MonoBehaviour
{

	[SerializeField]
	private GameObject takeOverCardListItemPrefab;
	[SerializeField]
	private UIScrollList takeOverCardsScrollList;
	[SerializeField]
	private SpriteText takeOverCardsOfWorldMessage;
	[SerializeField]
	private SpriteText messageText;
	[SerializeField]
	private UIButton nextButton;
	[SerializeField]
	private UIButton backButton;
	
	private System.Action _NextFunc;

    public void Start()
    {
        backButton.Text = TermDefinition.Instance.Back;
        nextButton.Text = TermDefinition.Instance.Next;
        backButton.SetInputDelegate(OnBackButton);
        nextButton.SetInputDelegate(OnNextButton);
    }

	/// <summary>
	/// Stores NextFunc for the Next button. Each card is looked up by id in the player's card
	/// model, while subWorldCardCharacter is passed to every row and to the important-card check.
	/// </summary>
	public void SetData (List<CardCharacter> subWorldCardCharacter, IEnumerable<int> cardIds, System.Action NextFunc)
	{
		this._NextFunc = NextFunc;

		int num = 0;
		// Row backgrounds alternate on the low bit of num: rows 0, 2 and 4 get white, and rows 1
		// and 3 get the 0.85 gray.
		Color[] colors = new Color[] { new Color(1.0f, 1.0f, 1.0f), new Color(0.85f, 0.85f, 0.85f) };

		this.takeOverCardsScrollList.ClearList (true);
		// ここでは選んだカードを表示する

		foreach (var cardId in cardIds) {
			var cards = GameModel.Current.Card.Cards.GetCardAndMaster (cardId);
			GameObject takeOverCardListItemObject = Instantiate (this.takeOverCardListItemPrefab) as GameObject;
			TakeOverCardListItem takeOverCardListItem = takeOverCardListItemObject.GetComponent<TakeOverCardListItem> ();
			UIListItemContainer uiListItemContainer = takeOverCardListItemObject.GetComponent<UIListItemContainer> ();

			takeOverCardListItem.SetData (subWorldCardCharacter, cards);

			foreach (SimpleSprite backGrounds in takeOverCardListItem.BackGrounds)
			{
				backGrounds.SetColor(colors[num & 1]);
			}

			num++;

			this.takeOverCardsScrollList.AddItem (uiListItemContainer);
		}

		var worldInfo = GameModel.Current.TakeOver.GetSubWorld ();

		if (worldInfo != null) {
			// After the loop, num equals the number of card ids, so it is the count shown in the
			// summary.
			takeOverCardsOfWorldMessage.Text = string.Format (TermDefinition.Instance.TakeOverCardsOfSubWorldInfo, worldInfo.WorldName, num);

			var IportantCardsMessage = GameModel.Current.TakeOver.GetImportantCardsMessage (cardIds, subWorldCardCharacter);
		
			this.messageText.Text = "[#24162A]";

			// The important-card caution is added only when that message is non-empty. The delete
			// caution is appended after it in every case.
			if (IportantCardsMessage != string.Empty){
				this.messageText.Text += string.Format(TermDefinition.Instance.TakeOverImportantCardsCautionMessage, "[#FF3C3C]" + IportantCardsMessage + "[#24162A]")+ "\n";
			}

			this.messageText.Text +=TermDefinition.Instance.TakeOverDeleteCardsCautionMessage;
		
		
		} else {
			takeOverCardsOfWorldMessage.Text = string.Empty;
		}

	}

	private void ClosePanel ()
	{
		UIPanel uiPanel = GetComponent<UIPanel> ();
		uiPanel.Dismiss ();
	}

	private void OnBackButton (ref POINTER_INFO ptr)
	{
		// Only taps act; any other pointer event on the button is ignored.
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) {
			return;
		}
		this.ClosePanel ();
	}

	private void OnNextButton (ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) {
			return;
		}

		// The panel is dismissed before NextFunc runs, so the callback runs with the panel already
		// closed.
		this.ClosePanel ();

		if (this._NextFunc != null) {
			this._NextFunc ();
		}
	}
}
