/*
 * Runs three server calls through GameModel's task runner: App Store receipt charging, Google Play
 * charging and item purchase with CP. Both charge paths end the loading indicator. On success,
 * each shows a dialog comparing old and new points, then stores the new UserPoint. The Google Play
 * path marks product ids pending in _transferProductIds before the request and clears those the
 * server returns as charged. ExsistTransferProductId lets callers query that pending list.
 */
namespace FennoRo.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LitJson.Solleren;
    using Solleren.IteratorTasks;
    using FennoRo.Models.Tasks;
    using FennoRo.RPC;

    /// <summary>
    /// CPの購入（ストアのレシートをサーバーでCPに換える）とCPでのアイテム購入
    /// </summary>
    public class CpChargeManager
    {
        private readonly GameModel _game;

        /// <summary>
        /// ストアで購入済みで、まだCPに換えられていない商品ID
        /// </summary>
        private readonly List<string> _transferProductIds = new List<string>();

        public CpChargeManager(GameModel game)
        {
            _game = game;
        }

        public List<CpProductMaster> CpProductlist { get; set; }

        /// <summary>
        /// AppStoreのレシートでCPを購入する
        /// </summary>
        public void ChargeCp(string productId, string receipt)
        {
            _game.StartTask(_game.Api.ChargeCPAsync(receipt).OnComplete(t =>
            {
                // The indicator ends on failure as well as on success. Only success updates
                // points.
                _game.IndicatorController.EndIndicator();
                if (t.Error == null)
                {
                    ShowChargeCPDialogAfterSetUserPoint(t.Result.UserPoint);
                }
            }));
        }

        /// <summary>
        /// GooglePlayの購入データと署名でCPを購入する。サーバーが受け付けた購入はストアで消費する
        /// </summary>
        public void ChargeCpForGooglePlay(List<string> data, List<string> sign)
        {
            // Each data entry is parsed as JSON for its "productId", so productIds lines up index
            // by index with data.
            var productIds = data.Select(x => (string)JsonMapper.ToObject(x)["productId"]).ToList();
            // Only ids not already pending are added.
            _transferProductIds.AddRange(productIds.Where(x => !_transferProductIds.Contains(x)));

            _game.StartTask(_game.Api.ChargeCpForGooglePlayAsync(data, sign).OnComplete(t =>
            {
                _game.IndicatorController.EndIndicator();
                if (t.Error != null)
                {
                    return;
                }
                var res = t.Result;
                // A null SignedData is treated as nothing charged, so everything stays pending.
                var charged = res.SignedData ?? new List<string>();
                foreach (var signedData in charged)
                {
                    // Each signed entry is mapped back to its product id through its position in
                    // data. With data [A, B] and the server returning [B], productIds[1] is
                    // cleared and A stays pending.
                    _transferProductIds.Remove(productIds[data.IndexOf(signedData)]);
                }
                // Only the purchases the server returned are consumed in the store. Any others
                // remain unconsumed and pending.
                _game.StoreController.ConsumePurchase(charged);
                // The dialog appears only when the server reports a charge.
                if (res.IsCharge)
                {
                    ShowChargeCPDialogAfterSetUserPoint(res.UserPoint);
                }
            }));
        }

        /// <summary>
        /// CPでアイテムを購入する
        /// </summary>
        public Task<PurchaseChargeItemResponse> PurchaseChargeItem(int chargeItemId)
        {
            // The request time is captured so that the elapsed time can be passed to
            // SetLoginUserInfo with the new login info.
            var requestTime = DateTime.Now;
            var task = _game.Api.PurchaseChargeItemAsync(chargeItemId);
            task.OnComplete(t =>
            {
                if (t.Error == null)
                {
                    _game.SetLoginUserInfo(t.Result.LoginUserInfo, DateTime.Now - requestTime);
                }
            });
            _game.StartTask(task);
            // The running task is returned so that callers can add their own completion handling.
            return task;
        }

        /// <summary>
        /// CP購入完了のダイアログを出し、ユーザーのポイントを更新する
        /// </summary>
        public void ShowChargeCPDialogAfterSetUserPoint(UserPoint userPoint)
        {
            var before = _game.User.UserPoint;
            var text = "\n\n" + before.Cp + TermDefinition.Instance.CP + " => " + userPoint.Cp + TermDefinition.Instance.CP;
            // The KP line is added only when KP increased. From 10 CP and 0 KP to 110 CP and 5 KP,
            // both lines appear. If KP is unchanged, only the CP line appears.
            if (userPoint.Kp > before.Kp)
            {
                text += "\n" + before.Kp + TermDefinition.Instance.KP + " => " + userPoint.Kp + TermDefinition.Instance.KP;
            }
            _game.User.UserPoint = userPoint;
            _game.ShowDialog(TermDefinition.Instance.ChargeCPComplete + text,
                new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, f => _game.CloseDialog()));
        }

        /// <summary>
        /// 購入済みでまだCPに換えられていない商品か
        /// </summary>
        public bool ExsistTransferProductId(string productId)
        {
            return _transferProductIds.Contains(productId);
        }
    }
}
