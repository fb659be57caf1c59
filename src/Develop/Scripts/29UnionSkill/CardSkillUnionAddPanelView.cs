/*
 * Links the stock list panel to the confirm panel for adding a stocked skill to a card.
 * UnionAddSetData fills the list and gives it UnionAddConfirmSetData as the selection handler.
 * Confirming sends UnionAddSkillStock and stores the returned cards in the model. A feedback
 * dialog then follows, and closing it refreshes the shared CardSkillView and dismisses both
 * panels.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;
using Solleren.IteratorTasks;

public class CardSkillUnionAddPanelView : MonoBehaviour
{
  [SerializeField] GameObject cardSkillUnionAddPanel;
  [SerializeField] GameObject cardSkillConfirmUnionAddPanel;

  CardSkillUnionAddView _cardSkillUnionAddView;
  /// <summary>
  /// Fetched from the panel on first use and cached after that.
  /// </summary>
  CardSkillUnionAddView cardSkillUnionAddView {
    get{
      if( _cardSkillUnionAddView == null ) {
        _cardSkillUnionAddView = cardSkillUnionAddPanel.GetComponent<CardSkillUnionAddView>();
      }
      return _cardSkillUnionAddView;
    }
  }
  CardSkillConfirmUnionAddView _cardSkillConfirmUnionAddView;
  CardSkillConfirmUnionAddView cardSkillConfirmUnionAddView {
    get{
      if( _cardSkillConfirmUnionAddView == null ) {
        _cardSkillConfirmUnionAddView = cardSkillConfirmUnionAddPanel.GetComponent<CardSkillConfirmUnionAddView>();
      }
      return _cardSkillConfirmUnionAddView;
    }
  }
  public void Start() {
    // The confirm panel starts inactive until a stock is picked from the list.
    cardSkillConfirmUnionAddPanel.SetActiveRecursively( false );
  }

  public void UnionAddSetData( CardMasterPair pair, System.Collections.Generic.List<SkillStock> skillStocks )
  {
    cardSkillUnionAddView.SetData( pair, skillStocks, UnionAddConfirmSetData );
  }

  /// <summary>
  /// Matches the list view's action signature, so the list passes in both the card pair and the
  /// chosen stock.
  /// </summary>
  void UnionAddConfirmSetData( CardMasterPair pair, SkillStock skillStock )
  {
    CardSkillView cardSkillView = GameObject.Find( "CardDetailPanel" ).transform.FindChild( "SkillView" ).GetComponent<CardSkillView>();
    cardSkillConfirmUnionAddView.SetData( pair, skillStock, ( sk ) => {
          GameModel.Current.IndicatorController.BeginIndicator();
          GameModel.Current.SkillStock.UnionAddSkillStock( pair.Card.CardId, sk.StockId ).OnComplete( t => {
                GameModel.Current.IndicatorController.EndIndicator();
                // On error only the indicator ends, and both panels stay open.
                if (t.Error == null) {
                  // Null entries are skipped; each other returned card replaces its copy in the
                  // model.
                  foreach (var card in t.Result.Cards) {
                    if( card != null ) {
                      GameModel.Current.Card.Cards.Replace( card );
                    }
                  }
                  SkillMaster skillMaster = GameModel.Current.Master.GetSkillMaster( skillStock.Skill.SkillId );
                  string dialogMessage = string.Format( TermDefinition.Instance.SkillStockConfirmFeedback, pair.Master.CharacterName, skillMaster.SkillName, skillStock.Skill.SkillLevel );
                  GameModel.Current.ShowDialog( dialogMessage, new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Close, ( string arg ) => {
                        // Updates the captured pair to the card after the skill was added, so the
                        // outline and detail show it.
                        pair = GameModel.Current.Card.Cards.GetCardAndMaster( pair.Card.CardId );
                        cardSkillView.SetOutline( pair );
                        cardSkillView.UpdateSkillDetail();

                        GameModel.Current.CloseDialog();
                        cardSkillConfirmUnionAddView.DismissPanel();

                        cardSkillUnionAddView.GetComponent<UIPanel>().Dismiss();
                        return;
	                }, null ), null );
                }
            });
        });
  }
}
