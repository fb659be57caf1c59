/*
 * Confirmation dialog for a card union. ShowDialog fills it with the base card, the material cards
 * and the point cost. The union button does not start the union: it passes the same ids to a
 * warning window. The callback given to ShowDialog is kept in StartUnion and reaches that window
 * only through Union, so it runs only if the window calls back. Each ShowDialog destroys the
 * previous base card, limit break and material column displays before creating new ones, so
 * repeated calls do not stack copies.
 */
using UnityEngine;
using System;
using FennoRo.Models;
using FennoRo.RPC;
using System.Collections.Generic;
using System.Linq;

public class GeneralUnionWindow : MonoBehaviour
{
	/// <summary>
	/// 背景
	/// </summary>
	[SerializeField]
	private CommonPanelBackground background;

	/// <summary>
	/// ヘッダメッセージ
	/// </summary>
    [SerializeField]
    private SpriteText headerMessage;

	/// <summary>
	/// 強化必要スプ表示
	/// </summary>
	[SerializeField]
	private SpriteText spDetail;

	/// <summary>
	/// 注意事項
	/// </summary>
	[SerializeField]
	private SpriteText caution;

	/// <summary>
	/// ベース表示テキスト
	/// </summary>
	[SerializeField]
	private SpriteText baseCardTxt;

	/// <summary>
	/// 閉じるボタン
	/// </summary>
    [SerializeField]
    private UIButton cancelButton;

	/// <summary>
	/// 実行ボタン
	/// </summary>
    [SerializeField]
    private UIButton unionButton;

	/// <summary>
	/// 親パネルマネージャー
	/// </summary>
	[SerializeField]
    private UIPanelManager panelManager;
	
	/// <summary>
    /// 使用カード詳細のプレハブ
	/// </summary>
	[SerializeField]
	private GameObject materialCardDetailPrefab;

	/// <summary>
	/// 警告ウィンドウ
	/// </summary>
	[SerializeField]
	private GameObject unionWarningObject;

	/// <summary>
	/// カード列プレハブ
	/// </summary>
	[SerializeField]
	private GameObject cardsColumnContainerPrefab;
	
	/// <summary>
	/// カード列コンテイナ
	/// </summary>
	private GameObject columnContainerObject;

	/// <summary>
	/// ベースカード表示
	/// </summary>
	private GameObject baseCardDisplay;

	/// <summary>
	/// リミットブレイク表示
	/// </summary>
	private GameObject limitBreakCardDisplay;
	
	/// <summary>
	/// 選択された使用カードのID
	/// </summary>
	private IEnumerable<int> materialCardIds;
	
	/// <summary>
	/// 選択されたベースカードのID
	/// </summary>
	private int baseCardId;
	
	/// <summary>
	/// 合成開始時処理
	/// </summary>
	private Action StartUnion;
	
	/// <summary>
	/// カードプレハブ生成
	/// </summary>
	private void CreateCardPrefab()
	{
		//existing
		DestroyCardPrefab();
		//create
		baseCardDisplay = Instantiate(materialCardDetailPrefab) as GameObject;
		// Assigning parent keeps the world position, so the local position is set afterwards to
		// place the display inside the dialog.
		baseCardDisplay.transform.parent = gameObject.transform;
		// The base card sits at x -73, mirroring the limit break display at x 73 on the same row.
		baseCardDisplay.transform.localPosition = new Vector3(-73, 85, -0.1f);
	}

	/// <summary>
	/// カードプレハブ破棄
	/// </summary>
    private void DestroyCardPrefab()
	{
		// A display is destroyed only when one exists. Unity removes it at frame end, after the
		// field already points at the new instance.
		if (baseCardDisplay != null)
		{
            Destroy(baseCardDisplay);
		}
	}

	/// <summary>
	/// 開始処理
	/// </summary>
    private void Start()
    {
        // The background close button and the cancel button both route to OnClose, so either one
        // dismisses the panel.
        background.CloseButton.SetInputDelegate(this.OnClose);
        cancelButton.Text = TermDefinition.Instance.Close;
		unionButton.Text = TermDefinition.Instance.Union;
        cancelButton.SetInputDelegate(this.OnClose);
        unionButton.SetInputDelegate(this.OnUnion);
		headerMessage.Text = "[#24162A]" + TermDefinition.Instance.WannaUnionFollowingCard;
		baseCardTxt.Text = TermDefinition.Instance.BaseCard;
    }
    
	/// <summary>
	/// リミットブレイクレベルの表示作成
	/// </summary>
	private void CreateCardLimitBreakPrefab()
	{
		//existing
		DestroyCardLimitBreakPrefab();
		//create
		limitBreakCardDisplay = Instantiate(materialCardDetailPrefab) as GameObject;
		limitBreakCardDisplay.transform.parent = gameObject.transform;
		limitBreakCardDisplay.transform.localPosition = new Vector3(73, 85, -0.1f);
	}
	
