/*
 * Shows the selected card's three skill outlines and its ability outline, and opens the detail,
 * skill-operate and union-add panels from button presses. Awake builds the four outline objects
 * once. SetOutline must then be called to store the card pair, because SetAbilityData,
 * GetSkillIndex, CheckHideOperate and the button handlers all read selectCardPair. Each panel is
 * instantiated on first use under this view's parent and reused afterwards, and SetInitPanelState
 * hides whichever panels exist. Skill operations and union adds are refused with a warning dialog
 * unless the card has no unit or its unit is staying. Skill deletion confirms an SP cost, requests
 * the deletion with an indicator shown, then reloads the card and refreshes the outlines and the
 * detail panel.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;
using System.Collections.Generic;
using FennoRo.Constant;

public class CardSkillView : MonoBehaviour
{
	/// <summary>
	/// Index of the ability outline in skillObjectList; CreateSkillComponents adds the three skill
	/// outlines first, so the ability outline lands at position 3.
	/// </summary>
	public const int SkillAbilityObjectIndex = 3;
	/// <summary>
	/// Upper bound for the search in GetSkillIndex.
	/// </summary>
	private const int maxSkillCount = 3;

	[SerializeField] private SpriteText header;
	[SerializeField] private CommonUIButton skillDetailButton;
	[SerializeField] private CommonUIButton skillUnionAddButton;

	[SerializeField] private GameObject skillOutlinePrefab;
	[SerializeField] private GameObject abilityOutlinePrefab;
	[SerializeField] private GameObject skillDetailPanelPrefab;
	[SerializeField] private GameObject skillOperatePanelPrefab;
	[SerializeField] private GameObject skillUnionAddPanelPrefab;
	
	// SkillDetailPanelのオブジェクト.
	private GameObject skillDetailPanelObject;
	/// <summary>
	/// Created on first use by OnSkillOperateButton and OnSkillUnionAddButton; null until then,
	/// which SetInitPanelState and the handlers test.
	/// </summary>
	private GameObject skillOperatePanelObject;
	private GameObject skillUnionAddPanelObject;

	// 選択カードのペア.
	private CardMasterPair selectCardPair;
	
	// スキルのオブジェクト.
	private List<GameObject> skillObjectList;
	/// <summary>
	/// Local position of the first skill outline; each following one moves down by
	/// skillOutlineOffsetY, so the three sit at y = 123, 66 and 9.
	/// </summary>
	private Vector3 skillOutlinePosition = new Vector3(000, 123, 0);
	private float skillOutlineOffsetY = 57;
	
	/// <summary>
	/// 初期化.
	/// </summary>
	void Awake()
	{
		// Static labels are set once here; card-specific text is written later by SetOutline.
		header.Text = TermDefinition.Instance.SkillAndAbility;

		skillDetailButton.Text = TermDefinition.Instance.ShowDetails;
		skillUnionAddButton.Text = TermDefinition.Instance.SkillStockUnionAdd;
		// The outlines exist from Awake on, so SetOutline can index skillObjectList directly.
		CreateSkillComponents();
	}

	void Start()
	{
		// 詳細ボタンの初期化.
		skillDetailButton.SetInputDelegate(OnSkillDetailButton);
		// Handlers are hooked in Start, after Awake has set the button texts.
		skillUnionAddButton.SetInputDelegate(OnSkillUnionAddButton);
	}

	/// <summary>
	/// 画面の初期化.
	/// </summary>
	public void SetInitPanelState()
	{
		// Unity's bool conversion of a GameObject is false for a panel that was never created or
		// was destroyed, so only existing panels are hidden.
		if (skillDetailPanelObject) {
			skillDetailPanelObject.SetActiveRecursively(false);
		}
		if (skillOperatePanelObject) {
			skillOperatePanelObject.SetActiveRecursively(false);
		}
		if (skillUnionAddPanelObject) {
			skillUnionAddPanelObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// スキルコンポーネントを生成.
	/// スキル3つと魔法1つのアウトラインを生成する.
	/// </summary>
	private void CreateSkillComponents()
	{
		skillObjectList = new List<GameObject>();

		// Skill outlines take indices 0 to 2 of skillObjectList; for example, i = 2 gives y = 123
		// - 57 × 2 = 9.
		for (int i = 0; i < 3; i++) {
			GameObject skillObject = Instantiate(skillOutlinePrefab) as GameObject;
			// Parenting before setting localPosition makes the position relative to this view.
			skillObject.transform.parent = transform;
			
			Vector3 skillPosition = skillOutlinePosition;
			skillPosition.y -= skillOutlineOffsetY * i;
			skillObject.transform.localPosition = skillPosition;
			skillObjectList.Add(skillObject);
		}
		
		GameObject abilityObject = Instantiate(abilityOutlinePrefab) as GameObject;
		abilityObject.transform.parent = transform;
		// The ability outline sits at a fixed y of -56 and is appended last, which matches
		// SkillAbilityObjectIndex.
		abilityObject.transform.localPosition = new Vector3(000, -056, 0);
        skillObjectList.Add(abilityObject);
	}
	
	/// <summary>
	/// アウトラインの書き込み.
	/// </summary>
	/// <param name="pair">Pair.</param>
	public void SetOutline(CardMasterPair pair)
	{
		// Stored first because SetData's CheckHideOperate call and SetAbilityData both read
		// selectCardPair.
		selectCardPair = pair;
		for (int i = 0; i < 3; i++)
		{
			// Passing false lets the operate buttons be wired unless CheckHideOperate hides them
			// for the scene or the card.
			SetData(skillObjectList[i], i, pair, false);
		}
		SetAbilityData(skillObjectList[SkillAbilityObjectIndex]);
	}

	/// <summary>
	/// Fills one skill outline through its SkillDetail component and, when operations are allowed,
	/// wires its button to open the operate panel for that skill; objects without SkillDetail are
	/// left untouched.
	/// </summary>
	public void SetData(GameObject skillObject, int index, CardMasterPair pair, bool isHideOperate)
	{
		SkillDetail skillDetail = skillObject.GetComponent<SkillDetail>();
		if (skillDetail != null)
		{
			skillDetail.SetData(index, pair);
			// The button is wired only for indices of 1 and above that exist in the card's skill
			// list; for example, with two skills only index 1 gets a delegate, and index 0 never
			// does.
			if (!CheckHideOperate(isHideOperate) && index < pair.Card.Skill.Count && 0 < index)
			{
				// The lambda forwards the pointer info to OnSkillOperateButton, which reads the
				// Skill back from ptr.targetObj.Data.
				skillDetail.SetButtonDelegate(pair.Card.Skill[index], (x) =>
			             {
					OnSkillOperateButton(ref x);
				});
			}
		}
	}

	/// <summary>
	/// Asks the user to confirm deleting a skill for an SP cost, or shows a single-button notice
	/// when the user's SP is below DeleteSkillCost.
	/// </summary>
	private void SkillDelete(int cardId, int skillId)
	{
		int sp = GameModel.Current.User.UserPoint.Sp;
		int cost = GameModel.Current.User.DeleteSkillCost;
		SkillMaster selectedSkillMaster = GameModel.Current.Master.GetSkillMaster(skillId);
		string messageText = string.Empty;
		// Equal SP is enough; for example, sp 10 and cost 10 takes the confirm path.
		if (sp >= cost)
		{
			messageText = cost + TermDefinition.Instance.SP + TermDefinition.Instance.Consume + "\n"
				+ selectedSkillMaster.SkillName + "\n"
					+ TermDefinition.Instance.DeleteConfirmText + "\n"
					+ "\n"
					+ TermDefinition.Instance.CurrentSP + ":" + sp;
			CommonDialogWindow.ButtonStruct leftButton = new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept,
			                                                                                 (s) =>
			                                                                                 {
				// The indicator stays up until DeleteSkill's callback ends it and shows the result
				// dialog.
				GameModel.Current.IndicatorController.BeginIndicator();
				GameModel.Current.Card.Cards.DeleteSkill(skillId, cardId, false,
				                                         () => 
				                                         {
					GameModel.Current.IndicatorController.EndIndicator();
					ShowSkillOperateResultMessage(TermDefinition.Instance.DeleteResopondMessage, selectedSkillMaster.SkillName, cardId);
				});
				// The confirm dialog closes right after the request starts, without waiting for
				// its callback.
				GameModel.Current.CloseDialog();
			});

			CommonDialogWindow.ButtonStruct rightButton = new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline,
			                                                                                 (s) =>
			                                                                                 {
				GameModel.Current.CloseDialog();
			});

			GameModel.Current.ShowDialog(messageText, leftButton, rightButton);
		}
		else
		{
			messageText = string.Format(TermDefinition.Instance.NotEnoughSPForDeleteSkill, cost) 
					+ "\n" + TermDefinition.Instance.CurrentSP + ":" + sp;
			// A null second button gives a dialog with only the OK button.
			GameModel.Current.ShowDialog(messageText,
			                             new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok,
			                                                                 (s) =>
			                                                                 {
				GameModel.Current.CloseDialog();
			}), null);
		}
	}

	/// <summary>
	/// Shows the result message with the skill name formatted in; closing it reloads the card pair
	/// by id, so the outlines and the detail panel show the change.
	/// </summary>
	private void ShowSkillOperateResultMessage(string message, string skillName, int cardId)
	{
		GameModel.Current.ShowDialog(string.Format(message, skillName),
		                             new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close,
		                                                                 (s) =>
		                                                                 {
			// アウトラインとステータスを更新
			CardMasterPair pair = GameModel.Current.Card.Cards.GetCardAndMaster(cardId);
			// SetOutline replaces selectCardPair with the freshly loaded pair before
			// UpdateSkillDetail reads it.
			SetOutline(pair);
			UpdateSkillDetail();
			
			GameModel.Current.CloseDialog();
		}), null);
	}
	
	/// <summary>
	/// 詳細.
	/// </summary>
	/// <param name="skillAbilityObject">Skill ability object.</param>
	public void SetAbilityData(GameObject skillAbilityObject)
	{
		// ステータスの書き込み.
		CardAbilityMaster abilityMaster = GameModel.Current.Master.GetAbilityMaster(selectCardPair.Card.AbilityId);
		// Needs selectCardPair from SetOutline. The header is written even when no ability master
		// is found, and the remaining fields only when one exists.
		skillAbilityObject.transform.FindChild("Header").GetComponent<SpriteText>().Text = TermDefinition.Instance.Ability;
		
		if (abilityMaster != null)
		{
			// 強化値ランクの書き込み.
			SimpleSprite abilityRankSprite = skillAbilityObject.transform.FindChild("AbilityRank").GetComponent<SimpleSprite>();
			// Two ranks share one icon: rank 1 or 2 gives 0, rank 3 or 4 gives 1, and rank 5 gives
			// 2.
			int index = (abilityMaster.AbilityRank - 1 ) / 2;
			abilityRankSprite.SetUVs(Constants.AbilityRankIconUVs[index]);
			
			Transform topLabel = skillAbilityObject.transform.FindChild("TopLabel");
			topLabel.GetComponent<SpriteText>().Text = abilityMaster.AbilityName;
			
			Transform middleLabel = skillAbilityObject.transform.FindChild("MiddleLabel");
			// MiddleLabel, MiddleAmount and Comment are optional children, so each is
			// null-checked; AbilityRank and TopLabel are expected to exist.
			if (middleLabel != null)
			{
				middleLabel.GetComponent<SpriteText>().Text = TermDefinition.Instance.AbilityRank + ":";
			}
			
			Transform middleAmount = skillAbilityObject.transform.FindChild("MiddleAmount");
			if (middleAmount != null)
			{
				middleAmount.GetComponent<SpriteText>().Text = abilityMaster.AbilityRank.ToString();
			}

			Transform comment = skillAbilityObject.transform.FindChild("Comment");
			if (comment != null)
			{
				SpriteText spriteText = comment.GetComponent<SpriteText>();
				spriteText.Text = abilityMaster.AbilityComment.ToString();
			}
		}
	}
	
	/// <summary>
	/// 詳細を更新.
	/// </summary>
	public void UpdateSkillDetail()
	{
		// Refreshes the detail panel only if it has already been created.
		if (skillDetailPanelObject)
		{
			skillDetailPanelObject.GetComponent<CardSkillDetailView>().SetDetail(selectCardPair);
		}
	}
	
	/// <summary>
	/// スキル詳細ボタンが押されたとき.
	/// </summary>
	/// <param name="ptr">Ptr.</param>
	private void OnSkillDetailButton(ref POINTER_INFO ptr)
	{
		// Acts only on the release event; other pointer events are ignored.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			if (!skillDetailPanelObject)
			{
				// Created once, parented to this view's parent at z -10, and reused on later
				// presses.
				skillDetailPanelObject = Instantiate(skillDetailPanelPrefab) as GameObject;
				skillDetailPanelObject.transform.parent = transform.parent;
				skillDetailPanelObject.transform.localPosition = new Vector3(000, 000, -10);
			}

			// Refilled on every open so it reflects the current selectCardPair.
			skillDetailPanelObject.GetComponent<UIPanel>().BringIn();
			skillDetailPanelObject.GetComponent<CardSkillDetailView>().SetDetail(selectCardPair);
		}
	}

	/// <summary>
	/// スキル操作ボタンが押されたとき.
	/// </summary>
	/// <param name="ptr">Ptr.</param>
	private void OnSkillOperateButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			if (CheckActiveSkillOperate())
			{
				if (!skillOperatePanelObject)
				{
					skillOperatePanelObject = Instantiate(skillOperatePanelPrefab) as GameObject;
					skillOperatePanelObject.transform.parent = transform.parent;
					// The operate panel starts inactive; BringIn in the SetDetail callback shows
					// it only after the panel has its data.
					skillOperatePanelObject.transform.localPosition = new Vector3(000, 000, -30);
					skillOperatePanelObject.SetActiveRecursively(false);
				}
				
				// スキル操作パネルのデータセット.
				Skill skill = ptr.targetObj.Data as Skill;
				// Falls back to 0 when the skill is not among the first three.
				int index = GetSkillIndex(skill);
				skillOperatePanelObject.GetComponent<CardSkillOperateView>().SetDetail(index, skill, selectCardPair, 
			                                                                       delegate
			    {
					skillOperatePanelObject.GetComponent<UIPanel>().BringIn();
				});
			}
			else
			{
				ShowNoSkillOperateConfirmation();
			}
		}
	}

	/// <summary>
	/// スキル統合追加ボタンが押されたとき.
	/// </summary>
	/// <param name="ptr">Ptr.</param>
	private void OnSkillUnionAddButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			if (CheckActiveSkillOperate())
			{
				if (!skillUnionAddPanelObject)
				{
					skillUnionAddPanelObject = Instantiate(skillUnionAddPanelPrefab) as GameObject;
					skillUnionAddPanelObject.transform.parent = transform.parent;
					skillUnionAddPanelObject.transform.localPosition = new Vector3(000, 000, -30);
					skillUnionAddPanelObject.SetActiveRecursively(false);
				}
				CardSkillUnionAddPanelView cardSkillUnionAddPanelView = skillUnionAddPanelObject.GetComponent<CardSkillUnionAddPanelView>();
				// The indicator covers the skill stock request until its callback hands the list
				// to the panel.
				GameModel.Current.IndicatorController.BeginIndicator();
				GameModel.Current.SkillStock.GetSkillStock(delegate(List<SkillStock> skillStockList) {
					GameModel.Current.IndicatorController.EndIndicator();
					cardSkillUnionAddPanelView.UnionAddSetData(selectCardPair, skillStockList);
				});
			}
			else
			{
				ShowNoSkillOperateConfirmation();
			}
		}
	}

	/// <summary>
	/// スキルIndexゲット.
	/// </summary>
	/// <returns>The skill index.</returns>
	/// <param name="skill">Skill.</param>
	public int GetSkillIndex(Skill skill)
	{
		// Compares each of the first maxSkillCount entries of the card's skill list with ==; if
		// none matches, the method returns 0.
		for (int i = 0; i < maxSkillCount; i++)
		{
			if (selectCardPair.Card.Skill[i] == skill)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// スキル操作のチェック.
	/// </summary>
	/// <returns><c>true</c>, if no skill operation was checked, <c>false</c> otherwise.</returns>
	private bool CheckActiveSkillOperate()
	{
		// Operations are allowed when the card has no unit or its unit's MoveType is Stay; any
		// other move type blocks them.
		Unit unit = GameModel.Current.Card.Units.GetByCardId(selectCardPair.Card.CardId);
		if (unit != null && unit.MoveType != (int)UnitSet.MoveType.Stay)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// スキル操作不可の警告表示.
	/// </summary>
	private void ShowNoSkillOperateConfirmation()
	{
		GameModel.Current.ShowDialog(TermDefinition.Instance.OperateSkillErrorMessage,
		                             new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Ok,
		                                                                 delegate(string tag) {
			GameModel.Current.CloseDialog();
		}), null);
	}

	/// <summary>
	/// Returns true to hide the operate buttons when asked directly, in the TakeOverCards scene, or
	/// for a material-exclusive card; the last check reads selectCardPair, so SetOutline must have
	/// run.
	/// </summary>
	public bool CheckHideOperate(bool isHide)
	{
		if (isHide) {
			return true;
		}
		if (Application.loadedLevelName == "TakeOverCards") {
			return true;
		}
		bool isExclusiveCard = GameModel.Current.Card.Cards.IsMaterialExclusiveCard(selectCardPair.Card.CardId);
		if (isExclusiveCard)
		{
			return true;
		}
		return false;
	}
}
