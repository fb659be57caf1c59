/*
 * Runs the panel for changing one skill on a card: putting it into stock for CP or deleting it for
 * SP. SetDetail builds a single skill panel and wires the buttons. It then asks the server for the
 * card's stock status and shows the panel only when the answer arrives. Each button first checks
 * points, then asks for confirmation, then sends the request. A success dialog refreshes the
 * shared CardSkillView from the model and dismisses this panel. selectedSkill,
 * selectedSkillMaster, selectCardPair and expectedSkill are set by SetDetail and read by every
 * later handler, so SetDetail must run first.
 */
using UnityEngine;
using System;

using FennoRo.Models;
using FennoRo.RPC;
using Solleren.IteratorTasks;

public class CardSkillOperateView : MonoBehaviour
{
	/// <summary>
	/// The delete button moves to this x position when no stock charge item exists and the stock
	/// button is hidden.
	/// </summary>
	const float SkillDeleteButtonPosX = 0.0f;
	/// <summary>
	/// A new vector is built on each read, so callers cannot change the stored position.
	/// </summary>
	public Vector3 skillDetailPosition {
	    get{
	      return new Vector3( 0.0f, 6.0f, -0.2f );
	    }
	}

	[SerializeField] GameObject skillDetailItemPrefab;
	[SerializeField] CommonPanelBackground background;
	[SerializeField] UIButton stockButton;
	[SerializeField] UIButton deleteButton;
	[SerializeField] UIButton helpButton;
    [SerializeField] SpriteText descriptionText;
    [SerializeField] SpriteText stokNumText;

	CardSkillView cardSkillView;
	CardMasterPair selectCardPair;
	Skill selectedSkill;
	SkillMaster selectedSkillMaster;
	/// <summary>
	/// The skill as the stock check reports it; the stock confirmation dialog shows its level.
	/// </summary>
	Skill expectedSkill;
	GameObject skillPanel;

    /// <summary>
    /// Drops every reference when the component is destroyed.
    /// </summary>
    void OnDestroy() {
      skillDetailItemPrefab = null;
      background = null;
      stockButton = null;
      deleteButton = null;
      helpButton = null;
      descriptionText = null;
      stokNumText = null;
      cardSkillView = null;
      selectCardPair = null;
      selectedSkill = null;
      selectedSkillMaster = null;
      expectedSkill = null;
      skillPanel = null;
    }

	public void SetDetail( int index, Skill selectedSkill, CardMasterPair pair, Action callback ) {
		// Looked up again on each call rather than cached at startup.
		cardSkillView = GameObject.Find( "CardDetailPanel" ).transform.FindChild( "SkillView" ).GetComponent<CardSkillView>();
		// One panel instance is created and reused on later calls; it stays hidden until the stock
		// check returns.
		if( skillPanel == null ) {
			skillPanel = Instantiate( skillDetailItemPrefab ) as GameObject;
		}
		skillPanel.SetActiveRecursively( false );
		skillPanel.transform.parent = transform;
		skillPanel.transform.localPosition = skillDetailPosition;
		selectCardPair = pair;
		this.selectedSkill = selectedSkill;
		selectedSkillMaster = GameModel.Current.Master.GetSkillMaster( selectedSkill.SkillId);
		cardSkillView.SetData( skillPanel, index, pair, true );
		background.Title = TermDefinition.Instance.SkillOperateTitle;
		background.CloseButton.SetInputDelegate( OnCloseButton );
		deleteButton.Text = TermDefinition.Instance.Delete;
		deleteButton.SetInputDelegate( OnSkillDeleteButton );
		helpButton.SetInputDelegate( OnHelpButton );

		ChargeItemMaster stockMaster = GameModel.Current.Master.GetChargeMaster( ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_SKILL_STOCK );
		// Without a stock charge item, the stock button is hidden and the delete button is moved
		// into its place. Otherwise the button is enabled only while the item is on sale, and its
		// label shows the price in CP.
		if( stockMaster != null ) {
			stockButton.controlIsEnabled = stockMaster.IsSold;
			stockButton.Text = TermDefinition.Instance.SkillStock + "\n" + stockMaster.Price + TermDefinition.Instance.CP;
			stockButton.SetInputDelegate( OnSkillStockButton );
		}else{
			stockButton.Hide(true);
			Vector3 pos = deleteButton.transform.localPosition;
			pos.x = SkillDeleteButtonPosX;
			deleteButton.transform.localPosition = pos;
		}

        int cardId = selectCardPair.Card.CardId;
        int skillId = selectedSkill.SkillId;
        int stockMax = GameModel.Current.Master.SmallMasters.Data.SkillStockLimit;
        // The loading indicator stays up until the CheckSkillStock callback ends it. The callback
        // also reactivates the panel and calls callback, so the caller learns when the panel is
        // ready.
        GameModel.Current.IndicatorController.BeginIndicator();
        GameModel.Current.SkillStock.CheckSkillStock( cardId, skillId, ( t ) => {
            expectedSkill = t.Skill;
            GameModel.Current.IndicatorController.EndIndicator();
            // With a limit of 5, a quantity of 3 shows the warning message and the count in the
            // dark color tag. A quantity of 5 shows the limit message in the red tag and disables
            // the stock button, even when the item is on sale.
            if( t.StockQuantity < stockMax ) {
                descriptionText.Text = "[#24162A]" + t.WarningMessage;
                stokNumText.Text = string.Format( TermDefinition.Instance.StockNum, t.StockQuantity, stockMax );
            } else {
                descriptionText.Text = "[#FF3C3C]" + TermDefinition.Instance.LimitStockMessage;
                stokNumText.Text = "[#FF3C3C]" + string.Format( TermDefinition.Instance.StockNum, t.StockQuantity, stockMax );
                stockButton.controlIsEnabled = false;
            }
            skillPanel.SetActiveRecursively( true );
            callback();
        } );
	}

