/*
 * Writes one skill's name with level, MP cost, remaining exp and an optional comment into child
 * labels, looking each child up by name on every SetData call. It follows the same text rules as
 * SkillDetail but takes a bare Skill instead of a card slot, so there is no empty-slot case. The
 * comment comes from the skill master and level rather than from a card id and slot index.
 */
using UnityEngine;
using FennoRo.RPC;
using FennoRo.Models;

public class SkillDetailInfoView : MonoBehaviour
{
    public void SetData(Skill skill){
        // Nothing is cleared first; each call overwrites the labels it writes.
        var skillMaster                 = GameModel.Current.Master.GetSkillMaster(skill.SkillId);
        
        var skillName                   = gameObject.transform.Find("TopLabel").GetComponent<SpriteText>();
        skillName.Text                  = skillMaster.SkillName + " Lv" + skill.SkillLevel;
        
        var mpLabel                     = gameObject.transform.Find("MiddleLabel").GetComponent<SpriteText>();
        var mp                          = gameObject.transform.Find("MiddleAmount").GetComponent<SpriteText>();
        mpLabel.Text                    = TermDefinition.Instance.Consumption + TermDefinition.Instance.MP;
        mp.Text                         = skillMaster.GetMp(skill.SkillLevel).ToString();
        
        var expLabel                    = gameObject.transform.Find("BottomLabel").GetComponent<SpriteText>();
        var exp                         = gameObject.transform.Find("BottomAmount").GetComponent<SpriteText>();
        
        var nextExp                     = skillMaster.GetNextExp(skill.SkillLevel);
        if(nextExp == 0){
            expLabel.Text               = "[#E495FF]" + TermDefinition.Instance.IsLevelMax;
            exp.Text                    = string.Empty;
        }else{
            expLabel.Text               = TermDefinition.Instance.ToNextLevel;
            // Clamped at 0, so exp past the threshold never shows a negative amount.
            var to                      = nextExp - skill.SkillExp;
            exp.Text                    = (to < 0 ? 0 : to) + "Exp";
        }
        
        var commentObj                  = gameObject.transform.Find("Comment");
        // The Comment child is optional; without it no comment is written.
        if(commentObj != null){
            var comment                 = commentObj.GetComponent<SpriteText>();
            SkillMaster skillPair = GameModel.Current.Card.Cards.GetSkillMaster(skill.SkillId);
            comment.Text                = GameModel.Current.Card.Cards.GetSkillDetailText(skillPair, skill.SkillLevel);
	
		}

    }
}
