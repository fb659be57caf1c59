/*
 * Shows five label/value rows describing the selected troop: arrival time, move speed, total
 * attack, total destroy and troop count. CreateDispatchUnitData must build the rows before
 * OnUpdateUnitData fills them, since the setter indexes rows 0 to 4. The arrival-time row is
 * refreshed every frame while a troop is held. It shows the remaining time if the unit is in the
 * battle queue, and otherwise the time needed to reach the stored target tile. Passing null clears
 * every row.
 */
using System.Collections.Generic;
using FennoRo.RPC;
using FennoRo.ViewModels;
using UnityEngine;

/// <summary>
/// ユニット編成情報リストを操作するクラス
/// </summary>
public class SortieDataListView : FennoRo.Infrastructure.EventDrivenBehavior {

    /// <summary>
    /// ユニット編成情報を表示するラベルの列数
    /// </summary>
    private const int dispatchUnitDataCols = 5;

    /// <summary>
    /// ユニット編成情報
    /// </summary>
    [SerializeField]
    private GameObject dispatchUnitDataItemPrefab;

    /// <summary>
    /// ユニット編成情報項目名表示欄
    /// </summary>
    private List<SpriteText> dispatchDataLabelList;
    /// <summary>
    /// ユニット編成情報表示欄
    /// </summary>
    private List<SpriteText> dispatchDataValueList;

    /// <summary>
    /// 現在選択されている部隊のステータス
    /// </summary>
    private UnitTroopStatus currentUnitTroopStatus;
    private int targetX;
    private int targetY;

    /// <summary>
    /// Runs every frame so the arrival time keeps counting down; values in the other rows change
    /// only when new data is set.
    /// </summary>
    void Update() {
        if (this.currentUnitTroopStatus != null) {
            this.UpdateArrivalTimeText();
        }
    }

    /// <summary>
    /// ユニット編成情報リスト更新
    /// </summary>
    /// <param name="data">ユニット編成情報</param>
    /// <param name="currentX">
    /// 現在調査している範囲のX座標</param>
    /// <param name="currentY">
    /// 現在調査している範囲のY座標</param>
    public void OnUpdateUnitData(UnitTroopStatus data, int currentX, int currentY) {
        // Ignored while inactive, leaving any earlier status and row text unchanged.
        if (!this.gameObject.active) { return; }
        if (data != null) {
            //ユニット編成情報をセット
            this.SetDispatchUnitData(data, currentX, currentY);
        } else {
            this.currentUnitTroopStatus = null;
            this.ClearDispatchUnitData();
        }
    }

    /// <summary>
    /// ユニット編成情報を作成する
    /// </summary>
    public void CreateDispatchUnitData()  {
        // Rows are placed 16 units apart downward from y = 32, so the five rows sit at 32, 16, 0,
        // -16 and -32.
        var baseOffY = 32f;
        var deltaOffY = -16f;
        // Builds the rows only once; later calls leave the existing rows in place.
        if (this.dispatchDataLabelList == null && this.dispatchDataValueList == null)  {
            this.dispatchDataLabelList = new List<SpriteText>();
            this.dispatchDataValueList = new List<SpriteText>();
            for (int i = 0; i < dispatchUnitDataCols; ++i) {
                GameObject dataItem = Instantiate(dispatchUnitDataItemPrefab) as GameObject;
                dataItem.transform.parent = this.transform;
                dataItem.transform.localPosition = new Vector3(0, baseOffY, -0.1f);
                baseOffY += deltaOffY;
                // Each prefab instance must have children named "Label" and "Value" that carry
                // SpriteText.
                this.dispatchDataLabelList.Add(dataItem.transform.FindChild("Label").GetComponent<SpriteText>());
                this.dispatchDataValueList.Add(dataItem.transform.FindChild("Value").GetComponent<SpriteText>());
            }
        }
    }

