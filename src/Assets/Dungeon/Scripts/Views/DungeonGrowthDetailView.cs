/*
 * Fills a panel that lists growth per character, one row for each slot in elems, and sends taps on
 * both close buttons to a single event. Start sets the localized title, the stat names one per
 * line and the button text. Show then fills or clears the rows.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.Infrastructure;
using FennoRo.RPC;

public class DungeonGrowthDetailView : MonoBehaviour
{

    [SerializeField]
    private CommonPanelBackground background;

    [SerializeField]
    private UIButton exitButton;

    [SerializeField]
    private SpriteText statusLabels;

    [SerializeField]
    private GameObject[] elems;

    public event Action OnButton;

    
    public void Start()
    {
        background.Title = TermDefinition.Instance.DungeonGrowthDetailTitle;

        statusLabels.Text = TermDefinition.Instance.TotalCombatPower + "\n" +
                            TermDefinition.Instance.MaxHP + "\n" +
                            TermDefinition.Instance.MaxMP + "\n" + 
                            TermDefinition.Instance.AttackPoint + "\n" +
                            TermDefinition.Instance.SpeedPoint + "\n" +
                            TermDefinition.Instance.MovePoint + "\n" +
                            TermDefinition.Instance.DestroyPower;
        exitButton.Text = TermDefinition.Instance.Close;

        background.CloseButton.SetInputDelegate(_OnButton);
        exitButton.SetInputDelegate(_OnButton);
    }


    public void Show(IEnumerable<DungeonCharacterGrowInfo> growInfo)
    {
       
        // Keeps only growth entries whose card the player owns, and these fill rows in order. For
        // example, three such entries and five rows fill rows 0 to 2 and clear rows 3 and 4.
        var has_cards = growInfo.Where(x => GameModel.Current.Card.Cards.Any(y => y.CardId == x.CardId));
        for (var i = 0; i < elems.Count(); i++)
        {
            if (i < has_cards.Count())
            {
                elems[i].GetComponent<DungeonGrowthDetailElement>().SetData(has_cards.ElementAt(i));
            }
            else
            {
                elems[i].GetComponent<DungeonGrowthDetailElement>().ClearData();
            }
        }
    }

    private void _OnButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            if (OnButton != null)
            {
                OnButton();
                // Clearing the event after it fires means each subscriber runs once, and later
                // taps do nothing until someone subscribes again.
                OnButton = null;
            }
            
        }
    }
}
