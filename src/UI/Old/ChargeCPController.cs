/*
 * Drives the CP purchase screen. Start adjusts the screen and then runs Initialize; in Mobage mode
 * it first checks the login state and runs Initialize only if the user is logged in. Initialize
 * fetches the product master from the server and stores it in the CP charger. It builds an item
 * grid from that list and hands the list to the optional MyCard dialog controllers; a maintenance
 * message replaces the grid instead. Outside Mobage mode, the exhibited IDs are sent to the store
 * controller, whose later CheckProductIds hook rebuilds the grid filtered to the IDs it reports.
 * Purchase taps pass through a single confirmation popup guarded by isPopUp before reaching Mobage
 * or the store controller.
 */
using Solleren;
using Solleren.IteratorTasks;
using Solleren.NativeCodes;
using FennoRo.Models;
using FennoRo.Models.Tasks;
using FennoRo.Infrastructure;
using FennoRo.RPC;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Model Charge CP画面制御
/// </summary>
public class ChargeCPController : GameEventDrivenBehavior
{
    [SerializeField]
    CommonPanelBackground background;
    [SerializeField]
    GameObject cpItemPrefab;
    [SerializeField]
    SpriteText possessionCP;
    [SerializeField]
    SpriteText headerMessage;
    [SerializeField]
    SpriteText balloonMessage;
    [SerializeField]
    SpriteText cpPurchaseNotes;
    [SerializeField]
    UIPanel cautionPanel;
    [SerializeField]
    CommonUIButton cautionButton;
    [SerializeField]
    CommonUIButton restoreButton;
    [SerializeField]
    UIButton myCardPurchaseButton;
    [SerializeField]
    MyCardPurchaseDialogController mycardController;
    [SerializeField]
    MyCardSelectCPDialogController mycardSelectCPController;
    [SerializeField]
    MyCardSelectPurchaseDialogController mycardSelectPurchaseController;
    /// <summary>
    /// When set, the product list is requested with a fixed device name, and the restore and MyCard
    /// purchase buttons are hidden. The header stays hidden and CreateCPItems builds no items.
    /// </summary>
    [SerializeField]
    bool isMyCard;

