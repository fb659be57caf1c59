/*
 * Asks the user to confirm adding one stocked skill to a card. SetData brings the panel in and
 * shows the stocked skill and the card's character and rarity. It sets a confirm button that hands
 * the stock to the caller's action. This panel only reports the choice; the caller sends the
 * request and closes the panel with DismissPanel.
 */
using UnityEngine;
using System;
using FennoRo.Models;
using FennoRo.RPC;

public class CardSkillConfirmUnionAddView : MonoBehaviour {
    [SerializeField] CommonPanelBackground background;
    [SerializeField] SpriteText HeadingText;
    [SerializeField] UIButton confirmButton;
    [SerializeField] SpriteText skillHeadingText;
    [SerializeField] SpriteText cardHeadingText;
    [SerializeField] SpriteText characterName;
    [SerializeField] SpriteText rarityName;

    void Start() {
        background.Title = TermDefinition.Instance.SkillAndAbility;
        background.CloseButton.SetInputDelegate(OnCloseButton);
    }

    public void SetData( CardMasterPair pair, SkillStock skillStock, Action<SkillStock> confirmAction ) {
        UIPanel panel = GetComponent<UIPanel>();
        panel.BringIn();

		// A SkillDetailInfoView must sit at this child path under the panel.
		SkillDetailInfoView skillDetailInfoView = gameObject.transform.Find( "SkillInfo/SkillDetailInfo" ).GetComponent<SkillDetailInfoView>();
		skillDetailInfoView.SetData( skillStock.Skill );

        // Replaced on every SetData, so a tap confirms only the stock from the latest call. The
        // panel stays open after the action runs.
        confirmButton.SetInputDelegate( ( ref POINTER_INFO ptr ) => {
                if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
                    confirmAction(skillStock);
                }
          });
        HeadingText.Text = "[#24162A]" + TermDefinition.Instance.SkillStockConfirmDialogExplanation + '\n' +
        "[#FF3C3C]" + TermDefinition.Instance.SkillStockConfirmDialogOtherInfo;
        confirmButton.Text = TermDefinition.Instance.Submit;
		skillHeadingText.Text = TermDefinition.Instance.SkillStockSkillHeading;
		cardHeadingText.Text = TermDefinition.Instance.SkillStockCardHeading;
        characterName.Text = pair.Master.CharacterName;
        rarityName.Text = pair.Master.RarityDisplay;
    }

	void OnCloseButton( ref POINTER_INFO ptr ) {
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
          DismissPanel();
		}
	}

    /// <summary>
    /// Public so the owner can close this panel once the union add succeeds.
    /// </summary>
    public void DismissPanel() {
      UIPanel panel = GetComponent<UIPanel>();
      panel.Dismiss();
    }
}
