using System;
using FennoRo.Constant;
using FennoRo.Models;
using UnityEngine;
using FennoRo.Models.Tasks;
using FennoRo.RPC;

/// <summary>
/// Confirmation dialog for a skill union. The SP button always carries the exec action; the CP
/// button appears only when a payment action is given.
/// </summary>
public class PaymentDialogWindow : MonoBehaviour 
{
  /// <summary>
  /// The message.
  /// </summary>
  [SerializeField]
  private SpriteText Message;
  /// <summary>
  /// The caution.
  /// </summary>
  [SerializeField]
  private SpriteText caution;
  /// <summary>
  /// The transform of the material card.
  /// </summary>
  [SerializeField]
  private Transform materialTransform;
  /// <summary>
  /// The label of the material card.
  /// </summary>
  [SerializeField]
  private SpriteText materialCardLabel;
  /// <summary>
  /// The label of the material card skill.
  /// </summary>
  [SerializeField]
  private SpriteText materialSkillLabel;
  /// <summary>
  /// The name of the material card skill.
  /// </summary>
  [SerializeField]
  private SpriteText materialSkillName;
  /// <summary>
  /// The detali of the material card skill.
  /// </summary>
  [SerializeField]
  private SpriteText materialSkillDetail;
  /// <summary>
  /// The rate label.
  /// </summary>
  [SerializeField]
  private SpriteText rateLabel;
  /// <summary>
  /// The rate label of the SP.
  /// </summary>
  [SerializeField]
  private SpriteText rateSpLabel;
  /// <summary>
  /// The rate value of the SP.
  /// </summary>
  [SerializeField]
  private SpriteText rateSpValue;
  /// <summary>
  /// The rate label of the CP.
  /// </summary>
  [SerializeField]
  private SpriteText rateCpLabel;
  /// <summary>
  /// The rate value of the CP.
  /// </summary>
  [SerializeField]
  private SpriteText rateCpValue;
  /// <summary>
  /// The button of the SP.
  /// </summary>
  [SerializeField]
  private UIButton spButton;
  /// <summary>
  /// The button of the CP.
  /// </summary>
  [SerializeField]
  private UIButton cpButton;
  /// <summary>
  /// Background.
  /// </summary>
  [SerializeField]
  private CommonPanelBackground background;
  /// <summary>
  /// The union deck view.
  /// </summary>
  [SerializeField]
  private UnionDeckView unionDeckView;
  /// <summary>
  /// The material card prefab.
  /// </summary>
  [SerializeField]
  private GameObject materialCardDetailPrefab;
  /// <summary>
  /// The base card display.
  /// </summary>
  private GameObject baseCardDisplay;
  /// <summary>
  /// Fixed labels are set once here. Content that changes per call is written by SetDialogData.
  /// </summary>
  private void Start()
  {
    Message.Text = Constants.DefaultFontColorTag + TermDefinition.Instance.WannaSkillFromUnionFollowingCard;
    materialCardLabel.Text = TermDefinition.Instance.MaterialCard + " [#FF3C3C]" + TermDefinition.Instance.UnionEndCautionLostCard;
    materialSkillLabel.Text = TermDefinition.Instance.Skill;
    rateLabel.Text = Constants.DefaultFontColorTag + TermDefinition.Instance.SkillUnionSuccessRate;
  }
  /// <summary>
  /// Destroies the card prefab.
  /// </summary>
  private void DestroyCardPrefab()
  {
    if(baseCardDisplay != null)
    {
      Destroy(baseCardDisplay);
    }
  }
  /// <summary>
  /// Creates the card prefab.
  /// </summary>
  private void CreateCardPrefab()
  {
    // Removes the previous card so repeated SetDialogData calls never leave two material cards
    // under materialTransform.
    DestroyCardPrefab();
    
    baseCardDisplay = Instantiate(materialCardDetailPrefab) as GameObject;
    baseCardDisplay.transform.parent = materialTransform.gameObject.transform;
    baseCardDisplay.transform.localPosition = new Vector3(-121.0f, -7.0f, -0.1f);

  }
  /// <summary>
  /// Sets the dialog data.
  /// </summary>
  /// <param name='baseCardId'>
  /// Base card identifier.
  /// </param>
  /// <param name='materialCardId'>
  /// Material card identifier.
  /// </param>
  /// <param name='skillMst'>
  /// Skill master.
  /// </param>
  /// <param name='addSkill'>
  /// Add skill.
  /// </param>
  /// <param name='exec'>
  /// Exec.
  /// </param>
  /// <param name='payment'>
  /// Payment.
  /// </param>
  /// <param name='back'>
  /// Back.
  /// </param>
  public void SetDialogData(int baseCardId, int materialCardId, FennoRo.RPC.SkillMaster skillMst, FennoRo.RPC.AddSkill addSkill, 
                            CommonDialogWindow.ButtonStruct exec,
                            CommonDialogWindow.ButtonStruct payment,
                            CommonDialogWindow.ButtonStruct back)
  {
    UIBistateInteractivePanel panel = GetComponent<UIBistateInteractivePanel>();
    panel.gameObject.SetActiveRecursively(true);

    // The caution starts as a red color tag and each warning below is appended after it, so both
    // warnings can show together. A rare or union material card adds the first warning; a high
    // ability rank adds the second.
    caution.Text = "[#FF3C3C]";
    CardModel cardModel = GameModel.Current.Card;
    if (cardModel.CheckRarity(materialCardId, RarityLevel.Rare) || cardModel.CheckUnion(materialCardId)) {
      caution.Text += TermDefinition.Instance.UnionRarityLevelWarningMessage + "\n";
    }

    if(unionDeckView.CheckHighAbilityRank(materialCardId))
    {
      caution.Text += TermDefinition.Instance.WarningHighAbilityRankInMaterialCard;
    }
    // Must run before the material card data is set below, since it replaces baseCardDisplay.
    CreateCardPrefab();

    CardMasterPair materialCard = GameModel.Current.Card.Cards.GetCardAndMaster(materialCardId);
    baseCardDisplay.GetComponent<CardColumnDetail>().SetData(materialCard.Master.CharacterName, materialCard.Master.RarityDisplay, materialCard.Master.IsHighRarity);

    materialSkillName.Text = skillMst.SkillName;
    // The skill detail is shown for level 1.
    materialSkillDetail.Text = GameModel.Current.Card.Cards.GetSkillDetailText(skillMst, 1);

    // All three buttons share OnInput, which runs whichever ButtonStruct is stored in the pressed
    // button's data.
    spButton.SetInputDelegate(OnInput);
    spButton.Text = exec.Text;
    spButton.data = exec;

    Vector3 ownPosition = this.gameObject.transform.position;
    Vector3 followPosition = spButton.gameObject.transform.position;

    // Two-button layout: the SP button moves 42 units right of the dialog's x, and the CP and SP
    // rates sit side by side.
    if (payment != null)
    {
      cpButton.Hide(false);
      cpButton.SetInputDelegate(OnInput);
      cpButton.Text = payment.Text;
      cpButton.data = payment;
      spButton.gameObject.transform.position = new Vector3(ownPosition.x + 42.0f, followPosition.y, followPosition.z);
      // The CP rate is derived from the skill's probability by the deck view, while the SP rate
      // below shows the probability as is.
      double value = unionDeckView.GetPaymentProbability(addSkill.Probability);
      rateCpLabel.Text = TermDefinition.Instance.UnionAddSkillCPChance2;
      rateCpValue.Text = value.ToString("F1") + "%";
      rateCpLabel.transform.localPosition = new Vector3(-118.0f, 0.8f, -0.1f);
      rateCpValue.transform.localPosition = new Vector3(-8.0f, 0.4f, -0.1f);
      rateSpLabel.transform.localPosition = new Vector3(8.0f, 0.4f, -0.1f);
      rateSpValue.transform.localPosition = new Vector3(118.0f, 0.8f, -0.1f);
    }
    else
    {
      // Without a payment, the SP button is centered on the dialog's x, the CP rate is blanked and
      // the SP rate is moved to the center.
      cpButton.Hide(true);
      spButton.gameObject.transform.position = new Vector3(ownPosition.x, followPosition.y, followPosition.z);
      rateCpLabel.Text = string.Empty;
      rateCpValue.Text = string.Empty;
      rateSpLabel.transform.localPosition = new Vector3(-58.0f, 0.8f, -0.1f);
      rateSpValue.transform.localPosition = new Vector3(52.0f, 0.4f, -0.1f);
    }

    rateSpLabel.Text = TermDefinition.Instance.UnionAddSkillSPChance2;
    // F1 keeps one decimal, so a probability of 12.34 reads "12.3%".
    rateSpValue.Text = addSkill.Probability.ToString("F1") + "%";

    background.CloseButton.SetInputDelegate(OnInput);
    background.CloseButton.data = back;
    background.CloseButton.Hide(false);
  }

  /// <summary>
  /// Only taps act. The button's data must hold a CommonDialogWindow.ButtonStruct, whose Func
  /// receives its own Data.
  /// </summary>
  private void OnInput(ref POINTER_INFO ptr)
  {
    if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
    {
      CommonDialogWindow.ButtonStruct botan = (CommonDialogWindow.ButtonStruct)ptr.targetObj.gameObject.GetComponent<UIButton>().data;
      botan.Func(botan.Data);
    }
  }
  /// <summary>
  /// spButton holds the exec action.
  /// </summary>
  public void SetExecButtonEnable(bool state)
  {
    spButton.controlIsEnabled = state;
  }
  /// <summary>
  /// cpButton holds the payment action and is hidden when no payment was given.
  /// </summary>
  public void SetPaymentButtuonEnable(bool state)
  {
    cpButton.controlIsEnabled = state;
  }
}