	/// <summary>
	/// リミットブレイクレベルの表示削除
	/// </summary>
	private void DestroyCardLimitBreakPrefab()
	{
		if (limitBreakCardDisplay != null)
		{
			Destroy(limitBreakCardDisplay);
		}
	}
	
	/// <summary>
    /// 表示指示
	/// </summary>
    /// <param name="baseCardId">ベースカードID</param>
    /// <param name="materialCardIds">使用カードIDリスト</param>
    /// <param name="warningMsg">警告メッセージ</param>
	/// <param name="union">合成開始時処理</param>
	public void ShowDialog(int baseCardId, IEnumerable<int> materialCardIds, string warningMsg, Action union)
	{
		//表示
        var parent = base.GetComponent<UIBistateInteractivePanel>();
		// The panel and all of its children are activated before the contents are built, so the
		// dialog becomes visible on every ShowDialog call.
		parent.gameObject.SetActiveRecursively(true);
		CreateCardPrefab();
		
		//既存のプレハブの破棄
		if (columnContainerObject != null)
		{
			// The old material column is removed before a fresh one is built from the new ids.
			Destroy(columnContainerObject);
		}
		
		//カードの合成に使用するカードを表示
		var cardString = TermDefinition.Instance.MaterialCard + '(' + TermDefinition.Instance.GonnaDeletedAfterUnion + ')';
		var container = Instantiate(cardsColumnContainerPrefab) as GameObject;
		container.GetComponent<CardColumnContainer>().SetData(materialCardIds, cardString);
		container.transform.parent = gameObject.transform;
		container.transform.localPosition = new Vector3(0,15,-0.1f);
		columnContainerObject = container;
		
		//パラメータ格納
        this.materialCardIds = materialCardIds;
        this.baseCardId = baseCardId;
		
		//注意事項の表示
        caution.Text = "[#FF3C3C]" + warningMsg;

        // 所持spの表示部分
        var ownSp = GameModel.Current.User.UserPoint.Sp;
        // The cost scales with the material count: a per-material cost of 100 with three materials
        // gives 300. The ids enumerable is counted here and was also enumerated by the column
        // container, so it has to yield the same items each time.
        var needSp = GameModel.Current.Card.Cards.GetUnionLevelUpCost(baseCardId)  * materialCardIds.Count();
        // The format string receives the needed points first and the owned points second.
        var needSpTxt = string.Format(TermDefinition.Instance.NecessaryPoint, needSp, ownSp);
        spDetail.Text = needSpTxt;

        // A null callback leaves in place the one stored by an earlier call.
        if (union != null) { this.StartUnion = union; }

		//ベースカード表示
        var card = GameModel.Current.Card.Cards.GetCardAndMaster(baseCardId);
        baseCardDisplay.GetComponent<CardColumnDetail>().SetData(card.Master.CharacterName, card.Master.RarityDisplay, card.Master.IsHighRarity);
		// The limit break display is created only when the master allows limit break and the level
		// text is non-empty. An existing display is destroyed only in the else branch.
		if (card.Master.LimitBreakEnabled) {
			var limitBreakLevelText = GameModel.Current.Card.Union.GetLimitBreakLevelText(card);
			if (!string.IsNullOrEmpty(limitBreakLevelText)) {
				CreateCardLimitBreakPrefab();
				// The display shows the in-possession limit break count term with the level text,
				// using the Count state.
				limitBreakCardDisplay.GetComponent<CardColumnDetail>().SetData(TermDefinition.Instance.UnionInPossessionLimitBreakCount, limitBreakLevelText, true, CardColumnDetail.SetState.Count);
			}
		}
		else {
			DestroyCardLimitBreakPrefab();
		}
	}

	/// <summary>
	/// 閉じる処理
	/// </summary>
	/// <param name="ptr">ポインタ情報</param>
	private void OnClose(ref POINTER_INFO ptr)
	{
		// Only a tap dismisses the panel; other pointer events are ignored.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			panelManager.Dismiss();
		}
	}

	/// <summary>
	/// 合成実行
	/// </summary>
    private void Union()
    {
        // Runs the callback from ShowDialog, if one was given. The warning window receives this
        // method, not the callback itself.
        if (this.StartUnion != null)
        { this.StartUnion(); }
    }
	
	/// <summary>
	/// 実行処理
	/// </summary>
	/// <param name="ptr">ポインタ情報</param>
	private void OnUnion(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			//操作できないように非表示
			panelManager.Dismiss();
			var unionWarningWindow = unionWarningObject.GetComponent<UnionWarningWindow>();
			// Dismissing first keeps this dialog from taking more input. The warning window gets
			// the same ids plus Union, so the union starts only through that window.
			unionWarningWindow.ShowDialog(baseCardId, materialCardIds, new Action(this.Union), true);
		}
	}
}
