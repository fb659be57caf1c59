/*
 * Shows the current village's facility construction queue as a scroll list. Each entry has a
 * cancel button, and the panel also has a paid "finish all" button and a side-panel action button
 * that exists while the queue has items. Queue updates and game synchronization both call
 * UpdateFacilityQueuePanel. It refreshes visibility and the finish button and, when the panel is
 * active, resizes and refills the list and restarts the Countdown coroutine. Countdown rewrites
 * remaining times and cancel-button states once a second. Cancelling goes through a confirmation
 * dialog, and confirmCancelQueueId remembers which entry it targets so the dialog can be closed if
 * that entry disappears first.
 */
using System.Collections;
using FennoRo.Constant;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;

/// <summary>
/// 建築キュービュークラス
/// </summary>
public class FacilityQueueView : GameEventDrivenBehavior
{
    [SerializeField]
    private CommonPanelBackground background;
    [SerializeField]
    private UIScrollList scrollList;
    /// <summary>
    /// Template row, cloned by CreateQueueItem for each queue entry.
    /// </summary>
    [SerializeField]
    private Transform facilityQueue;
    [SerializeField]
    private UIButton finishConstructionNowButton;
    [SerializeField]
    private GameObject sidePanelButtons;

    /// <summary>
    /// Instantiated at most once, under sidePanelButtons, the first time the queue has items.
    /// </summary>
    [SerializeField]
    private GameObject actionButtonPrefab;
    /// <summary>
    /// Stays null until CreateActionButton runs. Unity's bool test on it is also false after the
    /// object is destroyed.
    /// </summary>
    private GameObject actionButton;

    private CityController cityController;

    /// <summary>
    /// キャンセルする施設のキューのID
    /// </summary>
    private int? confirmCancelQueueId;

    /// <summary>
    /// 建造物アクションボタンの初期Positionです
    /// </summary>
    private static readonly Vector3 actionButtonPos = new Vector3(0, 25, 0);

    /// <summary>
    /// 初期化処理を行います
    /// </summary>
    private void Awake()
    {
        // Awake runs before Start, so cityController is available when Start wires the buttons.
        cityController = GameObject.Find("CityController").GetComponent<CityController>();
    }

