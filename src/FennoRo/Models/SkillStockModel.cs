/*
 * Wraps the skill stock API calls for the game model and keeps a cached copy of the stock list
 * plus a stock count. A successful deposit or withdrawal clears the loaded flag, so the next
 * GetSkillStock call fetches from the server instead of returning the cached list. GetSkillStock
 * and CheckSkillStock report through callbacks, while the two request methods return the task they
 * have already started. Cache updates and callbacks run only when a task finishes without an
 * error, so on error no callback is invoked.
 */
using FennoRo.Constant;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using FennoRo.Views;
using System;
using System.Collections.Generic;

namespace FennoRo.Models
{
    /// <summary>
    /// 伝授用モデル
    /// </summary>
    public class SkillStockModel : ModelBase
    {
        /// <summary>
        /// 伝授リストロード済みかフラグ
        /// </summary>
        bool isStockListLoaded;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="game">ゲームモデル</param>
        public SkillStockModel(GameModel game) : base(game)
        {
            // The list starts empty rather than null, and isStockListLoaded starts false, so the
            // first GetSkillStock call fetches from the server rather than returning this list.
            this.StockSkillList = new List<SkillStock>();
        }

        //取得したリストを保持
        List<SkillStock> StockSkillList { get; set; }
        /// <summary>
        /// 伝授カウント数保持
        /// </summary>
        public int SkillStockCount{  get; set; }

        /// <summary>
        /// globalConfigから取得した伝授保有数の最大値を返却する
        /// </summary>
        /// <returns></returns>
        public int GetMaxStockNum()
        {
            // Reads the limit from the loaded master data on every call; nothing is cached here.
            return this.Game.Master.SmallMasters.Data.SkillStockLimit;
        }

        #region 預け・引き出しリクエスト
        /// <summary>
        /// お預けリクエスト
        /// </summary>
        /// <param name="cardId">預けたいID</param>
        /// <param name="skillId">預けたいスキルID</param>
        /// <returns>リクエスト結果</returns>
        public Solleren.IteratorTasks.Task<ReserveSkillStockResponse> ReserveSkillStock(int cardId, int skillId)
        {
            // On success the cached stock list is marked stale, the current user's point total is
            // overwritten with the server's value, and each returned card replaces the matching
            // card held by the current card model.
            var task = this.Game.Api.ReserveSkillStockAsync(cardId, skillId).OnComplete((t) =>
            {
                if (t.Error == null)
                {
                    this.isStockListLoaded = false;
                    //ユーザーポイントは変わるので保持
                    GameModel.Current.User.UserPoint = t.Result.UserPoint;
                    //カードを置き換え更新する
                    foreach(var card in t.Result.Cards)
                    {
                        // Null entries in the returned card list are skipped.
                        if(card != null)
                        {
                            GameModel.Current.Card.Cards.Replace(card);
                        }
                    }
                }
            });
            // The task is started here before it is returned, so callers only attach to it and do
            // not start it themselves.
            this.Game.StartTask(task);
            return task;
        }

        /// <summary>
        /// 引き出しリクエスト
        /// </summary>
        /// <param name="cardId">受け取りたいID</param>
        /// <param name="stockId">受け取りたいスキルID</param>
        /// <returns>リクエスト結果</returns>
        public Solleren.IteratorTasks.Task<UnionAddSkillStockResponse> UnionAddSkillStock(int cardId, int stockId)
        {
            // On success only the stock cache is invalidated; unlike the deposit path, user points
            // and cards are left unchanged here.
            var task = this.Game.Api.UnionAddSkillStockAsync(cardId, stockId).OnComplete((t) =>
            {
                if (t.Error == null)
                {
                    this.isStockListLoaded = false;
                }
            });
            this.Game.StartTask(task);
            return task;
        }
        #endregion

        /// <summary>
        /// 倉庫中身リスト取得リクエスト
        /// </summary>
        /// <param name="callback"></param>
        public void GetSkillStock(System.Action<List<SkillStock>> callback)
        {
            // Once a fetch has succeeded, later calls answer from StockSkillList until a deposit
            // or withdrawal resets the flag.
            if (!isStockListLoaded)
            {
                var task = this.Game.Api.GetSkillStockAsync().OnComplete((t) =>
                {
                    if (t.Error == null)
                    {
                        // The flag is set only on success, so after a failed fetch the next call
                        // tries the server again.
                        this.isStockListLoaded = true;
                        this.StockSkillList = t.Result.SkillStock;
                        // SkillStockCount is set from the list size here and from the server's
                        // quantity in CheckSkillStock, so it holds the value from whichever of the
                        // two ran last.
                        this.SkillStockCount = this.StockSkillList.Count;
                        callback(this.StockSkillList);
                    }
                });
                this.Game.StartTask(task);
            }
            else
            {
                // On the cached path the callback runs before this method returns, whereas on the
                // fetch path it runs later, when the task completes.
                callback(this.StockSkillList);
            }
        }

        /// <summary>
        /// カードIDとスキルIDが合致しているStockがあるかチェック
        /// </summary>
        /// <param name="cardId">カードID</param>
        /// <param name="skillId">スキルID</param>
        /// <param name="callback">コールバック</param>
        public void CheckSkillStock(int cardId, int skillId, System.Action<CheckSkillStockResponse> callback)
        {
            // Leaves the cached list and its loaded flag alone; only SkillStockCount is refreshed,
            // from the response's stock quantity.
            var task = this.Game.Api.CheckSkillStockAsync(cardId, skillId).OnComplete((t) =>
            {
                if (t.Error == null)
                {
                    this.SkillStockCount = t.Result.StockQuantity;
                    callback(t.Result);
                }
            });
            this.Game.StartTask(task);
        }
    }
}
