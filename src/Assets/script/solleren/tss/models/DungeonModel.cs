/*
 * Tracks the dungeon hunt state: the dungeon list, hunting unit counts, hunt entries in the card
 * battle queue, and a queue of unread dungeon reports. GetDungeonAsync refreshes the list and
 * counts and appends only the reports that come after the last queued or last read one.
 * DequeueDungeonReport and ClearDungeonReports advance ReadId and report it through
 * SeeDungeonReport once the queue empties. IsDungeonNotAccept is a polled countdown that
 * DungeonClearDelay can cut short.
 */
using Solleren.IteratorTasks;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.Models
{
    public class DungeonModel : ModelBase
    {
        public DungeonModel(GameModel game)
            : base(game)
        {
        }

        public event Action<int, int> DispatchCompleted;

        /// <summary>
        /// スプリント討伐で表示中かどうか
        /// </summary>
        public bool IsSortieView { get; set; }

        /// <summary>
        /// 選択中のスプリント討伐単位の情報
        /// </summary>
        public HuntDetail SortieHuntDetail { get; set; }

        /// <summary>
        /// 選択中のスプリント討伐を行うダンジョンの情報
        /// </summary>
        public Dungeon SortieDungeon { get; set; }

        /// <summary>
        /// Holds the id of the last report taken from the queue. GetDungeonAsync resumes from it
        /// when the queue is empty.
        /// </summary>
        private int _readId;

        /// <summary>
        /// 最後に確認済にした通報ID
        /// </summary>
        public int ReadId
        {
            get{ return _readId;}
            set{ _readId = value;}
        }

        private readonly System.Collections.Generic.Queue<DungeonReport> _reportQueue = new System.Collections.Generic.Queue<DungeonReport>();

        /// <summary>
        /// 戦闘報告のキュー
        /// </summary>
        public System.Collections.Generic.Queue<DungeonReport> ReportQueue
        {
            get{ return _reportQueue;}
        }

        private const int _dungeonNotificationMaxCount = 20;
        /// <summary>
        /// Counts down toward the next call of IsDungeonNotAccept that returns true.
        /// </summary>
        private int _dungeonNotificationDelayCount;

        /// <summary>
        /// ダンジョン通知までのカウントダウン
        /// </summary>
        public int DungeonNotificationCountDown
        {
            get{ return _dungeonNotificationDelayCount;}
            private set {_dungeonNotificationDelayCount = value;}
        }

        /// <summary>
        /// ダンジョン帰還表示の更新までのカウントを実行
        /// </summary>
        public void DungeonClearDelay()
        {
            // Zero makes the next unblocked IsDungeonNotAccept call return true at once, since it
            // decrements to -1.
            _dungeonNotificationDelayCount = 0;
        }

        /// <summary>
        /// 再通知が来ているかどうかを返す。かつ、通知するまでのカウントを減らす
        /// </summary>
        /// <returns></returns>
        public bool IsDungeonNotAccept()
        {
            // チュートリアル中 or ダンジョンが進行中 or 履歴モード
            if (Game.User.IsTutorial || AnyDungeonQueue() ||
                GameModel.Current.LoginInfo.IsHistoryMode)
            {
                // While blocked, the countdown is held at the maximum, so a full delay follows
                // once the block lifts.
                _dungeonNotificationDelayCount = _dungeonNotificationMaxCount;
            }
            // カウントダウン終了
            else if ( (_dungeonNotificationDelayCount -= 1) < 0)
            {
                // Reached when the decrement drops below zero. Starting from 20 this takes 21
                // unblocked calls, after which the count restarts at 20.
                _dungeonNotificationDelayCount = _dungeonNotificationMaxCount;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定ダンジョンに出立
        /// </summary>
        public void DispatchForDungeon(Unit unit, int dungeonId, HuntDetail huntDetail)
        {
            GameModel.Current.IndicatorController.BeginIndicator();
            var task = Game.Api.HuntDungeonAsync(dungeonId, unit.UnitId, huntDetail.HuntTimeId).OnComplete(t =>
            {
                if (t.Error == null)
                {
                    // On success, the returned queue entry is added and the unit's MoveType
                    // becomes 307, the same value GetQueueByDungeonName filters on.
                    Card.BattleQueue.Add(t.Result.DungeonQueue);
                    unit.MoveType = 307;

                    var dungeon = _dungeonList.FirstOrDefault(d => d.DungeonId == dungeonId);

                    // If the dungeon is not in the loaded list, only the unit count and the event
                    // are updated.
                    if (dungeon != null)
                        dungeon.HuntRateForAdding = (dungeon.HuntRateForAdding ?? 0) + huntDetail.AdditionalHuntRate;

                    // The count is incremented locally rather than refetched, and the event
                    // receives the new count and the maximum.
                    HuntingUnitNum++;
                    var handler = DispatchCompleted;
                    if (handler != null) handler(HuntingUnitNum, HuntingUnitMaxNum);
                }
                GameModel.Current.IndicatorController.EndIndicator();
            });
            Game.StartTask(task);
        }

        /// <summary>
        /// ダンジョンの一覧
        /// </summary>
        private List<Dungeon> _dungeonList = new List<Dungeon>();
        public List<Dungeon> DungeonList
        {
            get { return _dungeonList; }
            private set { _dungeonList = value; }
        }

        /// <summary>
        /// 女神からのメッセージ
        /// </summary>
        public String Message { get; private set; }

        public Dungeon CurrentDungeon;
        public bool IsOnDungeonDispatchView;

        /// <summary>
        /// 稼働中の討伐ユニット数
        /// </summary>
        public int HuntingUnitNum { get; private set; }

        /// <summary>
        /// 討伐可能な最大ユニット数
        /// </summary>
        public int HuntingUnitMaxNum { get; private set; }

        private CardModel Card { get { return Game.Card; } }

        public Task<GetDungeonResponse> GetDungeonAsync()
        {
            var task = Game.Api.GetDungeonAsync().OnComplete(t =>
            {
                if (t.Error == null)
                {
                    DungeonList = t.Result.Dungeon;
                    Message = t.Result.Message;
                    HuntingUnitNum = t.Result.HuntingUnitNum;
                    HuntingUnitMaxNum = t.Result.HuntingUnitMaxNum;
                    var dungeons = t.Result.Results;

                    // The resume point is the newest queued report's id, or ReadId when the queue
                    // is empty.
                    int queueLastId = this._reportQueue.Any() ? _reportQueue.Last().DungeonReportId : this._readId;
                    // With queueLastId 12 and result ids 10, 12, 15, index is 1 and only 15 is
                    // enqueued. If 12 is not found, index is -1 and every result is enqueued.
                    int index = dungeons.FindIndex(e => e.DungeonReportId == queueLastId);
                    for (int i = index < 0 ? 0 : index + 1; i < dungeons.Count(); i++)
                    {
                        _reportQueue.Enqueue(dungeons[i]);
                    }
                }
            });
            Game.StartTask(task);
            return task;
        }

        /// <summary>
        /// 戦闘報告のキューから１つ通報を取り出す
        ///  また、キューが空になったらサーバへ確認したことを伝える。
        /// </summary>
        public void DequeueDungeonReport()
        {
            if (ReportQueue.Any())
            {
                var report = ReportQueue.Dequeue();
                // ReadId advances with each dequeued report, but the server is told only when the
                // last one is taken.
                ReadId = report.DungeonReportId;
                // if queue is empty then sending readed report to server
                if (!ReportQueue.Any())
                {
                    SeeDungeonReport(ReadId);
                }
            }
        }

        public void ClearDungeonReports()
        {
            if (ReportQueue.Any())
            {
                // Only the newest queued id is sent to the server, then the whole queue is
                // dropped.
                var report = ReportQueue.LastOrDefault();
                ReadId = report.DungeonReportId;
                SeeDungeonReport(ReadId);
                ReportQueue.Clear();
            }
        }

        /// <summary>
        /// DungeonReport を確認したらサーバーに通知
        /// </summary>
        /// <param name="reportId"></param>
        public Task SeeDungeonReport(int reportId)
        {
            // The task is started here, and callers may also wait on the returned task.
            var task = Game.Api.SeeDungeonReportAsync(reportId);
            Game.StartTask(task);
            return task;
        }

        /// <summary>
        /// name で指定した討伐のQueueを返す。見つからなかったらnull
        /// </summary>
        public QueueBattle GetQueueByDungeonName(string dungeonName)
        {
            // Matches hunts whose DungeonName is contained in dungeonName, not only exact names,
            // and returns null when none match.
            return Card.BattleQueue.FirstOrDefault(x => x.OperationKindId == 307 && dungeonName.Contains(x.DungeonName));
        }

        public Task<ReduceTimeDungeonHuntResponse> RequestReduceTimeHunt()
        {
            var task = Game.Api.ReduceTimeDungeonHuntAsync().OnComplete(t =>
            {
                if (t.Error == null)
                {
                    // Updates the user's points and passes any returned hunt queues to
                    // ReplaceRange.
                    Game.User.UserPoint = t.Result.UserPoint;

                    if (t.Result.DungeonQueues != null)
                    {
                        Card.BattleQueue.ReplaceRange(t.Result.DungeonQueues);
                    }
                }
            });
            Game.StartTask(task);
            return task;
        }

        //================================================
        // BattleQueue関連
        //================================================
        public bool AnyDungeonQueue()
        {
            // Any battle queue entry with a non-empty DungeonName counts as an active hunt.
            return Card.BattleQueue.Any(x => !string.IsNullOrEmpty(x.DungeonName));
        }

        public void Clear()
        {
            // ReadId, the countdown and the hunting numbers are kept, so the next GetDungeonAsync
            // resumes after the last read report.
            CurrentDungeon = null;
            IsOnDungeonDispatchView = false;
            DungeonList = new List<Dungeon>();
            _reportQueue.Clear();
        }

        public void DungeonQueueUpdate(List<QueueBattle> dungeonQueues)
        {
            Card.BattleQueue.ReplaceRange(dungeonQueues);
        }
    }

}
