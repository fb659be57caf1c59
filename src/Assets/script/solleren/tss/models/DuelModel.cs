/*
 * Holds the client's duel state: three card slots, entry flags, league data and a queue of unread
 * duel reports. GetDuel fetches the server state, sorts the reports and queues new ones, refreshes
 * every field, then raises GetDuelResponded. RegisterDuel and DissolveDuel change the registration
 * through the API and mirror the change into the card collection's register flags. Reports move
 * from the queue into viewedReports as they are dequeued or cleared. SendReadReportId passes those
 * ids to AcquireReward and resets both lists when the call completes.
 */
using Solleren.IteratorTasks;
using FennoRo;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FennoRo.Models
{
    public class DuelModel : ModelBase
    {
        public enum LIMTEDTIME_DUEL_STATE
        {
            Close = 0,          // 開催期間外
            InSeason = 1,       // 開催期間内
            Result = 2,         // リザルト表示
        }

        public DuelModel(GameModel game)
            : base(game)
        {
            Clear();
        }

        public event Action GetDuelResponded;

        private System.Collections.Generic.Queue<DuelReport> duelReportQueue = new System.Collections.Generic.Queue<DuelReport>();
        /// <summary>
        /// Holds the ids of reports taken off the queue. It is null until the first dequeue or
        /// clear, and is reset to null after SendReadReportId's call completes.
        /// </summary>
        private List<int> viewedReports;

        /// <summary>
        /// There is one slot per duel card position, and an empty slot is null.
        /// </summary>
        private int?[] _DuelCards = new int?[3];
        public int?[] DuelCards
        {
            get { return _DuelCards; }
            private set { _DuelCards = value; }
        }

        public int MaxCost { get; private set; }
        public bool CanEntry { get; private set; }
        public int? RewardGrade { get; private set; }
        public string GoddessMessage { get; set; }
        public bool IsTutorial { get; private set; }
        public LeagueDuel LeagueDuel { get; private set; }
        public int Point { get; private set; }
        public int Grade { get; private set; }
        public bool LeagueDuelVisible { get; private set; }
        public int? LimitedtimeDuelStatus { get; set; }

        /// <summary>
        /// Adds the teammates' combat power to this user's own, and gives 0 when no league data is
        /// loaded. For example, teammates at 100 and 200 with an own power of 50 give 350.
        /// </summary>
        public int TeamCombatPower
        {
            get
            {
                if (LeagueDuel == null) return 0;
                var teamPower = LeagueDuel.TeamMembers.Sum(x => x.CombatPower);
                teamPower += this.CombatPower;
                return teamPower;
            }
        }

        public int CombatPower
        {
            get
            {
                // Only filled slots count, so an all-empty DuelCards gives 0.
                return GetTotalDuelCards().Sum(x => GameModel.Current.Card.GetCombatPower(x, false));
            }
        }

        private CardModel Card { get { return Game.Card; } }

        /// <summary>
        /// The report queue itself is left untouched; only the viewed list and the slots are reset.
        /// </summary>
        public void Clear()
        {
            this.viewedReports = null;
            this.ClearDuelCards();
        }

        public void ClearDuelCards()
        {
            this.DuelCards = new int?[3];
        }

        /// <summary>
        /// Returns the filled slot ids in slot order and skips nulls, so {5, null, 9} becomes [5,
        /// 9].
        /// </summary>
        public List<int> GetTotalDuelCards()
        {
            var ret = new List<int>();
            foreach (var cardId in DuelCards)
            {
                if (cardId.HasValue)
                {
                    ret.Add(cardId.Value);
                }
            }
            return ret;
        }

        public bool IsRegistered()
        {
            foreach (var cardId in DuelCards)
            {
                if (cardId.HasValue)
                    return true;
            }
            return false;
        }

        private void EnqueueReport(DuelReport duelReport)
        {
            // The duplicate check only looks at reports still in the queue, so an id that has
            // already been dequeued can be queued again.
            if (!(duelReportQueue.Any(x => x.DuelId == duelReport.DuelId)))
                duelReportQueue.Enqueue(duelReport);
        }

        private bool IsLastReport()
        {
            return duelReportQueue.Count == 0;
        }

        public DuelReport DequeueReport()
        {
            DuelReport report = null;
            if (duelReportQueue.Count > 0)
            {
                report = duelReportQueue.Dequeue();
            }

            if (report != null)
            {
                // This is evaluated after the Dequeue, so it is true when this was the final
                // queued report.
                report.IsLastReport = IsLastReport();
                if (viewedReports == null)
                    viewedReports = new List<int>();
                viewedReports.Add(report.DuelId);
            }

            return report;
        }

        public void ClearAllReportQueue()
        {
            if (viewedReports == null)
                viewedReports = new List<int>();
            // Marks every still-queued report as viewed without it being shown, so those ids go
            // out with the next SendReadReportId.
            viewedReports.AddRange(duelReportQueue.Select(rep => rep.DuelId).ToList());
            duelReportQueue.Clear();
        }

        public void SendReadReportId()
        {
            // Returns when no report has been dequeued or cleared since the last send.
            if (viewedReports == null)
                return;

            AcquireReward(viewedReports)
                .OnComplete(t =>
                {
                    // There is no Error check in this handler, so both lists are reset even when
                    // the request completes with an error.
                    viewedReports = null;
                    this.duelReportQueue.Clear();
                });
        }

        /// <summary>
        /// Compares slot by slot using nullable equality; cardIds needs at least three elements.
        /// </summary>
        public bool IsChangeDuelCard(int?[] cardIds)
        {
            return DuelCards[0] != cardIds[0] ||
                   DuelCards[1] != cardIds[1] ||
                   DuelCards[2] != cardIds[2];
        }

        public Task<GetDuelResponse> GetDuel()
        {
            var task = Game.Api.GetDuelAsync().OnComplete(t =>
            {
                if (t.Error == null)
                {
                    if (t.Result.DuelReport != null)
                    {
                        // Puts non-league reports before league reports, each group in ascending
                        // DuelId order. For example, league 4, normal 7 and normal 2 become 2, 7,
                        // 4.
                        t.Result.DuelReport.Sort((a, b) =>
                        {
                            if ((a.LeagueDuelReport == null && b.LeagueDuelReport == null) ||
                                (a.LeagueDuelReport != null && b.LeagueDuelReport != null))
                            {
                                return (a.DuelId < b.DuelId) ? -1 : 1;
                            }
                            else if (a.LeagueDuelReport == null)
                            {
                                return -1;
                            }
                            else if (b.LeagueDuelReport == null)
                            {
                                return 1;
                            }
                            else
                            {
                                return 0;
                            }
                        });

                        foreach (var duelReport in t.Result.DuelReport)
                        {
                            EnqueueReport(duelReport);
                        }
                    }
                    // The slots are cleared first, so a missing or empty CardId list leaves no
                    // cards registered.
                    ClearDuelCards();
                    if (t.Result.CardId != null && t.Result.CardId.Count > 0)
                    {
                        // Replaces the array with the server's list, whose length is whatever the
                        // server sent.
                        DuelCards = t.Result.CardId.ToArray();
                    }
                    MaxCost = t.Result.MaxCost;
                    CanEntry = t.Result.CanEntry;
                    // Tutorial mode holds only when the record shows zero wins and zero losses.
                    IsTutorial = t.Result.RecordWin == 0 && t.Result.RecordLose == 0;
                    GoddessMessage = string.Empty;
                    RewardGrade = t.Result.RewardGrade;
                    // These two times bound the window that IsDissolveDuel checks.
                    _permitDissolveTime = DateTime.Parse(t.Result.PermitDissolveTime);
                    _limitDissolveTime = DateTime.Parse(t.Result.LimitDissolveTime);
                    LeagueDuel = t.Result.LeagueDuel;
                    LeagueDuelVisible = t.Result.LeagueDuelVisible;
                    Grade = t.Result.Grade;
                    Point = t.Result.Point;

                    // The event is raised only after all fields are updated, so handlers read the
                    // new state.
                    if (GetDuelResponded != null) GetDuelResponded();
                }
            });
            Game.StartTask(task);
            return task;
        }

        private DateTime _permitDissolveTime;
        private DateTime _limitDissolveTime;

        /// <summary>
        /// Both bounds are exclusive, so at exactly the permit time or the limit time this returns
        /// false.
        /// </summary>
        public bool IsDissolveDuel()
        {
            var nowTime = GameModel.Current.Now;
            return nowTime < _limitDissolveTime &&
                   nowTime > _permitDissolveTime;
        }

        private Task<AcquireRewardResponse> AcquireReward(List<int> duelIds)
        {
            var task = Game.Api.AcquireRewardAsync(duelIds).OnComplete(t =>
            {
                if (t.Error == null)
                {
                }
            });
            Game.StartTask(task);
            return task;
        }

        public Task<RegisterDuelResponse> RegisterDuel(int?[] cardIds)
        {
            var task = Game.Api.RegisterDuelAsync(cardIds.ToList()).OnComplete(t =>
            {
                if (t.Error == null)
                {
                    // The old slots are unflagged before the new ids are copied into the existing
                    // array and flagged. Cards dropped from the set therefore lose their register
                    // mark.
                    Card.Cards.SetDuelRegister(DuelCards, false);
                    DuelCards[0] = cardIds[0];
                    DuelCards[1] = cardIds[1];
                    DuelCards[2] = cardIds[2];
                    Card.Cards.SetDuelRegister(DuelCards, true);
                }
                // Ends the indicator on both success and error, pairing with the BeginIndicator
                // below.
                GameModel.Current.IndicatorController.EndIndicator();
            });
            GameModel.Current.IndicatorController.BeginIndicator();
            Game.StartTask(task);
            return task;
        }

        public Task<DissolveDuelResponse> DissolveDuel()
        {
            var task = Game.Api.DissolveDuelAsync().OnComplete(t =>
            {
                if (t.Error == null)
                {
                    // The cards are unflagged before clearing, because ClearDuelCards discards the
                    // ids needed to find them.
                    Card.Cards.SetDuelRegister(DuelCards, false);
                    ClearDuelCards();
                }
                GameModel.Current.IndicatorController.EndIndicator();
            });
            GameModel.Current.IndicatorController.BeginIndicator();
            Game.StartTask(task);
            return task;
        }
    }
}
