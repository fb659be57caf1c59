/*
 * Renders one stocked skill with an optional action button. SetData labels the button according to
 * ButtonType and hides it, then hands the skill text to the child SkillDetailInfoView. The button
 * is shown and wired only when both the Button child and a callback exist. On release, the
 * callback receives the selected card pair and the SkillStock read from the pressed button's data.
 */
using UnityEngine;
using System;
using FennoRo.Constant;
using FennoRo.ViewModels;
using FennoRo.RPC;
using FennoRo.Models;

public class SkillStockDetailView : MonoBehaviour
{
    public void SetData(CardMasterPair selectCardPair, SkillStock skillStock, ButtonType buttonType, Action<CardMasterPair, SkillStock> buttonAction){
        var skill                       = skillStock.Skill;
        var buttonObj                   = gameObject.transform.Find("Button");
        UIButton button                 = null;
        if(buttonObj != null){
            button                      = buttonObj.GetComponent<UIButton>();
            
            FormatButtonText(button, buttonType);
            button.Hide(true);
        }
        
        // The SkillDetailInfo child is required here, unlike the optional Button.
        var detailInfoObj               = gameObject.transform.Find("SkillDetailInfo").GetComponent<SkillDetailInfoView>();
        detailInfoObj.SetData(skillStock.Skill);
        
        if(button != null && buttonAction != null){
            button.Hide(false);
            button.SetInputDelegate((ref POINTER_INFO ptr) => {
                if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) {
                    // The stock is read back from the button data set below rather than from the
                    // captured parameter; the as-cast yields null if that data is not a
                    // SkillStock.
                    var skillStockData = ptr.targetObj.Data as SkillStock;
                    buttonAction(selectCardPair, skillStockData);
                }
            });
            
            button.data = skillStock;
        }
    }
    
    private void FormatButtonText(UIButton button, ButtonType buttonType){
        switch (buttonType) {
	    case ButtonType.CannotSelect:
	        button.Text                 = TermDefinition.Instance.SkillStockCannotSelect;
	        break;
	    case ButtonType.UnionAddSelect:
	        button.Text                 = TermDefinition.Instance.SkillStockUnionAddSelect;
	        break;
	    default:
	        button.Text                 = string.Empty;
	        break;
        }
        
        // CannotSelect still shows its label but disables input; every other type leaves the
        // button enabled.
        button.controlIsEnabled         = !(buttonType == ButtonType.CannotSelect);
    }
    
    public enum ButtonType{
        None = 0,
        CannotSelect,
        UnionAddSelect,
    }
}
