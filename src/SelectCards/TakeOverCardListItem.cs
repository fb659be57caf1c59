/*
 * Shows one card row in the take-over confirmation list and opens a detail popup when the card's
 * name is tapped. SetData fills the rarity, name, combat power, ability and skills, and stores the
 * card with its world's characters in the name button's Data. The tap handler reads that back,
 * re-initializes the shared card collection with those characters and shows the popup, whose close
 * callback destroys it.
 */
using System.Collections.Generic;
using FennoRo.Models;
using UnityEngine;
using RPC = FennoRo.RPC;

public class TakeOverCardListItem : MonoBehaviour
{
    [SerializeField] SpriteText rarity;
    [SerializeField] UIButton cardNameButton;
    [SerializeField] SpriteText combatPower;
    [SerializeField] SpriteText ability;
    [SerializeField] SpriteText skill;
    [SerializeField] List<SimpleSprite> backGrounds;

    public SpriteText Rarity { get { return rarity; } }
    public UIButton CardNameButton { get { return cardNameButton; } }
    public SpriteText CombatPower { get { return combatPower; } }
    public SpriteText Ability { get { return ability; } }
    public List<SimpleSprite> BackGrounds { get { return backGrounds; } }

    GameObject cardDetailPanel;
    CardDetailPopupView detailPopUpView;
    

    public void SetData(List<RPC.CardCharacter> subWorldCardCharacter, CardMasterPair pair)
    {
        var model = GameModel.Current;
        var abilityMaster = model.Master.GetAbilityMaster(pair.Card.AbilityId);

        Rarity.Text ="[#24162A]" + pair.Master.RarityDisplay;
        CardNameButton.Text =pair.Master.CharacterName;
        CardNameButton.Data = new SubWorldCardInfo(subWorldCardCharacter,pair);
        CardNameButton.SetInputDelegate(OnCardNameButton);
        CombatPower.Text = "[#24162A]"+TermDefinition.Instance.CombatPower + "\n" +"[#24162A]"+ model.Card.GetCombatPower(pair, false);
        Ability.Text = "[#24162A]" + abilityMaster.AbilityName;
        skill.Text = string.Empty;

        // Skills are joined with a newline between entries and none after the last, so two skills
        // give two lines with no trailing break.
        var count = 0;
        foreach (var c in pair.Card.Skill)
        {
            count++;
            skill.Text  += "[#24162A]" + GameModel.Current.Master.GetSkillMaster(c.SkillId).SkillName + "Lv" + c.SkillLevel;
            skill.Text +=  pair.Card.Skill.Count == count ? string.Empty : "\n";
        }
    }

    /// <summary>
    /// Packs the world's characters and the card pair into the single object the button's Data
    /// holds, for the tap handler to read back.
    /// </summary>
    struct SubWorldCardInfo
    {
        public List<RPC.CardCharacter> SubWorldCardCharacters;
        public CardMasterPair Pair;

        public SubWorldCardInfo(List<RPC.CardCharacter> subWorldCardCharacters, CardMasterPair pair)
        {
            SubWorldCardCharacters = subWorldCardCharacters;
            Pair = pair;
        }
    }

    void OnCardNameButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            SubWorldCardInfo info = (SubWorldCardInfo)ptr.targetObj.Data;

            // カード情報を詳細画面に適用
            GameModel.Current.Card.Cards.Init(info.SubWorldCardCharacters);

            // The panel is loaded from Resources and instantiated at z -50 only when none exists.
            // The close callback destroys it and clears the field, so the next tap loads it again.
            if (cardDetailPanel == null)//カードの初回ロード
            {
                var prefab = Resources.Load("Card/Prefabs/CardDetailPanel");
                cardDetailPanel = Instantiate(prefab, new Vector3(0f, 0f, -50f), Quaternion.identity) as GameObject;
                cardDetailPanel.name = "CardDetailPanel";
            }


            detailPopUpView = cardDetailPanel.GetComponent<CardDetailPopupView>();
            detailPopUpView.PopupFromCardList(info.Pair, null, true, OnDetailCloseCallBack, null, true);
        }

    }

    void OnDetailCloseCallBack()
    { //カードの詳細を消す 
        detailPopUpView.ClosePopup();

        Destroy(cardDetailPanel);
        cardDetailPanel = null;
    }
}
