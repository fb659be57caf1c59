/*
 * Shows the result of a card union: a row for the base card, a limit-break level row when the card
 * allows limit breaks, the deleted material cards and the gain of the first status. ShowDialog
 * builds these objects, destroying the ones from the previous call first. It keeps the skill and
 * status lists and the header so the detail button can pass them to the status result window.
 */
using UnityEngine;
using System.Collections.Generic;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;

public class UnionResultWindow : MonoBehaviour
{
    [SerializeField]
    private CommonPanelBackground background;

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private UIButton detailButton;

    [SerializeField]
    private SpriteText unionResultMessage, resultParamHeader, gainedCombatPower, tipsHeader, tipsDetail;

    [SerializeField]
    private GameObject materialCardDetailPrefab;

    [SerializeField]
    private UIPanelManager panelManager;

    [SerializeField]
    private GameObject statusWindowGameObject;

    [SerializeField]
    private GameObject cardsColumnContainerPrefab;

    /// <summary>
    /// Row object from the last ShowDialog, kept so the next call can destroy it.
    /// </summary>
    private GameObject baseCardObject;

    private List<SkillAfterUnionDetail> skillDetail;

    private List<StatusAfterUnionDetail> statusDetail;

    private GameObject materialCardsContainer;

    private GameObject limitBreakCardDisplay;

    /// <summary>
    /// Header passed to the status result window; it stays empty until ShowDialog sets it.
    /// </summary>
    private string statusHeader = string.Empty;

    void Start()
    {
        background.CloseButton.SetInputDelegate(this.OnClose);
        this.closeButton.SetInputDelegate(this.OnClose);
        this.detailButton.SetInputDelegate(this.OnDetail);

        // 言語設定
        this.unionResultMessage.Text = "[#24162A]" + TermDefinition.Instance.UnionComplete;
        this.tipsHeader.Text = TermDefinition.Instance.UnionTips;
        this.closeButton.Text = TermDefinition.Instance.Close;
        this.detailButton.Text = TermDefinition.Instance.Detail;
    }

    private void DestroyCardPrefab()
    {
        if (baseCardObject != null)
        {
            Destroy(baseCardObject);
        }

        if (materialCardsContainer != null)
        {
            Destroy(materialCardsContainer);
        }
    }

    private void CreateCardPrefab()
    {
        this.DestroyCardPrefab();

        // 強化カード情報を生成
        const float BaseCardPositionX = -73f;
        const float CardPositionY = 85f;
        const float CardPositionZ = -0.3f;

        GameObject baseCardObject = Instantiate(this.materialCardDetailPrefab) as GameObject;
        baseCardObject.transform.parent = gameObject.transform;
        baseCardObject.transform.localPosition = new Vector3(BaseCardPositionX, CardPositionY, CardPositionZ);
        // Stored in the field so DestroyCardPrefab can remove it on the next call.
        this.baseCardObject = baseCardObject;
    }

    private void DestroyCardLimitBreakPrefab()
    {
        if(limitBreakCardDisplay != null)
        {
            Destroy(limitBreakCardDisplay);
        }
    }

    private void CreateCardLimitBreakPrefab()
    {
        this.DestroyCardLimitBreakPrefab();

        // 限界突破カード情報を生成
        const float LimitBreakCardPositionX = 73f;
        const float CardPositionY = 85f;
        const float CardPositionZ = -0.1f;
        // Placed at the same height as the base card row, mirrored to the right at x = 73.
        this.limitBreakCardDisplay = Instantiate(this.materialCardDetailPrefab) as GameObject;
        this.limitBreakCardDisplay.transform.parent = gameObject.transform;
        this.limitBreakCardDisplay.transform.localPosition = new Vector3(LimitBreakCardPositionX, CardPositionY, CardPositionZ);
    }

    public void ShowDialog(int baseCardId, string tipMsg, List<CardCharacterMaster> materialCard, List<SkillAfterUnionDetail> skill, List<StatusAfterUnionDetail> status, string statusDetailHeader)
    {
        // Dialogを表示
        var controller = this.GetComponent<UIBistateInteractivePanel>();
        controller.gameObject.SetActiveRecursively(true);

        var card = GameModel.Current.Card.Cards.GetCardAndMaster(baseCardId);

        // Tips内容の設定
        this.tipsDetail.Text = tipMsg;

        // The lists are kept by reference for OnDetail.
        this.skillDetail = skill;

        this.statusDetail = status;

        this.statusHeader = statusDetailHeader;

        // Destroys the previous base card row and material container and creates a new base card
        // row; the new container is created just below.
        this.CreateCardPrefab();

        // 素材カード詳細の生成
        const float CardDetailPositionZ = -0.1f;
        this.materialCardsContainer = Instantiate(this.cardsColumnContainerPrefab) as GameObject;
        materialCardsContainer.GetComponent<CardColumnContainer>().SetData(materialCard, TermDefinition.Instance.DeletedMaterialCardsAfterUnion);
        materialCardsContainer.transform.parent = gameObject.transform;
        materialCardsContainer.transform.localPosition = new Vector3(0f, 0f, CardDetailPositionZ);

        // カード情報テーブルのヘッダー設定
        this.resultParamHeader.Text = string.Format(TermDefinition.Instance.CommonUnionResultParameterUP, card.Master.CharacterName);

        // Needs at least one status entry, and only the first one drives the gain line. Example:
        // before 100 and after 130 give "(+30)", so the line reads the name, 100, the arrow term,
        // then 130 in the tagged color with (+30).
        var statusValuePlus = (status[0].AfterUnion - status[0].BeforeUnion).ToString();

        // 戦力詳細テーブルの変更後パラメータを表示
        this.gainedCombatPower.Text = status[0].Name + " " + status[0].BeforeUnion.ToString() + TermDefinition.Instance.RightArrow + "[#FF3C3C]" + status[0].AfterUnion.ToString() + "(+" + statusValuePlus + ")";

        CardColumnDetail detail = baseCardObject.GetComponent<CardColumnDetail>();
        detail.SetData(card.Master.CharacterName, card.Master.RarityDisplay, card.Master.IsHighRarity);

        // Removed unconditionally so the previous card's limit-break row does not remain when this
        // card has none.
        this.DestroyCardLimitBreakPrefab();
        if (card.Master.LimitBreakEnabled)
        {
            this.CreateCardLimitBreakPrefab();
            var limitLevelText = GameModel.Current.Card.Union.GetLimitBreakLevelText(card);
            // With an empty level text the row exists but is not filled.
            if (!string.IsNullOrEmpty(limitLevelText))
            {
                this.limitBreakCardDisplay.GetComponent<CardColumnDetail>().SetData(TermDefinition.Instance.UnionInPossessionLimitBreakCount, limitLevelText, true);
            }
        }
    }

    private void OnClose(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.panelManager.Dismiss();
        }
    }

    private void OnDetail(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            var resultWindow = statusWindowGameObject.GetComponent<StatusResultWindow>();
            var panel = statusWindowGameObject.GetComponent<UIBistateInteractivePanel>();
            // The status panel is brought in before it is filled with the stored data.
            this.panelManager.BringIn(panel);
            resultWindow.ShowDialog(this.statusHeader, this.statusDetail, this.skillDetail);
        }
    }
}
