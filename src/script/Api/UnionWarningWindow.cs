/*
 * Asks the player to confirm a card union through a chain of warning dialogs before running the
 * union callback. ShowDialog checks the material cards against each warning type and queues one
 * step for each warning that applies. It walks the queue with a continuation: each step shows a
 * dialog whose accept button calls the continuation, which shows the next dialog or, once the
 * queue is empty, runs the union. Each dialog rebuilds ten row objects and fills them with the
 * material cards that match that warning. Declining dismisses the panel and ends the chain, so the
 * union is not run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.Constant;

public class UnionWarningWindow : MonoBehaviour
{
    [SerializeField]
    private CommonPanelBackground background;

    [SerializeField]
    private SpriteText headerMessage;

    [SerializeField]
    private SpriteText columnMessage;

    [SerializeField]
    private UIButton declineButton;

    [SerializeField]
    private UIButton acceptButton;

    [SerializeField]
    private SimpleSprite cautionIcon;

    [SerializeField]
    private UIPanelManager panelManager;

    [SerializeField]
    private GameObject cardServantColumnPrefab;

    /// <summary>
    /// Rows created by CreateCardPrefab, kept so the next dialog can destroy them before building
    /// new ones.
    /// </summary>
    private List<GameObject> cardObjectList;

    /// <summary>
    /// Continuation the accept button calls; WarningDialog sets it to the chain's next step, which
    /// is not necessarily the final union.
    /// </summary>
    private Action StartUnion;

    void Start()
    {
        //言語設定
        this.declineButton.Text = TermDefinition.Instance.Decline;
        this.acceptButton.Text = TermDefinition.Instance.Accept;

        // 入力処理登録
        this.background.CloseButton.SetInputDelegate(this.OnCloseButton);
        this.declineButton.SetInputDelegate(this.OnCloseButton);
        this.acceptButton.SetInputDelegate(this.OnAcceptButton);
        this.cautionIcon.SetUVs(CommonIconUVs.Caution);
    }

    /// <summary>
    /// Overload that skips the limit-break check.
    /// </summary>
    public void ShowDialog(int baseCardId, IEnumerable<int> materialCardIds, Action union)
    {
        this.ShowDialog(baseCardId, materialCardIds, union, false);
    }

    public void ShowDialog(int baseCardId, IEnumerable<int> materialCardIds, Action union, bool limitBreakWarning)
    {
        // Each entry takes the continuation to call on accept. Entries are added in the fixed
        // order limit break, high rarity, troop, skill, which is the order the dialogs appear in.
        var todoList = new List<Action<Action>>();
        if (limitBreakWarning && this.CheckForWarning(baseCardId, materialCardIds, WarningType.LimitBreak))
        {
            todoList.Add(u => { this.WarningDialog(baseCardId, materialCardIds, WarningType.LimitBreak, u); });
        }
        if (this.CheckForWarning(baseCardId, materialCardIds, WarningType.HighRarity))
        {
            todoList.Add(u => { this.StartWaitingTask(baseCardId, materialCardIds, WarningType.HighRarity, u); });
        }
        if (this.CheckForWarning(baseCardId, materialCardIds, WarningType.Troop))
        {
            todoList.Add(u => { this.StartWaitingTask(baseCardId, materialCardIds, WarningType.Troop, u); });
        }
        if (this.CheckForWarning(baseCardId, materialCardIds, WarningType.Skill))
        {
            todoList.Add(u => { this.StartWaitingTask(baseCardId, materialCardIds, WarningType.Skill, u); });
        }

        // The enumerator is shared by every call of caller, so each accept advances one entry.
        // Example: with rarity and skill warnings, the first call shows the rarity dialog,
        // accepting it shows the skill dialog, and accepting that finds the list exhausted and
        // runs union. With no warnings, union runs at once.
        var enumTodoList = todoList.GetEnumerator();
        // Declared before it is assigned so the lambda can pass itself as the continuation.
        var caller = default(Action);
        caller = () =>
        {
            if (!enumTodoList.MoveNext())
            {
                union();
            }
            else
            {
                var next = enumTodoList.Current;
                next(caller);
            }
        };
        caller();
    }

    /// <summary>
    /// Shows the dialog through a task that waits one frame. Every step except the limit-break one
    /// goes through here; the limit-break step calls WarningDialog directly.
    /// </summary>
    private void StartWaitingTask(int baseCardId, IEnumerable<int> materialCardIds, WarningType type, Action union)
    {
        GameModel.Current.StartTask(new Task(this.WaitForNextDialog(baseCardId, materialCardIds, type, union)));
    }

    private IEnumerator WaitForNextDialog(int baseCardId, IEnumerable<int> materialCardIds, WarningType type, Action union)
    {
        yield return null;
        this.WarningDialog(baseCardId, materialCardIds, type, union);
    }

    private void WarningDialog(int baseCardId, IEnumerable<int> materialCardIds, WarningType type, Action union)
    {
        this.panelManager.BringIn(this.GetComponent<UIBistateInteractivePanel>());

        // Dialogを表示
        var controller = this.GetComponent<UIBistateInteractivePanel>();
        controller.gameObject.SetActiveRecursively(true);

        // ヘッダーに書くメッセージ設定（「強化可能」の画面の場合はヘッダーのメッセージが違うため、専用の処理を作成）
        this.headerMessage.Text = "[#FF3C3C]" + this.GetHeaderText(type);

        // 要素数とか表示して誰が対象なのかを表示するためのメッセージ
        this.columnMessage.Text = this.GetColumnText(type);

        // A null callback leaves the previously stored continuation in place.
        if (union != null)
        {
            StartUnion = union;
        }

        // カード詳細の情報生成
        this.CreateCardPrefab();
        this.SetDataCardColumns(materialCardIds, type);
    }

    // ヘッダー用のメッセージの設定
    private string GetHeaderText(WarningType type)
    {
        //Note:ウインドウの種類・メッセージの種類によって表示メッセージが異なるため
        switch (type)
        {
            case WarningType.HighRarity:
                return TermDefinition.Instance.UnionInPossessionRarityWarningMessage;
            case WarningType.Troop:
                return TermDefinition.Instance.UnionInPossessionTroopsWarningMessage;
            case WarningType.Skill:
                return TermDefinition.Instance.UnionInPossessionSkillWarningMessage;
            case WarningType.LimitBreak:
                return TermDefinition.Instance.UnionInPossessionLimitBreakWarningMessage;
            default:
                return string.Empty;
        }
    }

    // 警告表示の中にあるセル部分のメッセージ設定
    private string GetColumnText(WarningType type)
    {
        //Note:表示するセル部分が異なるため
        switch (type)
        {
            case WarningType.HighRarity:
                return TermDefinition.Instance.UnionLostRarerity;
            case WarningType.Troop:
                return TermDefinition.Instance.UnionLostTroop;
            case WarningType.Skill:
                return TermDefinition.Instance.UnionLostSkill;
            case WarningType.LimitBreak:
                return TermDefinition.Instance.UnionLimitBreakCard;
            default:
                return string.Empty;
        }
    }

    private void CreateCardPrefab()
    {   // カード情報に関する通常オブジェクトを生成する

        const float XPositionStart = -85f, YPositionStart = 24f;

        float xPosition = XPositionStart, yPosition = YPositionStart;

        // 以前生成されたオブジェクトがある場合は削除
        this.DestroyCardPrefab();

        this.cardObjectList = new List<GameObject>();  //カードのオブジェクトリストを初期化

        // Always builds ten rows in two columns of five, each row 16 units below the one before
        // it.
        for (int i = 0; i < 10; i++)
        {
            //カード合成素材は一列5枚なので5枚を超えたら次の列から表示をさせる
            if (i == 5)
            {   //カラムの間隔を調整
                // Example: row i=7 lands in the second column at x = -85 + 166 = 81 and y = 24 -
                // 2*16 = -8.
                xPosition += 166;
                yPosition = YPositionStart;
            }

            GameObject obj = Instantiate(this.cardServantColumnPrefab) as GameObject;
            obj.transform.parent = gameObject.transform;
            obj.transform.localPosition = new Vector3(xPosition, yPosition, -0.3f);
            this.cardObjectList.Add(obj);
            // Reset is called on every row, including rows that SetDataCardColumns never fills.
            obj.GetComponent<CardColumnDetail>().Reset();
            yPosition -= 16f;
        }
    }

    private void SetDataCardColumns(IEnumerable<int> materialCardIds, WarningType warningType)
    {
        // Index of the next row to fill. It advances only when a card matches, so matching cards
        // fill the rows top to bottom without gaps, first column then second.
        int position = 0;
        for (var n = 0; n < materialCardIds.Count(); n++)
        {
            var cardId = materialCardIds.ElementAt(n);
            var pair = GameModel.Current.Card.Cards.GetCardAndMaster(cardId);
            //master情報取得
            string characterName = pair.Master.CharacterName;
            
            // The row is looked up before the filter but is written only when the card matches.
            var item = cardObjectList[position].GetComponent<CardColumnDetail>();

            switch (warningType)
            {
                //兵数警告時の処理
                case WarningType.Troop:
                    // Any card with troops is listed here, while the dialog itself appears only
                    // when some material has more than one (see CheckForWarning).
                    if (pair.Card.TroopCount > 0)
                    {   //兵数が増えているのでその時のみ表示するようにする
                        item.SetData(characterName, pair.Card.TroopCount.ToString(), pair.Master.IsHighRarity, CardColumnDetail.SetState.Troops);
                        position++;
                    }
                    break;
                //スキル警告時の処理
                case WarningType.Skill:
                    // Cards with more than one skill are listed, the same test CheckForWarning
                    // uses.
                    if (pair.Card.Skill.Count > 1)
                    {   //初期スキルの1より多い場所を取得
                        item.SetData(characterName, pair.Card.Skill.Count.ToString(), pair.Master.IsHighRarity, CardColumnDetail.SetState.Skill);
                        position++;
                    }
                    break;
                //レアリティ警告
                case WarningType.HighRarity:
                    if (pair.Master.IsHighRarity)
                    {
                        item.SetData(characterName, pair.Master.RarityDisplay, pair.Master.IsHighRarity);
                        position++;
                    }
                    break;
                //限界突破レアリティ警告
                case WarningType.LimitBreak:
                    // Only cards whose master lists limit-break target rarities are shown; a null
                    // list counts as none.
                    if (pair.Master.LimitBreakTargetRarity != null && pair.Master.LimitBreakTargetRarity.Any())
                    {
                        item.SetData(characterName, pair.Master.RarityDisplay, pair.Master.IsHighRarity);
                        position++;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Removes the rows from the previous dialog; before the first dialog the list is null and
    /// nothing happens.
    /// </summary>
    private void DestroyCardPrefab()
    {
        if (this.cardObjectList != null)
        {
            foreach (var obj in this.cardObjectList)
            {
                Destroy(obj);
            }
        }
    }

    // キャンセルボタン押下
    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Dismisses without calling StartUnion, so the remaining warnings and the union itself
            // are skipped.
            panelManager.Dismiss();
        }
    }

    private void OnAcceptButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The panel is dismissed before the continuation runs, and the continuation may bring
            // in the next warning dialog.
            this.panelManager.Dismiss();

            if (StartUnion != null)
            {
                this.StartUnion();
            }
        }
    }

    /// <summary>
    /// A limit-break warning applies when the union model reports the base card would be at its
    /// maximum. The other warnings apply when any material card passes the test for that type.
    /// </summary>
    private bool CheckForWarning(int baseCardId, IEnumerable<int> materialCardIds, WarningType type)
    {
        var ret = false;
        switch (type)
        {
            case WarningType.LimitBreak:
                ret = GameModel.Current.Card.Union.IsLimitBreakMaxValid(baseCardId, materialCardIds) == UnionModel.LimitBreakability.IsMax;
                break;
            case WarningType.HighRarity:
                // Rarity 3 or higher counts as high rarity.
                ret = this.CheckInMaterials(materialCardIds, pair => pair.Master.Rarity >= 3);
                break;
            case WarningType.Troop:
                ret = this.CheckInMaterials(materialCardIds, pair => pair.Card.TroopCount > 1);
                break;
            case WarningType.Skill:
                ret = this.CheckInMaterials(materialCardIds, pair => pair.Card.Skill.Count > 1);
                break;
        }
        return ret;
    }

    /// <summary>
    /// Returns true at the first material whose card and master pair passes checkFunc; an empty
    /// material list gives false.
    /// </summary>
    private bool CheckInMaterials(IEnumerable<int> materialCardIds, Func<CardMasterPair, bool> checkFunc)
    {
        foreach (var id in materialCardIds)
        {
            var pair = GameModel.Current.Card.Cards.GetCardAndMaster(id);
            if (checkFunc(pair))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Declaration order does not set the order of the dialogs; ShowDialog does.
    /// </summary>
    private enum WarningType
    {
        HighRarity,
        Troop,
        Skill,
        LimitBreak,
    }

}