    /// <summary>
    /// モデルの購読処理を行います
    /// </summary>
    /// <param name="model">対象のモデル</param>
    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        model.City.FacilityQueue.Updated += this.OnFacilityQueueUpdated;
    }

    /// <summary>
    /// モデルの購読解除処理を行います
    /// </summary>
    /// <param name="model">対象のモデル</param>
    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        model.City.FacilityQueue.Updated -= this.OnFacilityQueueUpdated;
    }

    /// <summary>
    /// 始動時の初期化処理を行います
    /// </summary>
    private void Start()
    {
        // The model subscription happens in Start, so queue updates are not received before this
        // component starts.
        SetGame(GameModel.Current);

        // 同期終了通知のイベントハンドラを登録
        GameModel.Current.Synchronized += this.OnSynchronized;
        // Registers the removal of the Synchronized handler through AddDisposable, pairing the
        // subscription above with its unsubscription.
        this.AddDisposable(GameModel.Current, x => x.Synchronized -= this.OnSynchronized);

        // Brings the panel in line with the queue before any event arrives.
        SetVisibleState();
        UpdateCompletedImmediatelyButton();

        background.CloseButton.SetInputDelegate(this.OnCloseButton);
        finishConstructionNowButton.SetInputDelegate(this.cityController.ConfirmFinishConstructionNow);
        background.Title = TermDefinition.Instance.Header_ConstructionInformation;
    }

    /// <summary>
    /// このコンポーネントが非表示になった時の処理を行います
    /// </summary>
    void OnDisable()
    {
        // Stopping by name works because the coroutine is always started with the string overload.
        this.StopCoroutine("Countdown");
    }

    /// <summary>
    /// 同期処理終了の通知を処理します
    /// </summary>
    private void OnSynchronized()
    {
        UpdateFacilityQueuePanel();
    }

    /// <summary>
    /// 施設キューが更新された時の処理を行います
    /// </summary>
    /// <param name="type">施設キューの更新処理のタイプ</param>
    /// <param name="items">施設キューのアイテム</param>
    private void OnFacilityQueueUpdated(QueueUpdateType type, System.Collections.Generic.IEnumerable<QueueFacility> items)
    {
        this.UpdateFacilityQueuePanel();
    }

    /// <summary>
    /// 施設キューのパネルを更新します
    /// </summary>
    public void UpdateFacilityQueuePanel()
    {
        SetVisibleState();
        UpdateCompletedImmediatelyButton();

        // An inactive panel, including one just dismissed by SetVisibleState, skips the list
        // rebuild and does not restart the countdown.
        if (this.gameObject.active)
        {
            UpdateFacilityQueue();
        }
    }

    /// <summary>
    /// 建設キューを更新します
    /// </summary>
    private void UpdateFacilityQueue()
    {
        var cityModel = GameModel.Current.City;
        var queues = cityModel.FacilityQueue.GetOrderedItems(cityModel.CurrentVillageId);

        // 施設キューのスクロールリスト用項目を作成
        while (scrollList.Count < queues.Count)
        {
            UIListItemContainer obj = CreateQueueItem();
            this.scrollList.AddItem(obj);
        }

        // 施設キューのスクロールリスト用項目を削除
        while (scrollList.Count > queues.Count)
        {
            this.scrollList.RemoveItem(this.scrollList.Count - 1, true);
        }

        // スクロールリスト用項目を更新
        for (int i = 0; i < this.scrollList.Count; i++)
        {
            // Row i shows entry i of the ordered list. If the facility lookup fails, that row
            // keeps its previous text and ID.
            var queue = queues[i];
            var facility = cityModel.CurrentVillage.GetFacility(queue.PanelId);
            if (facility == null)
            {
                continue;
            }

            IUIListObject item = this.scrollList.GetItem(i);
            int id = queue.QueueId;
            string description = GetQueueDescription(facility, queue, cityModel);
            // Data holds the QueueItemListObject that its constructor attached to the row.
            var data = (QueueItemListObject)item.Data;
            data.SetData(id, description);
        }

        // 確認ダイアログを出していても、キューが削除されていた場合、ダイアログを閉じる
        if (this.confirmCancelQueueId.HasValue && queues.Find(x => x.QueueId == this.confirmCancelQueueId) == null)
        {
            this.confirmCancelQueueId = null;
            GameModel.Current.CloseDialog();
        }

        // Countdownを再起動
        this.StopCoroutine("Countdown");
        this.StartCoroutine("Countdown");
    }

    /// <summary>
    /// 施設のリストアイテムのプレハブを生成します
    /// </summary>
    private UIListItemContainer CreateQueueItem()
    {
        // The cancel handler and label are set once per created row; SetData later changes only
        // the ID and text.
        Transform obj = Instantiate(facilityQueue, Vector3.zero, Quaternion.identity) as Transform;
        var item = obj.GetComponent<UIListItemContainer>();
        var itemInfo = new QueueItemListObject(item);
        itemInfo.Button.SetInputDelegate(this.OnCancelButton);
        itemInfo.Button.Text = TermDefinition.Instance.CancelConstruction;
        return item;
    }

    /// <summary>
    /// キュー情報の説明を取得します
    /// </summary>
    /// <param name="facility">施設</param>
    /// <param name="queue">施設キュー</param>
    /// <param name="cityModel">都市モデル</param>
    /// <returns>施設キューの説明</returns>
    private string GetQueueDescription(Facility facility, QueueFacility queue, CityModel cityModel)
    {
        // Without master data the entry is described as an empty string.
        FacilityMaster master = GameModel.Current.Master.GetFacilityMaster(facility.FacilityId);
        if (master == null)
        {
            return string.Empty;
        }

        string facilityName = master.FacilityName;
        string queueType = string.Empty;
        string levelInfo = "Lv";
        // For build, level-up and rebuild entries, isFirstBuild picks the direct wording;
        // otherwise the "prepare" wording is used.
        bool isFirstBuild = cityModel.FacilityQueue.CheckIsFirstBuild(queue.QueueId);
        switch ((QueueOperationKind)queue.OperationKindId)
        {
            case QueueOperationKind.Build:
                if (isFirstBuild)
                {
                    queueType = TermDefinition.Instance.ConstructionFacility;
                }
                else
                {
                    queueType = TermDefinition.Instance.PrepareExtensionFacility;
                }

                levelInfo += cityModel.FacilityQueue.GetCurrentLevel(queue.QueueId);
                break;
            case QueueOperationKind.LevelUp:
                if (isFirstBuild)
                {
                    queueType = TermDefinition.Instance.LevelUpFacility;
                }
                else
                {
                    queueType = TermDefinition.Instance.PrepareExtensionFacility;
                }

                int currentLevel = cityModel.FacilityQueue.GetCurrentLevel(queue.QueueId);
                levelInfo += currentLevel;
                // A facility being prepared for a rebuild shows the rebuild target's name, unless
                // the queued level equals the master's MaxLevel.
                if (facility.IsRebuildPreparation && currentLevel != master.MaxLevel)
                {
                    FacilityMaster rebuildMaster = GameModel.Current.Master.GetFacilityMaster(master.RebuildFacilityId);
                    facilityName = rebuildMaster.FacilityName;
                }

                break;
            case QueueOperationKind.Remove:
                queueType = TermDefinition.Instance.DestructionFacility;
                // Removal reports the facility's own level, while the other kinds use the level
                // stored for the queue entry.
                levelInfo += facility.FacilityLevel;
                break;
            case QueueOperationKind.Rebuild:
                if (isFirstBuild)
                {
                    queueType = TermDefinition.Instance.RebuildFacility;
                }
                else
                {
                    queueType = TermDefinition.Instance.PrepareRebuildFacility;
                }

                if (facility.IsRebuildPreparation)
                {
                    FacilityMaster rebuildMaster = GameModel.Current.Master.GetFacilityMaster(master.RebuildFacilityId);
                    facilityName = rebuildMaster.FacilityName;
                }

                levelInfo += cityModel.FacilityQueue.GetCurrentLevel(queue.QueueId);
                break;
        }

        // The result reads type, space, name, then the level in parentheses, such as "…
        // Name(Lv3)".
        return queueType + " " + facilityName + "(" + levelInfo + ")";
    }

    /// <summary>
    /// ビューの状態を再描画します
    /// </summary>
    private void SetVisibleState()
    {
        // With items in the current village's queue, the action button is created if needed and
        // shown. Otherwise the panel is dismissed and any existing action button is hidden.
        if (GameModel.Current.City.FacilityQueue.HasItem(GameModel.Current.City.CurrentVillageId))
        {
            this.CreateActionButton();
            actionButton.gameObject.SetActiveRecursively(true);
        }
        else
        {
            gameObject.GetComponent<UIBistateInteractivePanel>().Dismiss();
            if (actionButton)
            {
                actionButton.gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// 「全完成」ボタンの表示状態を更新します
    /// </summary>
    private void UpdateCompletedImmediatelyButton()
    {
        ChargeItemMaster chargeItemMaster = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_EXEC_QUEUE);
        // The finish-all button appears only when the charge item exists and is sold, and its text
        // has the item's price formatted into it.
        if (chargeItemMaster != null && chargeItemMaster.IsSold)
        {
            this.finishConstructionNowButton.Text = string.Format(TermDefinition.Instance.FacilityQueueAllExecutionConfirmation, chargeItemMaster.Price);
            this.finishConstructionNowButton.Hide(false);
        }
        else
        {
            this.finishConstructionNowButton.Hide(true);
        }
    }

    /// <summary>
    /// 建造物アクションボタンがなければ生成します
    /// </summary>
    private void CreateActionButton()
    {
        // Guards against creating a second action button on repeated calls.
        if (!actionButton)
        {
            actionButton = Instantiate(actionButtonPrefab) as GameObject;
            actionButton.transform.parent = this.sidePanelButtons.transform;
            actionButton.transform.localPosition = actionButtonPos;
            actionButton.GetComponent<UIButton>().SetInputDelegate(this.cityController.OnActionButton);
        }
    }

    /// <summary>
    /// アイテムの表示している時間を更新
    /// </summary>
    private IEnumerator Countdown()
    {
        // The loop runs until StopCoroutine stops it, updating all active rows and then waiting
        // one second.
        while (true)
        {
            for (int i = 0; i < this.scrollList.Count; i++)
            {
                IUIListObject obj = this.scrollList.GetItem(i);
                // Inactive rows are skipped and keep their last values.
                if (!obj.gameObject.active)
                {
                    continue;
                }

                var data = (QueueItemListObject)obj.Data;
                int? queueId = data.QueueId;

                var cityModel = GameModel.Current.City;
                QueueFacility queue = cityModel.FacilityQueue.GetById(queueId);
                SpriteText queueText = data.TimeText;
                CommonUIButton cancelButton = data.Button;
                // Each tick re-enables the cancel button first. It is disabled again if the entry
                // is not the last build or has a ReloadTime, so only the last, unreloaded entry
                // can be cancelled.
                cancelButton.controlIsEnabled = true;

                if (queue != null)
                {
                    queueText.Text = TermDefinition.Instance.RemainingTime + " " + queue.GetRemainingTimeString(GameModel.Current.Now);
                    if (!cityModel.FacilityQueue.CheckLastBuild(queueId.Value) || queue.ReloadTime.HasValue)
                    {
                        cancelButton.controlIsEnabled = false;
                    }
                }
                else
                {
                    // An entry no longer in the queue shows zero time and cannot be cancelled.
                    queueText.Text = TermDefinition.Instance.RemainingTime + " 00:00:00";
                    cancelButton.controlIsEnabled = false;
                }
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// 建築キャンセルのボタンを押した時の処理を行います
    /// </summary>
    /// <param name="ptr">イベント情報</param>
    private void OnCancelButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            var button = ptr.targetObj as CommonUIButton;
            // The queue ID comes from the tapped button's data, which SetData set to that row's
            // queue ID.
            int selectedQueueId = (int)ptr.targetObj.Data;

            var cityModel = GameModel.Current.City;
            QueueFacility queue = GameModel.Current.City.FacilityQueue.Get(selectedQueueId);
            var facility = cityModel.CurrentVillage.GetFacility(queue.PanelId);
            string description = this.GetQueueDescription(facility, queue, cityModel);
            // Accept cancels the entry and closes the dialog. Decline closes the dialog and
            // re-enables the button.
            GameModel.Current.ShowDialog(
                TermDefinition.Instance.FacilityQueueCancelText + description
                    + TermDefinition.Instance.FacilityQueueCancelAfterText + "\n\n"
                    + TermDefinition.Instance.CancelBuildNotComeBackCP,
                new CommonDialogWindow.ButtonStruct(
                    TermDefinition.Instance.Accept,
                    f =>
                    {
                        GameModel.Current.City.FacilityQueue.Cancel(selectedQueueId);
                        this.confirmCancelQueueId = null;
                        GameModel.Current.CloseDialog();
                    },
                    null),
                new CommonDialogWindow.ButtonStruct(
                    TermDefinition.Instance.Decline,
                    f =>
                    {
                        this.confirmCancelQueueId = null;
                        GameModel.Current.CloseDialog();
                        button.controlIsEnabled = true;
                    },
                    null));

            // While the dialog is open, the tapped button is disabled and its queue ID is recorded
            // for the check in UpdateFacilityQueue.
            this.confirmCancelQueueId = selectedQueueId;
            button.controlIsEnabled = false;
        }
    }

    /// <summary>
    /// クローズボタンを押した時の処理を行います
    /// </summary>
    /// <param name="ptr">イベント情報</param>
    private void OnCloseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Closing goes through the city controller, and only on a tap.
            cityController.GetComponent<CityController>().Dismiss();
        }
    }

    /// <summary>
    /// スクロールリスト用アイテムクラス
    /// </summary>
    private class QueueItemListObject
    {
        /// <summary>
        /// Binds one row's widgets: it stores itself as the row's Data so later lookups can cast it
        /// back, and it finds the children named MessageText and TimeText.
        /// </summary>
        public QueueItemListObject(IUIListObject item)
        {
            item.Data = this;
            var itemTrans = item.gameObject.transform;
            this.Button = itemTrans.GetComponentInChildren<CommonUIButton>();
            this.FacilityText = itemTrans.FindChild("MessageText").GetComponent<SpriteText>();
            this.TimeText = itemTrans.FindChild("TimeText").GetComponent<SpriteText>();
        }

        public CommonUIButton Button
        {
            get;
            private set;
        }

        public SpriteText FacilityText
        {
            get;
            private set;
        }

        public SpriteText TimeText
        {
            get;
            private set;
        }

        public int QueueId
        {
            get;
            private set;
        }

        /// <summary>
        /// The ID is stored both here, for Countdown, and on the button, for OnCancelButton.
        /// </summary>
        public void SetData(int id, string text)
        {
            this.QueueId = id;
            this.Button.data = id;
            this.FacilityText.Text = text;
        }
    }
}
