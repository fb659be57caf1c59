/*
 * Shows a panel with the remaining time while the current village has a territory-queue entry with
 * OperationKindId 205. It keeps the static CityController.isVillageToTerritory in step with that
 * panel. Queue updates and village changes both run UpdateView. Update rewrites the time text each
 * frame from the held entry. Cancel sends a cancel request for the current village and dismisses
 * the panel at once.
 */
using FennoRo;
using RPC = FennoRo.RPC;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VillageToTerritoryView : FennoRo.Infrastructure.GameEventDrivenBehavior
{
    // インスペクタで設定する
    [SerializeField]
    private SpriteText queueTimeText;		// 待ち時間テキスト
    // インスペクタで設定する
    [SerializeField]
    private SpriteText labelText;			// ラベルテキスト
    // インスペクタで設定する
    [SerializeField]
    private UIButton cancelButton;			// キャンセルボタン

    // パネル
    private UIPanel panel;
    // 待ち時間
    private RPC.QueueTerritory queue;

    /// <summary>
    /// イベント購読
    /// </summary>
    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        model.Map.TerritoryQueue.Updated += Updated;
        model.City.CurrentVillegeChanged += OnSelectedVillageChanged;
    }

    /// <summary>
    /// イベント解除
    /// </summary>
    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        model.Map.TerritoryQueue.Updated -= Updated;
        model.City.CurrentVillegeChanged -= OnSelectedVillageChanged;
    }

    // Start
    private void Start()
    {
        // The view starts inactive. UpdateView reactivates it only for an entry of kind 205.
        gameObject.SetActiveRecursively(false);

        SetGame(GameModel.Current);

        panel = GetComponent<UIPanel>();
        // ラベルにテキストをセットする
        labelText.Text = TermDefinition.Instance.DuringVillageToTerritory;
        // キャンセルボタンのデリゲートをセットする
        cancelButton.SetInputDelegate(OnCancelButton);
    }

    /// <summary>
    /// Clears the panel and flag for the old village first. UpdateView then brings the panel back
    /// if the new village has a matching entry.
    /// </summary>
    private void OnSelectedVillageChanged(RPC.Village obj)
    {
        panel.Dismiss();
        CityController.isVillageToTerritory = false;
        // ビューを更新する
        UpdateView();
    }

    void Update()
    {
        if (queue != null)
        {
            //取得結果の時間情報
            queueTimeText.Text = queue.GetRemainingTimeString(GameModel.Current.Now);
        }
    }

    /// <summary>
    /// 待ち時間アップデート
    /// </summary>
    /// <param name="type"></param>
    /// <param name="items"></param>
    private void Updated(QueueUpdateType type, IEnumerable<RPC.QueueTerritory> items)
    {
        // ビューを更新する
        UpdateView();
    }

    // ビュー更新
    private void UpdateView()
    {
        // 待ち行列を取得
        var village = GameModel.Current.Map.TerritoryQueue.GetByVillageID(GameModel.Current.City.CurrentVillageId);

        // 待ち行列が空でない場合
        // 村から領地への切替
        if (village != null)
        {
            // Only kind 205 brings the panel in. Another kind dismisses the panel but leaves queue
            // as it was.
            if (village.OperationKindId == 205)
            {
                gameObject.SetActiveRecursively(true);
                panel.BringIn();

                queue = village;
                CityController.isVillageToTerritory = true;
            }
            else if (gameObject.active)
            {
                panel.Dismiss();
                CityController.isVillageToTerritory = false;
            }
        }
        else if (gameObject.active)
        {
            // Clearing queue stops Update from writing the time text.
            queue = null;
            panel.Dismiss();
            CityController.isVillageToTerritory = false;
        }
    }


    // キャンセルボタン
    private void OnCancelButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The cancel request is sent even when the view is inactive. Local state is cleared
            // immediately instead of waiting for a queue update.
            GameModel.Current.Map.TerritoryQueue.CancelQueue(GameModel.Current.City.CurrentVillageId);
            if (gameObject.active)
            {
                CityController.isVillageToTerritory = false;
                queue = null;
                panel.Dismiss();
            }
        }
    }
}
