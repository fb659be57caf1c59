/*
 * Lists a user's stocked skills so one can be picked for adding to a card. SetData brings the
 * panel in and shows the count. It rebuilds the scroll list with one SkillStockDetailView per
 * stock and gives each the caller's action. Stocks whose skill the card already has get a
 * non-selectable button. An empty list shows the no-stock message instead of the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using FennoRo.Models;
using FennoRo.RPC;

public class CardSkillUnionAddView : MonoBehaviour
{
  [SerializeField] CommonPanelBackground background;
  [SerializeField] GameObject skillDetailItemPrefab;
  [SerializeField] GameObject skillStocksList;
  [SerializeField] SpriteText skillListTitle;
  [SerializeField] SpriteText explanationText;
  [SerializeField] SpriteText skillsInStocksText;
  [SerializeField] SpriteText noSkillsInStocksText;
  UIScrollList scrollList;
  CardMasterPair selectCardPair;

  void Awake()
  {
    scrollList = skillStocksList.GetComponent<UIScrollList>();
  }

  void Start()
  {
    explanationText.Text = "[#24162A]" + TermDefinition.Instance.SkillStockExplanation;
    skillListTitle.Text = TermDefinition.Instance.SkillStockListTitle;
    background.Title = TermDefinition.Instance.SkillAndAbility;
    background.CloseButton.SetInputDelegate( OnCloseButton );
  }

  public void SetData( CardMasterPair pair, List<SkillStock> skillStocks, System.Action<CardMasterPair, SkillStock> action ) {
    selectCardPair = pair;
    UIPanel panel = GetComponent<UIPanel>();
    panel.BringIn();

    // With a null list the panel opens but keeps its previous texts and items.
    if( skillStocks == null )
      return;

    skillsInStocksText.Text = string.Format( TermDefinition.Instance.SkillsInStock, skillStocks.Count );
    // Hidden when stocks exist, shown when the list is empty.
    noSkillsInStocksText.Hide( skillStocks.Count > 0 );
    scrollList.gameObject.SetActiveRecursively( skillStocks.Count > 0 );
    // Items from an earlier call are cleared before new ones are added.
    scrollList.ClearList( true );

    if( skillStocks.Count > 0 ) {
      foreach( var stock in skillStocks ) {
        // Copied so the lambda below captures this iteration's stock.
        var skillStock = stock;
        GameObject skillDetailItem = CreateListItem();
        var skillDetail = skillDetailItem.GetComponent<SkillStockDetailView>();
        // A card with skill IDs 3 and 7 makes a stock of skill 7 CannotSelect, while a stock of
        // skill 5 gets UnionAddSelect.
        bool isPossessed = pair.Card.Skill.Any( s => s.SkillId == skillStock.Skill.SkillId );
        skillDetail.SetData( pair, skillStock, isPossessed ? SkillStockDetailView.ButtonType.CannotSelect : SkillStockDetailView.ButtonType.UnionAddSelect, action );
        scrollList.AddItem( skillDetailItem.GetComponent<UIListItemContainer>() );
      }
    } else {
      noSkillsInStocksText.Text = TermDefinition.Instance.NoSkillsInStock;
    }
  }

  GameObject CreateListItem() {
    return Instantiate( skillDetailItemPrefab ) as GameObject;
  }

  void OnCloseButton( ref POINTER_INFO ptr ) {
    if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
      GetComponent<UIPanel>().Dismiss();
    }
  }
}