	void HideSkillOperatePanel() {
		GetComponent<UIPanel>().Dismiss();
	}

	void OnSkillStockButton( ref POINTER_INFO ptr ) {
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			ChargeItemMaster cardMaster = GameModel.Current.Master.GetChargeMaster( ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_SKILL_STOCK );
			int currentCP = GameModel.Current.User.UserPoint.Cp;
			int itemPrice = cardMaster.Price;
			string dialogMessage = string.Empty;

            // Nothing is shown once the stock count reaches the limit. Below the limit, enough CP
            // opens a confirmation dialog, and too little CP opens the shop's not-enough-CP popup
            // with the price.
            if( GameModel.Current.SkillStock.SkillStockCount < GameModel.Current.Master.SmallMasters.Data.SkillStockLimit ) {
                if( currentCP >= itemPrice ) {
                    dialogMessage = itemPrice + TermDefinition.Instance.CP + TermDefinition.Instance.Consume + "\n" +
                            selectedSkillMaster.SkillName + " Lv" + expectedSkill.SkillLevel + "\n" +
                            TermDefinition.Instance.ReserveConfirmText + "\n" +
                            "[#FF3C3C]" + TermDefinition.Instance.SkillStockNotice + "\n" +
                            "\n" + "[#24162A]" +
                      TermDefinition.Instance.CurrentCP + ":" + currentCP;
                  CommonDialogWindow.ButtonStruct leftButtonStruct = new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Accept, ( string arg ) => {
                              int cardId = selectCardPair.Card.CardId;
                              int skillId = selectedSkill.SkillId;
                              GameModel.Current.IndicatorController.BeginIndicator();
                              // On error the indicator and dialog close but no result is shown,
                              // and the panel stays open.
                              GameModel.Current.SkillStock.ReserveSkillStock( cardId, skillId ).OnComplete( t => {
                                        GameModel.Current.IndicatorController.EndIndicator();
                                        GameModel.Current.CloseDialog();
                                        if( t.Error != null )
                                            return;
                                        ShowReserveSkillConfirmation();
                                      } );
                              return;
                          }


                          , null );

                  CommonDialogWindow.ButtonStruct rightButtonStruct = new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Decline, ( string arg ) => {
                              GameModel.Current.CloseDialog();
                              return;
                          }


                          , null );
                  GameModel.Current.ShowDialog( dialogMessage, leftButtonStruct, rightButtonStruct );
              } else {
                  GameModel.Current.ShopNotEnoughCPPopup(itemPrice);
              }
          }
      }
	}

	public void ShowReserveSkillConfirmation() {
		ShowSkillOperateResultMessage( TermDefinition.Instance.ReserveStockResopondMessage, selectedSkillMaster.SkillName );
	}

	/// <summary>
	/// Deleting costs SP. With enough SP the user confirms first; with too little SP, a single OK
	/// dialog shows the cost and the current SP.
	/// </summary>
	void OnSkillDeleteButton( ref POINTER_INFO ptr ) {
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			int currentSP = GameModel.Current.User.UserPoint.Sp;
			int deleteSkillCost = GameModel.Current.User.DeleteSkillCost;
			string dialogMessage = string.Empty;

			if( currentSP >= deleteSkillCost ) {
				dialogMessage = deleteSkillCost + TermDefinition.Instance.SP + TermDefinition.Instance.Consume + "\n" + selectedSkillMaster.SkillName + "\n" + TermDefinition.Instance.DeleteConfirmText + "\n\n" + TermDefinition.Instance.CurrentSP + ":" + currentSP;
				CommonDialogWindow.ButtonStruct leftButtonStruct = new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Accept, ( string arg ) => {
							GameModel.Current.IndicatorController.BeginIndicator();
							// The confirmation dialog closes at once, while the indicator stays up
							// until DeleteSkill calls ShowSkillDeleteConfirmation.
							GameModel.Current.Card.Cards.DeleteSkill( selectedSkill.SkillId, selectCardPair.Card.CardId, false, ShowSkillDeleteConfirmation );
							GameModel.Current.CloseDialog();
							return;
						}


						, null );

				CommonDialogWindow.ButtonStruct rightButtonStruct = new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Decline, ( string arg ) => {
							GameModel.Current.CloseDialog();
							return;
						}


						, null );
				GameModel.Current.ShowDialog( dialogMessage, leftButtonStruct, rightButtonStruct );
			} else {
				dialogMessage = string.Format( TermDefinition.Instance.NotEnoughSPForDeleteSkill, deleteSkillCost ) + "\n" + TermDefinition.Instance.CurrentSP + ":" + currentSP;
				GameModel.Current.ShowDialog( dialogMessage, new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Ok, ( string arg ) => {
				GameModel.Current.CloseDialog();
				return;
			}, null ), null );
			}
		}
	}




	/// <summary>
	/// Completion handler for DeleteSkill. It ends the indicator started when the delete was
	/// accepted, then shows the result.
	/// </summary>
	public void ShowSkillDeleteConfirmation() {
		GameModel.Current.IndicatorController.EndIndicator();
		ShowSkillOperateResultMessage( TermDefinition.Instance.DeleteResopondMessage, selectedSkillMaster.SkillName );
	}



	void OnCloseButton( ref POINTER_INFO ptr ) {
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			HideSkillOperatePanel();
		}
	}

	void OnHelpButton( ref POINTER_INFO ptr ) {
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			// Builds the help page address from the HTML base, the user's TssID and fixed page
			// parameters, then switches to the Help scene.
			GameModel.Current.TargetHelpURL = GameModel.Current.HtmlBaseURL + "/help/detail.php?TSSID=" + GameModel.Current.User.TssID + "&cid=6&page_name=union6";
			GameModel.Current.SceneChanger.Change( "Help" );
		}
	}

	/// <summary>
	/// The message is a format string that takes the skill name.
	/// </summary>
	void ShowSkillOperateResultMessage( string message, string skillName ) {
		GameModel.Current.ShowDialog( string.Format( message, skillName ), new CommonDialogWindow.ButtonStruct( TermDefinition.Instance.Close, ( string arg ) => {
					// The operation changed the card's skills, so the pair is read again from the
					// model before CardSkillView redraws its outline and detail.
					selectCardPair = GameModel.Current.Card.Cards.GetCardAndMaster( selectCardPair.Card.CardId );
					cardSkillView.SetOutline( selectCardPair );
					cardSkillView.UpdateSkillDetail();

					GameModel.Current.CloseDialog();
					HideSkillOperatePanel();
					return;
				}


				, null ), null );
	}
}