    /// <summary>
    /// Item objects created by the latest CreateCPItems call, which clears this list first.
    /// ChargeCpCompleted reads it to relabel each button.
    /// </summary>
    List<GameObject> CpBuyButtonList = new List<GameObject>();
    /// <summary>
    /// Ascending price thresholds for GetRecommendCPItems; its six entries cap how many products
    /// can be picked.
    /// </summary>
    List<int> recommendCPPrices = new List<int>(){0,300,500,1000,2000,4000};
    /// <summary>
    /// True while a PopUpDialog confirmation is open, so repeated taps don't stack dialogs. Either
    /// dialog button resets it.
    /// </summary>
    bool isPopUp;

    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        model.User.UserPointUpdated += UserPointUpdated;
        // Called once at subscribe time so the held-CP label is filled before any update event
        // arrives.
        UserPointUpdated(model.User.UserPoint);
    }

    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        // Mirrors SubscribeModel so the handler is detached when the model is unsubscribed.
        model.User.UserPointUpdated -= UserPointUpdated;
    }

    // Use this for initialization
    void Start()
    {
        GameModel.Current.SceneChanger.AdjustScreen();
        // In Mobage mode, initialization waits for the login check to succeed.
        if (GameModel.Current.MobageMode)
        {
            MobageCheckLoginStatus();
        }
        else
        {
            Initialize();
        }
    }

    /// <summary>
    /// Mobageログインチェック
    /// </summary>
    void MobageCheckLoginStatus()
    {
        // The indicator is ended in both callbacks before anything else runs.
        GameModel.Current.IndicatorController.BeginIndicator();
        GameModel.Current.Mobage.CheckLoginStatus(
            // ログインしている場合
            () =>
            {
                GameModel.Current.IndicatorController.EndIndicator();
                Initialize();
            },
            // ログインしてない場合
            () =>
            {
                GameModel.Current.IndicatorController.EndIndicator();
                // Fades in here because Initialize, which normally triggers the fade, is not
                // reached on this path.
                GameModel.Current.SceneChanger.FadeIn();
                ShowMobageConfirmLoginDialog();
            }
        );
    }

    /// <summary>
    /// Mobageログイン確認
    /// </summary>
    void ShowMobageConfirmLoginDialog()
    {
        var leftButton = new CommonDialogWindow.ButtonStruct
            (TermDefinition.Instance.Accept, _ =>
                {
                    // Accept moves to the Mobage login scene.
                    GameModel.Current.SceneChanger.Change("MobageConfirmLogin");
                    GameModel.Current.CloseDialog();
                });
        var rightButton = new CommonDialogWindow.ButtonStruct
            (TermDefinition.Instance.Decline, _ =>
                {
                    // Decline leaves the screen and returns to the previous scene.
                    GameModel.Current.SceneChanger.Back();
                    GameModel.Current.CloseDialog();
                });
        GameModel.Current.ShowDialog
            (TermDefinition.Instance.MobageNotLoginWarning, leftButton, rightButton);
    }

    /// <summary>
    /// Model Charge CPの初期化
    /// </summary>
    void Initialize()
    {
        // The world name is appended in parentheses, e.g. PurchaseCP "Buy CP" with world "W1"
        // gives "Buy CP (W1)".
        background.Title = TermDefinition.Instance.PurchaseCP + " (" + GameModel.Current.World.WorldName + ")";
        background.CloseButton.SetInputDelegate(OnBackButton);
        SetGame(GameModel.Current);

        GameModel.Current.HookController.MessageReceived += HookReceived;
        // The hook handler's removal is registered through AddDisposable, tying its lifetime to
        // this behaviour.
        AddDisposable(GameModel.Current.HookController, x => x.MessageReceived -= HookReceived);

        // Restore is offered only on the in-app store path. The Mobage and MyCard paths clear its
        // delegate and text, hide it and deactivate its object tree.
        if (GameModel.Current.MobageMode || isMyCard)
        {
            restoreButton.SetInputDelegate(null);
            restoreButton.Text = string.Empty;
            restoreButton.Hide(true);
            restoreButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            restoreButton.SetInputDelegate(OnrestoreButton);
            restoreButton.Text = TermDefinition.Instance.ConfirmPayment;
            restoreButton.Hide(false);
        }

        GetCPShoppingList().OnComplete(res =>
        {
            // On a request error the callback returns without fading in or building anything, so
            // the screen stays as it was.
            if(res.Error != null){
                return;
            }
            var result = res.Result;
            // An empty maintenance message means sales are open; otherwise the else branch shows
            // the message in red.
            if(string.IsNullOrEmpty(result.MaintenanceMessage)){
                GameModel.Current.CpCharger.CpProductlist = result.CpProductMst;
                if(GameModel.Current.MobageMode){
                    GameModel.Current.SceneChanger.FadeIn();
                    CreateCPItems(null);
                }else{
                    // Only exhibited product IDs are sent to the store check; its answer comes
                    // back later as the CheckProductIds hook.
                    var productIds = new List<string>();
                    foreach (var item in result.CpProductMst) {
                        if(!item.IsExhibition){
                            continue;
                        }
                        productIds.Add(item.ProductId);
                    }
                    //Model利用可能アイテム確認開始
                    GameModel.Current.StoreController.CheckProducts(productIds);
                    GameModel.Current.SceneChanger.FadeIn();
                    // Builds an unfiltered first pass (null IDs) so items appear before the store
                    // replies.
                    CreateCPItems(null);
                    SetViewComponents(true);
                }
                // The bracketed hex prefix sets the SpriteText colour, as in the other texts on
                // this screen.
                balloonMessage.Text = "[#24162A]" + TermDefinition.Instance.CPPurchaseMessage;

                if (!GameModel.Current.MobageMode)
                {
                    cautionButton.Hide(false);
                    cautionButton.SetInputDelegate(ShowCautionPanelButton);
                    cautionButton.Text = TermDefinition.Instance.NonSupportModelsNotification;
                }
                cpPurchaseNotes.Text = "[#FF3C3C]" + TermDefinition.Instance.CPPurchaseNotes;
                // Each MyCard dialog controller is optional, hence the null checks before passing
                // the product master.
                if(mycardController != null){
                    mycardController.SetCpProductMaster(result.CpProductMst);
                }
                if(mycardSelectCPController != null){
                    mycardSelectCPController.SetCpProductMaster(result.CpProductMst);
                }
                if(mycardSelectPurchaseController != null){
                    mycardSelectPurchaseController.SetCpProductMaster(result.CpProductMst);
                }

            }else{
                GameModel.Current.SceneChanger.FadeIn();
                // Maintenance hides the header, the notes and the caution button, leaving only the
                // red message.
                SetViewComponents(false);
                balloonMessage.Text = "[#FF3C3C]" + result.MaintenanceMessage;
            }
        });

        //ブラウザ決済マイカードはボタンを無効化
        if(myCardPurchaseButton != null&&isMyCard){
            // The browser-payment MyCard button is hidden when isMyCard is set.
            myCardPurchaseButton.Hide(true);
        }

    }

    /// <summary>
    /// Toggles the header, purchase notes and caution button together. When visible it also refills
    /// their texts and the caution delegate, so Initialize and HookReceived can call it repeatedly
    /// with the same result.
    /// </summary>
    void SetViewComponents(bool isVisible)
    {
        headerMessage.gameObject.SetActiveRecursively(isVisible);
        cpPurchaseNotes.gameObject.SetActiveRecursively(isVisible);
        cautionButton.Hide(!isVisible);

        if(isVisible)
        {
            headerMessage.Text = "[#24162A]" + TermDefinition.Instance.SelectCPMessage;
            cautionButton.SetInputDelegate(ShowCautionPanelButton);
            cautionButton.Text = TermDefinition.Instance.NonSupportModelsNotification;
            cpPurchaseNotes.Text = "[#FF3C3C]" + TermDefinition.Instance.CPPurchaseNotes;
        }
        // In MyCard mode the header stays hidden even when the other components are shown.
        if(isMyCard&&isVisible){
            headerMessage.Hide(true);
        }
    }

    /// <summary>
    /// CP一覧を取得する
    /// </summary>
    private Task<GetCpProductMasterResponse> GetCPShoppingList()
    {
        // MyCard passes a fixed device name; other modes use the native device name.
        string deviceName = isMyCard? "ANDROID-MYCARD" : SystemBinding.GetDeviceName();
        var task = GameModel.Current.Api.GetCpProductMasterAsync(deviceName, true);
        // The task is started on the model and returned so the caller can attach OnComplete.
        GameModel.Current.StartTask(task);
        return task;
    }

    /// <summary>
    /// Model Charge CPアイテムを作成
    /// </summary>
    /// <param name="productIds">Model 利用可能アイテムID一覧</param>
    void CreateCPItems(string[] productIds)
    {
        CpBuyButtonList.Clear();

        //コンテンツの最初の座標
        Vector3 containerHeadPos = new Vector3(-146, -10, -1);
        Vector3 itemPos = containerHeadPos;
        int cpPerLine = 0;

        if(isMyCard){
            // In MyCard mode the list is already cleared, so returning here leaves no items on
            // screen.
            return;
        }

        //CP一覧生成
        var cpList = isMyCard ? GetRecommendCPItems(GameModel.Current.CpCharger.CpProductlist) : GameModel.Current.CpCharger.CpProductlist;

        foreach (var cpProduct in cpList)
        {
            //販売可能範囲のみ表示
            if(!cpProduct.IsExhibition){
                continue;
            }

            //販売可能な物を生成
            if(productIds != null && !isMyCard)
            {
                var isAny =productIds.Any(x => x == cpProduct.ProductId);
                if(!isAny){
                    continue;
                }
            }

            //表示名.
            var obj = Instantiate(cpItemPrefab) as GameObject;
            obj.transform.localPosition = itemPos;
            // SetCPItemData attaches the product to the item's button so taps can read it back.
            SetCPItemData(obj, cpProduct);
            //CP一行
            itemPos.x += 108;
            cpPerLine++;
            // The counter resets after each third item, so the modulo check fires once per row.
            if (cpPerLine % 3 == 0)
            {
                itemPos.x = containerHeadPos.x;
                itemPos.y -= 80;
                cpPerLine = 0;
            }

            //CP表示一行分
            CpBuyButtonList.Add(obj);
        }
    }

    /// <summary>
    /// マイカード決済　推奨額を取得
    /// </summary>
    /// <returns>The recommend CP items.</returns>
    /// <param name="cpProducts">Cp 製品.</param>
    List<CpProductMaster> GetRecommendCPItems(List<CpProductMaster> cpProducts){
        // A single pass over the products in list order. It takes each product whose price reaches
        // the current threshold, then moves to the next threshold, and stops after six picks.
        // Example: prices 100, 300, 600, 1000 all qualify against thresholds 0, 300, 500, 1000.
        // Price must parse as an integer, or int.Parse throws.
        var recommendCPProducts = new List<CpProductMaster>();
        int recommendPricesVount = recommendCPPrices.Count;
        int count = 0;

        //推奨額に最近値
        foreach (var cpProduct in cpProducts)
        {
            if(count >= recommendPricesVount){
                return recommendCPProducts;
            }
            if(recommendCPPrices[count] <= int.Parse(cpProduct.Price) ){
                recommendCPProducts.Add(cpProduct);
                count++;
            }
        }
        return recommendCPProducts;
    }


    /// <summary>
    /// CPアイテムを作成
    /// </summary>
    void SetCPItemData(GameObject obj, CpProductMaster cpProduct)
    {
        var cpItemView = obj.GetComponent<ChargeCPItemView>();
        // The button is created only when the view has none yet, so a reused view keeps its
        // existing button.
        if (cpItemView.Button == null)
        {
            cpItemView.CreateButton();
        }
        // Items are always built with the transfer flag off, so the label starts as the purchase
        // text.
        cpItemView.SetData(cpProduct, false);
        cpItemView.Button.data = cpProduct;
        cpItemView.Button.SetInputDelegate(OnPurchaseButton);
    }

    void BackToGame()
    {
        // Shown when the web view closes. Closing the dialog reloads the scene, so the product
        // list is fetched again.
        GameModel.Current.ShowDialog(TermDefinition.Instance.ReloadChargeCPList,
            new CommonDialogWindow.ButtonStruct(
                TermDefinition.Instance.Close,
                x =>
                {
                    GameModel.Current.CloseDialog();
                    GameModel.Current.SceneChanger.Reload();
                }));
    }

    /// <summary>
    /// 戻るボタン処理
    /// </summary>
    /// <param name="ptr"></param>
    private void OnBackButton(ref POINTER_INFO ptr)
    {
        // Only a tap navigates back; other pointer events are ignored.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Back();
        }
    }

    /// <summary>
    /// 購入ボタン処理
    /// </summary>
    /// <param name="ptr">Ptr.</param>
    void OnPurchaseButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The product comes from the data stored on the tapped button by SetCPItemData.
            // Non-button targets or missing data do nothing.
            var button = ptr.targetObj as UIButton;
            if (button != null)
            {
                var mst = button.Data as CpProductMaster;
                if (mst != null)
                {
                    // The warning is the world-specific message followed by a red no-refund line
                    // on a new line.
                    string warningMessage = string.Format(TermDefinition.Instance.CPWarningMessage,GameModel.Current.World.WorldName);
                    warningMessage += "\n" + "[#FF3C3C]" +TermDefinition.Instance.CPNoRefundMessage;
                    // PopUpDialog ignores this call while another confirmation is open. Both
                    // callbacks close the dialog themselves.
                    PopUpDialog(warningMessage,
                            e =>
                            {
                                //Mobageは外部決済
                                //Model予定は内部決済
                                if(GameModel.Current.MobageMode){
                                    // Mobage pays through its own purchase flow; otherwise the
                                    // store controller handles the purchase.
                                    MobageBuyCP(mst.ProductId);
                                    GameModel.Current.CloseDialog();
                                }else{
                                    GameModel.Current.StoreController.BuyCP(mst.ProductId);
                                    GameModel.Current.CloseDialog();
                                }
                            }
                            ,OnTouchDecline
                    );
                }
            }
        }
    }

    /// <summary>
    /// MobageCP購入制御
    /// </summary>
    /// <param name="itemID">Mobage決済用アイテムID.</param>
    private void MobageBuyCP(string itemID)
    {
        // The indicator ends whenever the callback runs. The post-purchase dialog is shown only
        // when a user point comes back non-null.
        GameModel.Current.IndicatorController.BeginIndicator();
        GameModel.Current.Mobage.BuyCP(itemID,(userPoint)=>{
            GameModel.Current.IndicatorController.EndIndicator();
            if(userPoint !=null){
                GameModel.Current.CpCharger.ShowChargeCPDialogAfterSetUserPoint(userPoint);
            }
        });
    }

    /// <summary>
    /// 操作確認
    /// </summary>
    /// <param name="ptr"></param>
    void ShowCautionPanelButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Slides in the caution panel; HideCautionPanelButton dismisses it.
            cautionPanel.BringIn();
        }
    }

    /// <summary>
    /// 購入内容復帰制御
    /// </summary>
    /// <param name="ptr"></param>
    void OnrestoreButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.ShowDialog(TermDefinition.Instance.ConfirmRestoreTransaction,
                new CommonDialogWindow.ButtonStruct(
                    TermDefinition.Instance.Submit,
                    f =>
                    {
                        // After submit, an indicator is left running. In this file only the
                        // IsNoRestoreItem hook ends it.
                        GameModel.Current.StoreController.RestoreTransaction();
                        GameModel.Current.CloseDialog();
                        GameModel.Current.IndicatorController.BeginIndicator();
                    }),
                new CommonDialogWindow.ButtonStruct(
                    TermDefinition.Instance.Back,
                    f => GameModel.Current.CloseDialog()
                ),
                CommonDialogWindow.DialogSize.Wide);
        }
    }

    /// <summary>
    /// 注意事項chargePanel非表示
    /// </summary>
    /// <param name="ptr"></param>
    public void HideCautionPanelButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Counterpart to ShowCautionPanelButton; reacts to taps only.
            cautionPanel.Dismiss();
        }
    }

    /// <summary>
    /// UI表示更新
    /// </summary>
    /// <param name="userPoint"></param>
    void UserPointUpdated(UserPoint userPoint)
    {
        // Formats as label, colon, amount, e.g. "CP: 1200" for 1200 points.
        possessionCP.Text = TermDefinition.Instance.CurrentCP + ": " + userPoint.Cp.ToString();
    }

    /// <summary>
    /// CP購入完了
    /// </summary>
    void ChargeCpCompleted()
    {
        // Relabels each built item's button as Transfer or Buy, depending on whether the CP
        // charger lists that product ID as a transfer. Buttons without product data are left
        // unchanged.
        foreach (var item in CpBuyButtonList) {
            var button = item.GetComponentInChildren<UIButton>();
            var cpProduct = button.Data as CpProductMaster;
            if(cpProduct!=null){
                var isTransfer = GameModel.Current.CpCharger.ExsistTransferProductId(cpProduct.ProductId);
                if(isTransfer){
                    button.Text = TermDefinition.Instance.Transfer;
                }else{
                    button.Text = TermDefinition.Instance.Buy;
                }
            }
        }
    }

    /// <summary>
    /// Model フック受信制御
    /// </summary>
    /// <param name="_HookMethodName"></param>
    /// <param name="_value"></param>
    private void HookReceived(string _HookMethodName, string _value)
    {
        // Dispatches on the hook name; names other than the three handled here are ignored.
        if (_HookMethodName == "WebViewClose")
        {
            BackToGame();
        }
        else if (_HookMethodName == "CheckProductIds")
        {
            GameModel.Current.SceneChanger.FadeIn();
            // The value is a comma-separated product ID list. Empty entries are dropped, so "" or
            // ",," yields zero IDs.
            var getedDateList = _value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Visibility depends on whether any stored product is exhibited, not on the store's
            // reply.
            bool isExhibition = GameModel.Current.CpCharger.CpProductlist.Any(x => x.IsExhibition == true);

            SetViewComponents(isExhibition);

            if (!isExhibition)
            {
                // With nothing exhibited, the screen shows a red not-for-sale message and the grid
                // is left as it was.
                balloonMessage.Text = "[#FF3C3C]" + TermDefinition.Instance.NotAvaliableForSaleInChargeCp;
                return;
            }

             //売却対象アイテムされるが 取得されたアイテム一覧が0件
             if (0 == getedDateList.Count())
             {
                // An empty reply shows this dialog. The rebuild below then runs with an empty
                // array, which filters out every product.
                GameModel.Current.ShowDialog(TermDefinition.Instance.ProductIdCouldNotBeRetrievedMessage,
                    new CommonDialogWindow.ButtonStruct(
                    TermDefinition.Instance.Close,
                    f =>
                    {
                        GameModel.Current.CloseDialog();
                    }));
            }

            // Rebuilds the grid keeping only the IDs the store reported.
            CreateCPItems(getedDateList);
        }
        else if (_HookMethodName == "IsNoRestoreItem")
        {
            // Ends the indicator started in OnrestoreButton before reporting that there was
            // nothing to restore.
            GameModel.Current.IndicatorController.EndIndicator();
            GameModel.Current.ShowDialog(TermDefinition.Instance.NoRestoreItem,
                new CommonDialogWindow.ButtonStruct(
                    TermDefinition.Instance.Close,
                    f =>GameModel.Current.CloseDialog()
                ));
        }
    }

    /// <summary>
    ///  確認ポップアップ
    /// </summary>
    private void PopUpDialog(string message,Action<string> accept,Action<string> decline)
    {
        // While a popup is open, further calls are dropped. The flag is cleared before either
        // callback runs, and each callback must close the dialog itself.
        if (!isPopUp)
        {
            isPopUp = true;
            GameModel.Current.ShowDialog(message,
                new CommonDialogWindow.ButtonStruct(
                    TermDefinition.Instance.Accept,
                    x =>
                    {
                        isPopUp = false;
                        accept.Invoke(x);
                    }
                ),
                new CommonDialogWindow.ButtonStruct(
                    TermDefinition.Instance.Decline,
                    x =>
                    {
                        isPopUp = false;
                        decline.Invoke(x);
                    }
                ), CommonDialogWindow.DialogSize.Small);
        }
    }

    /// <summary>
    /// 承諾しない処理
    /// </summary>
    private void OnTouchDecline(string data)
    {
        // Decline handler for the purchase confirmation; it only closes the dialog.
        GameModel.Current.CloseDialog();
    }
}
