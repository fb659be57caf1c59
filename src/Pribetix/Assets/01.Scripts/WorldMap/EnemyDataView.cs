/*
 * Shows the name of an encountered monster. Begin blanks the label, and SetData looks the card
 * number up in the master data and writes the EncounterMonster term, a colon and the character
 * name.
 */
using FennoRo.Map;
using FennoRo.Models;
using UnityEngine;

public class EnemyDataView : MonoBehaviour
{
    [SerializeField]
    private SpriteText cardName;

    public void Begin()
    {
        if (this.cardName != null)
        {
            this.cardName.Text = string.Empty;
        }
    }

    public void SetData(int cardNumber)
    {
        var masterData = GameModel.Current.Master;
        var card = masterData.GetCardMaster(cardNumber);
        // An unknown card number leaves the previous text in place.
        if (card != null)
        {
            this.cardName.Text = TermDefinition.Instance.EncounterMonster + " : " + card.CharacterName;
        }
    }
}