    /// <summary>
    ///  ユニット編成情報表示欄にユニット編成情報をセットする
    /// </summary>
    /// <param name="data">編成情報</param>
    /// <param name="tileX">
    /// 現在調査している範囲のX座標</param>
    /// <param name="tileY">
    /// 現在調査している範囲のY座標</param>
    private void SetDispatchUnitData(UnitTroopStatus data, int tileX, int tileY) {
        if (data != null) {
            // Status and target tile are kept so Update can recompute the arrival time on each
            // frame.
            this.currentUnitTroopStatus = data;
            this.targetX = tileX;
            this.targetY = tileY;
            var labels = this.dispatchDataLabelList;
            var values = this.dispatchDataValueList;

            labels[0].Text = TermDefinition.Instance.ArrivalDispatchTime + ":";
            labels[1].Text = TermDefinition.Instance.UnitMoveSpeed + ":";
            labels[2].Text = TermDefinition.Instance.UnitTotalAttack + ":";
            labels[3].Text = TermDefinition.Instance.UnitTotalDestroy + ":";
            labels[4].Text = TermDefinition.Instance.UnitTotalTroopCount + ":";

            // Fills row 0; rows 1 to 4 are set just below.
            this.UpdateArrivalTimeText();
            // Move speed goes through Constants.ToRoundDown with one digit and is printed with one
            // decimal place.
            values[1].Text = string.Format("{0:f1}", FennoRo.Constant.Constants.ToRoundDown(data.UnitMove, 1));
            values[2].Text = data.TotalAttack.ToString();
            values[3].Text = data.TotalDestroy.ToString();
            values[4].Text = data.TotalTroopCount.ToString();
        } else {
            this.ClearDispatchUnitData();
        }
    }

    /// <summary>
    /// 帰還予定領域時刻を更新
    /// </summary>
    private void UpdateArrivalTimeText() {
        // Does nothing before the rows exist or while no troop is held.
        if (this.dispatchDataValueList == null || this.dispatchDataValueList.Count <= 0
            || this.currentUnitTroopStatus == null) { return; }
        string beginnerProtectionBeginningColorText = string.Empty;
        if (FennoRo.Models.GameModel.Current.User.BeginnerProtectedDate != null) {
            //女神の加護が付与されていたら、赤色に情報色を変える
            beginnerProtectionBeginningColorText = "[#FF3C3C]";
        }

        System.TimeSpan timeSpan;
        var targetEntity = FennoRo.Models.GameModel.Current.Card.BattleQueue.GetByUnitID(this.currentUnitTroopStatus.UnitId);
        // A unit not in the battle queue has not been dispatched, so the estimated time to the
        // target tile is shown.
        if (targetEntity == null) {
            timeSpan = SortieViewModel.GetArrivalRequiredTime(this.currentUnitTroopStatus, this.targetX, this.targetY);
        } else {
            // 帰投中の部隊
            timeSpan = targetEntity.GetRemainingTime(FennoRo.Models.GameModel.Current.Now);
        }

        dispatchDataValueList[0].Text = beginnerProtectionBeginningColorText
                                            + SortieViewModel.GetArrivalTimeString(timeSpan);

    }

    /// <summary>
    /// 出撃画面を初期化する
    /// </summary>
    private void ClearDispatchUnitData() {
        if (this.dispatchDataLabelList != null) {
            foreach (var dataItem in this.dispatchDataLabelList) {
                // GetComponentsInChildren also returns the SpriteText on the item itself, so the
                // row text is cleared along with any nested text.
                foreach (var dataText in dataItem.GetComponentsInChildren<SpriteText>()) {
                    dataText.Text = string.Empty;
                }
            }
        }

        if (this.dispatchDataValueList != null) {
            foreach (var dataItem in this.dispatchDataValueList) {
                foreach (var dataText in dataItem.GetComponentsInChildren<SpriteText>()) {
                    dataText.Text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Blanks the rows whenever the panel is re-enabled, so text from an earlier tile is not shown.
    /// </summary>
    private void OnEnable() {
        this.ClearDispatchUnitData();
    }
}
