/*
 * Fills one skill slot of a card's detail panel. Awake caches the child label and button
 * references by child name; the Comment and Button children are optional. SetData blanks every
 * child label and hides the button, then writes the skill at the given slot index, or a nothing
 * label when the card has fewer skills. SetButtonDelegate is a separate, later call that labels,
 * arms and shows the delete button for a given skill.
 */
using UnityEngine;
using System;
using FennoRo.Constant;
using FennoRo.ViewModels;
using FennoRo.RPC;
using FennoRo.Models;

public class SkillDetail : MonoBehaviour
{
    // UI参照を保持します。
    private SpriteText header;
    private SpriteText skillName;
    private SpriteText mpLabel;
    private SpriteText mp;
    private SpriteText expLabel;
    private SpriteText exp;
    private SpriteText comment;
    private UIButton button;

	// Use this for initialization
    void Awake(){
        // Runs in Awake so the references are ready before SetData or SetButtonDelegate is called.
        RegistReference();
    }
    
    // UI参照を保持します。
    private void RegistReference(){
        header      = transform.Find("Header").GetComponent<SpriteText>();
        skillName   = transform.Find("TopLabel").GetComponent<SpriteText>(); 
        mpLabel     = transform.Find("MiddleLabel").GetComponent<SpriteText>();
        mp          = transform.Find("MiddleAmount").GetComponent<SpriteText>();
        expLabel    = transform.Find("BottomLabel").GetComponent<SpriteText>();
        exp         = transform.Find("BottomAmount").GetComponent<SpriteText>();
        // When Comment or Button is absent the field stays null, and every later use checks for
        // null.
        var commentObj = transform.Find("Comment");
        if(commentObj != null){
            comment     = commentObj.GetComponent<SpriteText>();
        }
        var buttonObj = transform.Find("Button");
        if(buttonObj != null){
            button = buttonObj.GetComponent<UIButton>();
        }
    }
    
    /// <summary>
    /// 渡されたデータをテキストにセットします。
    /// </summary>
    /// <param name='pair'>
    /// Pair.
    /// </param>
    public void SetData(int index, CardMasterPair pair){
        // Clearing first means labels that SetTextParams does not write, such as MP and exp for an
        // empty slot, show blank instead of a previous skill's values.
        SetEmptyParams();
        SetTextParams(index, pair);
    }
    
    
    /// <summary>
    /// Buttonのインタラクションを追加し、表示する。
    /// </summary>
    /// <param name='buttonCallBack'>
    /// Button call back.
    /// </param>
    public void SetButtonDelegate(Skill skill, Action<POINTER_INFO> buttonCallBack){
        // Does nothing when the prefab has no Button child or no callback is given.
        if(button != null && buttonCallBack != null){
            button.Text = TermDefinition.Instance.Delete;
            // Adapts the ref-parameter input delegate to the Action signature; every pointer event
            // is forwarded, not only release.
            button.SetInputDelegate((ref POINTER_INFO ptr) => buttonCallBack(ptr));
            button.data = skill;
            // A null skill keeps the button hidden, so an empty slot never shows a delete button.
            button.Hide(skill == null);
        }
    }
    
    
    /// <summary>
    /// テキストにパラメータをセットします
    /// </summary>
    /// <param name='pair'>
    /// Pair.
    /// </param>
    private void SetTextParams(int index, CardMasterPair pair){
        // The header number is 1-based: index 0 shows the Skill term followed by 1.
        header.Text = TermDefinition.Instance.Skill + (index + 1);
        // Indexes at or beyond the card's skill count are treated as empty slots.
        if(index < pair.Card.Skill.Count){
            Skill skill                     = pair.Card.Skill[index];
            var skillMaster                 = GameModel.Current.Master.GetSkillMaster(skill.SkillId);
            skillName.Text                  = skillMaster.SkillName + " Lv" + skill.SkillLevel;
            
            mpLabel.Text                    = TermDefinition.Instance.Consumption + TermDefinition.Instance.MP;
            mp.Text                         = skillMaster.GetMp(skill.SkillLevel).ToString();
            
            var nextExp                     = skillMaster.GetNextExp(skill.SkillLevel);
            // A next-level exp of 0 marks the maximum level: the label gets a markup prefix plus
            // the max-level term and the amount is cleared.
            if(nextExp == 0){
                expLabel.Text               = "[#E495FF]" + TermDefinition.Instance.IsLevelMax;
                exp.Text                    = string.Empty;
            }else{
                expLabel.Text               = TermDefinition.Instance.ToNextLevel;
                // Remaining exp is clamped at 0, e.g. nextExp 100 and SkillExp 40 shows 60Exp,
                // while SkillExp 120 shows 0Exp.
                var to                      = nextExp - skill.SkillExp;
                exp.Text                    = (to < 0 ? 0 : to) + "Exp";
            }

            if(comment != null){
	            comment.Text                    = GameModel.Current.Card.Cards.GetSkillDetailText(pair.Card.CardId, index);
            }
        }else{
            skillName.Text                  = TermDefinition.Instance.Nothing;
        }
    }
    
    /// <summary>
    /// テキストのパラメータを空にします
    /// </summary>
    private void SetEmptyParams(){
        foreach(SpriteText obj in GetComponentsInChildren<SpriteText>()){
            obj.Text = string.Empty;
        }
        if(button != null){
            // The button stays hidden until SetButtonDelegate shows it again.
            button.Hide(true);
        }
    }
}
