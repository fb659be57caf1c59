/*
 * Holds per-user session state: profile values set from server data, the current normal and key
 * quests, new-info flags, online message ids, point data and recommended alliances. The quest
 * setters and completion methods raise QuestUpdated or KeyQuestUpdated, and they can open dialogs
 * that lead to the Quest scene. A 30-second interval update polls new info and online messages
 * once their scheduled times pass. Each poll clears its timer first, then reschedules from the
 * server's reload time, or 60 seconds after an error. Quest navigation text is loaded once and
 * shared as a cached task. Alliance join requests can be chained into one task.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.RPC;
using FennoRo.ViewModels;
using FennoRo.Models.Tasks;
using FennoRo.Constant;
using UnityEngine;
using Solleren;

namespace FennoRo.Models
{
    /// <summary>
    /// ユーザーに関するデータ
    /// </summary>
    public class UserModel : ModelBase, IMockData<List<RecommendedAlliance>>
    {
        #region private field

        /// <summary>
        /// Backing field for Quest. The getter hides it when it is null or its QuestId is 0, and
        /// completion sets QuestId to 0 to retire it.
        /// </summary>
        private FennoRo.RPC.Quest _quest;
        /// <summary>
        /// Backing field for KeyQuest. Unlike Quest, the getter returns it even after its QuestId
        /// is set to 0.
        /// </summary>
        private FennoRo.RPC.Quest _keyQuest;
        /// <summary>
        /// Raised with the current NewInfo after CheckNewInfo succeeds or SetNewInfo runs.
        /// </summary>
        private readonly EventSource<NewInfoNotification> _newInfoUpdated = new EventSource<NewInfoNotification>();
        /// <summary>
        /// Run by UpdateTutorialCompleted. It is reset to ShowGotoQuestDialogFromTutorial whenever
        /// a different key quest is assigned.
        /// </summary>
        private Action _tutorialCompletedCallback;
        /// <summary>
        /// Latest message id reported by the server, written by SetOneLineMessageId.
        /// </summary>
        private int? _messageIds = null;
        /// <summary>
        /// Id the client treats as already seen; IsNewOnlineMessage compares it with _messageIds.
        /// </summary>
        private int? _messageIdc = null;
        /// <summary>
        /// Raised with the result of IsNewOnlineMessage each time a server message id is applied.
        /// </summary>
        private readonly EventSource<bool> _newOnlineMessageUpdated = new EventSource<bool>();
        private UserPoint _userPoint;
        /// <summary>
        /// When set and reached, Update calls CheckNewInfo. Null means no poll is scheduled, either
        /// because a request is in flight or because the timer was cleared.
        /// </summary>
        private DateTime? _nextUpdateNewInfoTime = null;
        /// <summary>
        /// Same scheduling rule as _nextUpdateNewInfoTime, used for CheckOneLineMessage.
        /// </summary>
        private DateTime? _nextUpdateOnlineMessageTime = null;

        #endregion

        /// <summary>
        /// NewInfo starts as an empty object, so the clear methods can run before any server
        /// response.
        /// </summary>
        public UserModel(GameModel game)
            : base(game)
        {
            QuestState = "quest_received";
            NewInfo = new NewInfoNotification();
        }

        /// <summary>
        /// テスト用データのセット
        /// </summary>
        void IMockData<List<RecommendedAlliance>>.SetData(List<RecommendedAlliance> list)
        {
            // Fills the recommended alliance list directly, bypassing the API call.
            RecommendedAllianceList = list;
        }

        #region public properties

        /// <summary>
        /// TSSユーザー識別文字列
        /// </summary>
        public string TssID { get; set; }

        /// <summary>
        /// ログインボーナス
        /// </summary>
        public LoginBonus LoginBonus { get; set; }

        /// <summary>
        /// 技能削除に必要なポイント数
        /// </summary>
        public int DeleteSkillCost { get; set; }

        /// <summary>
        /// 新人保護期間終了日付
        /// </summary>
        public string BeginnerProtectedDate { get; set; }

        /// <summary>
        /// 必要時間短縮対象兵種
        /// </summary>
        public List<double> ReduceTimeRequiredTrainElement { get; set; }

        /// <summary>
        /// 簡易ユーザー情報
        /// </summary>
        public SimpleUser SimpleUser { get; set; }

        /// <summary>
        /// 所属同盟情報
        /// </summary>
        public Alliance Alliance { get; set; }

        /// <summary>
        /// チュートリアル中かどうか
        /// </summary>
        public bool IsTutorial { get; set; }

        /// <summary>
        /// キャンペーン情報
        /// </summary>
        public CampaignInfo CampaignInfo { get; set; }

        /// <summary>
        /// 転属を行使できる時間
        /// </summary>
        public int DispatchCancellationLimitTime { get; set; }

        /// <summary>
        /// 進行中のクエストのステートコード(QuestStateCode)。(テンポラリ対応)
        /// </summary>
        public string QuestState { get; set; }

        /// <summary>
        /// 進行中のクエスト
        /// </summary>
        public FennoRo.RPC.Quest Quest
        {
            get
            {
                // A quest whose QuestId is 0 reads as no quest. This lets SetQuestIsComplete
                // retire a finished quest without dropping the object.
                return _quest == null || _quest.QuestId == 0 ? null : _quest;
            }

            set
            {
                _quest = value;

                // Every assignment notifies listeners, including null or the same object.
                RaiseQuestUpdate();
            }
        }

        /// <summary>
        /// クエストのクリアが完了しているか設定します。
        /// </summary>
        /// <param name="_complete"></param>
        public void SetQuestIsComplete(bool _complete)
        {
            if (_quest == null)
            {
                return;
            }

            // Nothing happens when the flag is unchanged, so listeners and the dialog fire only on
            // a real change.
            if (_quest.IsComplete == _complete)
            {
                return;
            }

            _quest.IsComplete = _complete;

            // Listeners and the completion dialog run while QuestId still holds its id.
            // UpdateQuestCompleted needs a non-zero id, so clearing the id first would suppress
            // the dialog.
            RaiseQuestUpdate();
            UpdateQuestCompleted();

            // 未受け取りでなくなればクエスト情報を削除
            if (_complete)
            {
                // From here on, the Quest getter returns null.
                _quest.QuestId = 0;
            }
        }

        /// <summary>
        /// キークエストのメッセージバルーンを表示したかどうか
        /// </summary>
        public bool IsKeyQuestBalloonShowed
        {
            get;
            set;
        }

        /// <summary>
        /// キークエストのダイアログを表示したかどうか
        /// </summary>
        public bool IsKeyQuestDialogShowed
        {
            get;
            set;
        }

        public FennoRo.RPC.Quest KeyQuest
        {
            get
            {
                return _keyQuest;
            }

            set
            {
                if ((value != null))
                {
                    // A new key quest (none before, or a different QuestId) resets both shown
                    // flags and restores the default completion callback. Reassigning the same id
                    // keeps them, and assigning null skips this step.
                    if ((_keyQuest == null || (_keyQuest != null && _keyQuest.QuestId != value.QuestId)))
                    {
                        IsKeyQuestBalloonShowed = false;
                        IsKeyQuestDialogShowed = false; //チュートリアルメニューにクエストリストができる、メッセージバルーンが再度表示できる
                        DefaultTutorialCompletedCallback();
                    }
                }

                _keyQuest = value;

                // Every assignment notifies listeners, including null.
                RaiseKeyQuestUpdate();
            }
        }

        /// <summary>
        /// キークエストのクリアが完了しているか設定します。
        /// </summary>
        /// <param name="_complete"></param>
        public void SetKeyQuestIsComplete(bool _complete)
        {
            if (_keyQuest == null)
            {
                return;
            }

            if (_keyQuest.IsComplete == _complete)
            {
                return;
            }

            IsKeyQuestBalloonShowed = false; //まだ受け取っていないのでまた表示できるようにする

            _keyQuest.IsComplete = _complete;

            RaiseKeyQuestUpdate();

            // Called after IsComplete is updated, so the tutorial check sees the new value. The id
            // is zeroed only afterwards.
            UpdateTutorialCompleted();

            // 未受け取りでなくなればクエスト情報を削除
            if (_complete)
            {
                // KeyQuest still returns the object, but IsActiveKeyQuest now compares against 0.
                _keyQuest.QuestId = 0;
            }
        }

        /// <summary>
        /// 指定のクエストでキークエクエストが有効かどうかを返します。
        /// </summary>
        /// <param name="questID"></param>
        /// <returns></returns>
        public bool IsActiveKeyQuest(QuestID questID)
        {
            // True only while the key quest's id equals the given quest and the quest is not
            // complete.
            return _keyQuest != null && _keyQuest.QuestId == (int)questID && !_keyQuest.IsComplete;
        }

        public void SetTutorialCompletedCallback(Action func)
        {
            // A later change of key quest overwrites this action with the default.
            _tutorialCompletedCallback = func;
        }

        public void DefaultTutorialCompletedCallback()
        {
            _tutorialCompletedCallback = ShowGotoQuestDialogFromTutorial;
        }

        /// <summary>
        /// クエストの達成回数が増えたタイミングで作戦完了ダイアログの表示を行う
        /// </summary>
        public void UpdateTutorialCompleted()
        {
            // The callback runs only when a key quest exists, the user is in the tutorial, the key
            // quest is complete and the current scene is not excluded by
            // Constants.IsIgnoreTutorialForceChangeScenes.
            if (Game.User.KeyQuest != null) //条件式ここから
            {
                if (IsTutorial)
                {
                    if (KeyQuest.IsComplete)
                    {
                        if (!Constants.IsIgnoreTutorialForceChangeScenes(Application.loadedLevelName))
                        {
                            if (_tutorialCompletedCallback != null)
                                _tutorialCompletedCallback();
                        }
                    }
                }
            } //条件式ここまで
        }

        /// <summary>
        /// A single-button dialog: the button closes it and changes to the "Quest" scene.
        /// </summary>
        public void ShowGotoQuestDialogFromTutorial()
        {
            //チュートリアル特別使用ダイアログ
            Game.ShowDialog(
                TermDefinition.Instance.ClearTutorialMessage,
                new CommonDialogWindow.ButtonStruct(
                    string.Format(TermDefinition.Instance.GoTo, TermDefinition.Instance.Quest),
                    (f) =>
                    {
                        Game.CloseDialog();
                        Game.SceneChanger.Change("Quest");
                    }));
        }

        public void UpdateQuestCompleted()
        {
            // The dialog is shown only outside the tutorial, for a completed quest; the Quest
            // getter already rules out QuestId 0.
            if (Quest != null) //条件式ここから
            {
                if (!IsTutorial)
                {
                    if (Quest.QuestId != 0)
                    {
                        if (Quest.IsComplete)
                        {
                            ShowGotoQuestDialogFromQuest();
                        }
                    }
                }
            } //条件式ここまで
        }

        /// <summary>
        /// A two-button dialog: one button closes it and goes to the "Quest" scene, the other only
        /// closes it.
        /// </summary>
        private void ShowGotoQuestDialogFromQuest()
        {
            //通常クエストまたは緊急クエストが消化しダイアログ
            Game.ShowDialog(
                TermDefinition.Instance.ClearQuestMessage,
                new CommonDialogWindow.ButtonStruct(
                    string.Format(TermDefinition.Instance.GoTo, TermDefinition.Instance.Quest),
                    (f) =>
                    {
                        Game.CloseDialog();
                        Game.SceneChanger.Change("Quest");
                    }),
                    new CommonDialogWindow.ButtonStruct(
                        TermDefinition.Instance.Close,
                        (f) =>
                        {
                            Game.CloseDialog();
                        }
                    )
                );
        }

        /// <summary>
        /// ユーザーの新着情報フラグ群
        /// </summary>
        public NewInfoNotification NewInfo { get; private set; }

        /// <summary>
        /// 軍団効果：出撃中兵科
        /// </summary>
        public float TravelTimeRatioOfTroops
        {
            get;
            set;
        }

        /// <summary>
        /// 軍団技能：中毒解除コスト
        /// 技能スキップ中に技能を半分失った場合更新
        /// </summary>
        public int UnionSkillCost
        {
            get;
            set;
        }

        /// <summary>
        /// 軍団技能：発動率アップコスト
        /// 技能スキップ中に技能を半分失った場合更新
        /// </summary>
        public int UnionProbabilityCharge
        {
            get;
            set;
        }
        public double RequiredHpRatioForDeck
        {
            get;
            set;
        }

        /// <summary>
        /// 要塞崩壊期間終了
        /// </summary>
        public DateTime? CastleFallEndDate
        {
            get;
            private set;
        }

        public void SetCastleFallEndDate(string castleFallEndDateString)
        {
            // A null or empty string clears the date. Other text goes through DateTime.Parse,
            // which throws on text it cannot parse.
            if (!string.IsNullOrEmpty(castleFallEndDateString))
            {
                this.CastleFallEndDate = DateTime.Parse(castleFallEndDateString);
            }
            else
            {
                this.CastleFallEndDate = null;
            }
        }

        public bool IsSoldCp
        {
            get;
            set;
        }

        //有料強化回数通知を行うかどうかの判定が出来るようになるまでに時間がかかるのでUserModelに持たせる
        //前提条件をチェックできる場合はDBを引くのでチェック前にはnullが格納される。
        /// <summary>
        /// 有料強化回数リスト
        /// </summary>
        public List<ChargeStatus> ChargeStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 指定した課金対象基準による有効期間をDateTime型で取得します
        /// </summary>
        /// <param name="chargeGroupId"></param>
        /// <returns></returns>
        public DateTime? GetChargeValidDate(ChargeItemMaster.ItemId chargeGroupId)
        {
            // Returns the parsed ValidDate of the first entry whose ChargeGroupId equals the given
            // id. It returns null when the list is null or nothing matches.
            if (ChargeStatus != null)
            {
                foreach (var charge in ChargeStatus)
                {
                    if (charge.ChargeGroupId == (int)chargeGroupId)
                    {
                        return DateTime.Parse(charge.ValidDate);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 進軍出撃可能人数リスト
        /// </summary>
        public List<ChargeStatus> UpDeckCostStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 進軍出撃可能人数を取得します
        /// </summary>
        public int GetUpDeckCost()
        {
            // Each non-null entry adds 2, whatever it contains. Example: three entries, one of
            // them null, give 4.
            int cost = 0;

            if (UpDeckCostStatus != null)
            {
                foreach (var charge in UpDeckCostStatus)
                {
                    if (charge == null) continue;

                    cost += 2;
                }
            }

            return cost;
        }

        /// <summary>
        /// プレイヤポイント情報参照および更新イベント
        /// </summary>
        public event Action<UserPoint> UserPointUpdated;

        /// <summary>
        /// プレイヤポイント情報
        /// </summary>
        public UserPoint UserPoint
        {
            get { return _userPoint; }
            set
            {
                // A null assignment is ignored: the previous value stays and no event is raised.
                if (value == null)
                {
                    return;
                }

                _userPoint = value;
                if (_userPoint != null)
                {
                    // Copying the delegate to a local means a handler removed during the check
                    // cannot leave a null to invoke.
                    var ev = UserPointUpdated;
                    if (ev != null)
                    {
                        ev(_userPoint);
                    }
                }
            }
        }

        public TroopEffectRatio TroopEffectRatio
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// 定期処理のの呼び出しを行います。
        /// </summary>
        protected override IEnumerable<IDisposable> RegisterIntervalUpdate(IUpdater updater)
        {
            // 新着情報の更新を要求するタイミングが近づいていた場合は、新着情報を更新する。
            yield return updater.RegisterIntervalUpdate(30, Update);
        }

        /// <summary>
        /// Runs on the 30-second interval but acts only while logged in. Each poll starts only once
        /// its scheduled time has been reached.
        /// </summary>
        private void Update()
        {
            var login = Game.LoginInfo;
            if (login.IsLogin)
            {
                if (_nextUpdateNewInfoTime != null && _nextUpdateNewInfoTime <= Game.Now)
                {
                    CheckNewInfo();
                }

                if (_nextUpdateOnlineMessageTime != null && _nextUpdateOnlineMessageTime <= Game.Now)
                {
                    CheckOneLineMessage();
                }

                // Once the castle fall period has ended, this shows a dialog, starts a background
                // sync and clears the date, so the next tick does not repeat it.
                if (this.CastleFallEndDate != null && this.CastleFallEndDate < Game.Now)
                {
                    //要塞崩壊期間ダイアログ
                    Game.ShowDialog(
                        TermDefinition.Instance.CastleFallEnd,
                        new CommonDialogWindow.ButtonStruct(
                            TermDefinition.Instance.Close,
                            (f) =>
                            {
                                Game.CloseDialog();
                            }
                        )
                    );

                    Game.StartBackgroundTask(Game.SynchronizeAsync());
                    this.CastleFallEndDate = null;
                }
            }
        }

        public void CheckNewInfo()
        {
            // Clearing the timer first stops Update from starting a second request while this one
            // is pending.
            _nextUpdateNewInfoTime = null;

            Game.StartTask(
                Game.Api.CheckNewInfoAsync()
                    .OnComplete(t =>
                    {
                        if (t.Error != null)
                        {
                            // On error, the poll is retried after 60 seconds.
                            _nextUpdateNewInfoTime = Game.Now.AddSeconds(60); //一分後にまたトライ
                        }
                        else
                        {
                            var res = t.Result;
                            // NewInfo is replaced before the event is raised, so listeners read
                            // the new object. The response then updates city resources, user
                            // points and, when present, dungeon queues.
                            NewInfo = res.Notification;
                            _newInfoUpdated.RaiseEvent(NewInfo);

                            // Example: ReloadTime 120 schedules the next poll 120 seconds from
                            // now. It actually runs at the first 30-second tick after that time.
                            _nextUpdateNewInfoTime = Game.Now.AddSeconds(res.Notification.ReloadTime);

                            Game.City.UpdateResource(res.ResourceStatus);

                            // A null UserPoint in the response leaves the previous value, because
                            // the setter ignores null.
                            UserPoint = res.UserPoint;

                            if (res.DungeonQueues != null)
                            {
                                Game.Dungeon.DungeonQueueUpdate(res.DungeonQueues);
                            }
                        }
                    })
            );
        }

        /// <summary>
        /// 新着情報を渡されたものに設定する。
        /// </summary>
        public void SetNewInfo(NewInfoNotification info)
        {
            // Also reschedules the next poll from the given ReloadTime, then notifies listeners.
            NewInfo = info;
            _nextUpdateNewInfoTime = Game.Now.AddSeconds(info.ReloadTime);
            _newInfoUpdated.RaiseEvent(NewInfo);
        }

        /// <summary>
        /// 新着情報のクリア
        /// </summary>
        public void ClearNewInfo()
        {
            // Mutates the existing NewInfo object in place without raising an event. It also stops
            // both polls until a check or set method schedules them again.
            NewInfo.EnemyExecutive = false;
            NewInfo.EnemyLeader = false;
            NewInfo.EnemyMe = false;
            NewInfo.Mail = 0;
            NewInfo.Report = 0;
            NewInfo.ReloadTime = 0;
            _nextUpdateNewInfoTime = null;
            _nextUpdateOnlineMessageTime = null;
        }

        /// <summary>
        /// 新着情報のメールタブのみクリア
        /// </summary>
        public void ClearMailInfo()
        {
            // Mutates NewInfo in place; no event is raised.
            NewInfo.Mail = 0;
        }

        /// <summary>
        /// 新着情報の報告タブのみクリア
        /// </summary>
        public void ClearReportInfo()
        {
            NewInfo.Report = 0;
        }

        /// <summary>
        /// 敵に対する情報のみクリア
        /// </summary>
        public void ClearEnemy()
        {
            NewInfo.EnemyExecutive = false;
            NewInfo.EnemyMe = false;
            NewInfo.EnemyLeader = false;
        }



        /// <summary>
        /// PCゲームオンラインハイシステムメッセージIDセット
        /// </summary>
        public void SetOneLineMessageId(int? messageIdFromServer, int reloadTime)
        {
            // A null id from the server keeps the last known id.
            if (messageIdFromServer != null)
            {
                _messageIds = messageIdFromServer;
            }

            // The first id received also becomes the seen id, so it is not reported as new.
            // Example: a call with 5 sets both to 5, meaning no new message. A later call with 6
            // leaves the seen id at 5, so a new message is reported until
            // UpdateOnlineMessageClient runs.
            if (_messageIdc == null)
            {
                _messageIdc = _messageIds;
            }
            _newOnlineMessageUpdated.RaiseEvent(IsNewOnlineMessage());

            // Each applied response schedules the next online message poll.
            _nextUpdateOnlineMessageTime = Game.Now.AddSeconds(reloadTime);
        }

        /// <summary>
        /// 新着メッセージがあるかどうか
        /// </summary>
        public bool IsNewOnlineMessage()
        {
            // If either id is unknown, nothing counts as new.
            if (_messageIds == null || _messageIdc == null)
            {
                return false;
            }

            // Compares the nullable ids by value.
            return !Equals(_messageIds, _messageIdc);
        }

        /// <summary>
        /// メッセージをクリアする
        /// </summary>
        public void ClearOnlineMessage()
        {
            // After clearing, the next SetOneLineMessageId again adopts the server id as seen.
            _messageIds = null;
            _messageIdc = null;
        }

        /// <summary>
        /// クライアント側でメッセージを見たという判定をするメソッド
        /// マイページなどでオンラインメッセージを見たときや、ログイン時に呼ぶ
        /// </summary>
        public void UpdateOnlineMessageClient()
        {
            if (_messageIds != null)
            {
                // Marks the latest server id as seen. Before any id has arrived this does nothing.
                _messageIdc = _messageIds;
            }
        }

        /// <summary>
        /// CheckOneLineMessageを呼ぶ
        /// </summary>
        public void CheckOneLineMessage()
        {
            // Clearing the timer first keeps Update from issuing overlapping requests.
            _nextUpdateOnlineMessageTime = null;

            Game.StartTask(
                Game.Api.CheckOneLineMessageAsync(_messageIdc)
                    .OnComplete(t =>
                    {
                        if (t.Error != null)
                        {
                            _nextUpdateOnlineMessageTime = Game.Now.AddSeconds(60); //一分後にまたトライ
                        }
                        else
                        {
                            // SetOneLineMessageId stores the server id, raises the new-message
                            // event and reschedules from ReloadTime. The seen id was sent with the
                            // request.
                            var res = t.Result;
                            //キャッシュしたがオンラインメッセージIDデータを参照した後に最新のメッセージを表した時のために
                            //ここでオンラインメッセージIDを格納させる
                            SetOneLineMessageId(res.MessageIdS, res.ReloadTime);

                        }
                    })
            );
        }

        /// <summary>
        /// 通常単独クエストの情報が返ってきたことを通知します。
        /// </summary>
        private void RaiseQuestUpdate()
        {
            // The getter's value is passed, so a quest whose id is 0 reaches listeners as null.
            var ev = this.QuestUpdated;
            if ((ev != null))
            {
                ev.Invoke(this.Quest);
            }
        }

        /// <summary>
        /// キークエストの情報が返ってきたことを通知します。
        /// </summary>
        private void RaiseKeyQuestUpdate()
        {
            var ev = this.KeyQuestUpdated;
            if ((ev != null))
            {
                // The stored key quest is passed as is, even when its id is 0.
                ev.Invoke(this.KeyQuest);
            }
        }

        #region events

        /// <summary>
        /// These are public delegate fields rather than events, so assigning to them from outside
        /// replaces all existing subscribers.
        /// </summary>
        public Action<FennoRo.RPC.Quest> QuestUpdated;
        public Action<FennoRo.RPC.Quest> KeyQuestUpdated;

        /// <summary>
        /// 新着情報に更新ののイベント
        /// </summary>
        public IEventSource<NewInfoNotification> NewInfoUpdated
        {
            get { return _newInfoUpdated; }
        }

        /// <summary>
        /// 新着オンラインメッセージ
        /// </summary>
        public IEventSource<bool> NewOnlineMessageUpdated
        {
            get { return _newOnlineMessageUpdated; }
        }
        #endregion

        #region Quest NavigateText

        /// <summary>
        /// Created on first request and kept; nothing in this class resets it, so later callers
        /// share the same load and result.
        /// </summary>
        Task<Dictionary<string, List<string>>> _getQuestNaviTextTableTask;
        public Task<Dictionary<string, List<string>>> getQuestNaviTextTableAsync()
        {
            if (_getQuestNaviTextTableTask == null)
            {
                // The task runs LoadQuestNaviText and is started only on the first call.
                _getQuestNaviTextTableTask = new Task<Dictionary<string, List<string>>>(LoadQuestNaviText);
                Game.StartTask(_getQuestNaviTextTableTask);
            }

            return _getQuestNaviTextTableTask;
        }

        /// <summary>
        /// Requests the asset, waits by yielding until the asset callback has filled the table,
        /// then hands the table to success.
        /// </summary>
        IEnumerator LoadQuestNaviText(Action<Dictionary<string, List<string>>> success)
        {
            var loaded = false;
            var questNaviTextTable = new Dictionary<string, List<string>>();
            Game.AssetLoader.GetQuestNavigateText(
                x =>
                    {
                        //改行ごとに格納
                        const char cr = '\n';
                        const char reversedBom = '\uFFFE';
                        const char bom = '\uFEFF';
                        // Splits on '\n' and on both byte-order-mark characters, so a mark at the
                        // start of the text does not become part of the first key.
                        var splittedText = x.text.Split(new char[] { cr, reversedBom, bom });
                        foreach (var s in splittedText)
                        {
                            //タブ区切りで区切った部分を格納していく
                            var lineSplittedText = s.Split(new char[] { '\t' });

                            // Lines without a tab are skipped. Columns after the second are
                            // ignored.
                            if (lineSplittedText.Length < 2)
                            {
                                continue; //データがおかしいのは無視して進む
                            }

                            // Repeated keys collect their values in file order. Example: lines
                            // "A\tx" and "A\ty" give key A the list [x, y].
                            if (!questNaviTextTable.ContainsKey(lineSplittedText[0]))
                            {
                                var messageList = new List<string>();
                                questNaviTextTable.Add(lineSplittedText[0], messageList);
                            }
                            questNaviTextTable[lineSplittedText[0]].Add(lineSplittedText[1]);

                        }
                        loaded = true;
                    });

            while (!loaded)
            {
                yield return null;
            }

            success(questNaviTextTable);
        }
        #endregion


        #region 推薦同盟へ加入希望を一括送信(仕様変更あり)

        /// <summary>
        /// 推薦同盟一覧取得を行う必要がない場合のフラグ
        /// </summary>
        public bool IsNotCheckRecommendedAlliance { get; set; }

        /// <summary>
        /// 推薦同盟一覧取得画面を再表示する必要がある場合はtrue
        /// </summary>
        public bool IsReopenRecommendedAllianceView { get; set; }

        /// <summary>
        /// 警告文言
        /// </summary>
        public string RecommendedAllianceWarningText { get; set; }

        /// <summary>
        /// 推薦同盟一覧
        /// </summary>
        public List<RecommendedAlliance> RecommendedAllianceList { get; private set; }

        /// <summary>
        /// 推薦同盟一覧を取得します
        /// </summary>
        public Task GetRecommendedAllianceAsync()
        {
            // On error, the list and warning text are cleared and IsNotCheckRecommendedAlliance
            // becomes true. On success it becomes false only when the returned list is non-empty.
            var game = this.Game;

            var task = game.Api.GetRecommendedAllianceAsync()
                .OnComplete(x =>
                {
                    if (x.Error != null)
                    {
                        RecommendedAllianceList = null;
                        RecommendedAllianceWarningText = null;
                        IsNotCheckRecommendedAlliance = true;
                    }
                    else
                    {
                        var list = x.Result.RecommendedAlliance;
                        RecommendedAllianceList = list;
                        RecommendedAllianceWarningText = x.Result.WarningText;
                        if (RecommendedAllianceList != null &&
                            RecommendedAllianceList.Count > 0)
                        {
                            IsNotCheckRecommendedAlliance = false;
                        }
                        else
                        {
                            IsNotCheckRecommendedAlliance = true;
                        }
                    }
                });
            // The task is started here and also returned, so callers can wait on the same request.
            game.StartTask(task);

            return task;
        }

        /// <summary>
        /// 同盟加入申請を送ります
        /// </summary>
        private Task RequestJoinAlliance(int allianceId, bool hotStart)
        {
            var game = this.Game;
            var task = game.Api.RequestJoinAllianceAsync(allianceId)
            .OnComplete(x =>
            {
                if (x.Error == null)
                {
                    // On success, the matching entry is marked as requested so
                    // RequestJoinAllianceAll skips it, and IsNotCheckRecommendedAlliance is set.
                    var info = game.User.RecommendedAllianceList.FirstOrDefault(a => a.Alliance.AllianceId == allianceId);
                    if (info != null) info.IsJoinRequested = true;
                    IsNotCheckRecommendedAlliance = true;
                }
            });
            // With hotStart false the task is returned unstarted, so RequestJoinAllianceAll can
            // chain it and start the whole chain once.
            if (hotStart)
            {
                game.StartTask(task);
            }
            return task;
        }

        /// <summary>
        /// 同盟加入申請を送ります
        /// </summary>
        public Task RequestJoinAlliance(int allianceId)
        {
            // The public form starts the request immediately.
            return RequestJoinAlliance(allianceId, true);
        }

        /// <summary>
        /// 同盟加入申請を送ります(全て)
        /// </summary>
        public Task RequestJoinAllianceAll()
        {
            Task task = null;
            // Pending alliances are those not yet marked as requested. The query is lazy, so it is
            // evaluated by Count() and again by the loop.
            var joinrequestlist = RecommendedAllianceList.Where(x => x.IsJoinRequested == false);   //IsJoinRequested==falseだけでAllianceで絞ることは不要と考える
            if (joinrequestlist.Count() > 0)
            {
                foreach (var cell in joinrequestlist)
                {
                    // ここで実行せずに一括で実行する
                    var t = GameModel.Current.User.RequestJoinAlliance(cell.Alliance.AllianceId, false);
                    if (task != null)
                    {
                        // Each request is chained after the previous one with ContinueWithTask.
                        // Example: three pending alliances give one task covering t1, t2 and t3 in
                        // order.
                        task = task.ContinueWithTask(() => t);
                    }
                    else
                    {
                        // 元のタスクをバックアップ
                        task = t;
                    }
                }
            }

            // 上記がなかった場合は空を用意
            if (task == null)
            {
                // With nothing pending, an empty task is used so callers still get a task to wait
                // on.
                task = Task.Empty();
            }

            // ここでコールバック確認を行う
            GameModel.Current.StartTask(task);
            // The chain is started once, through GameModel.Current rather than this.Game.
            return task;
        }
        #endregion




    }

}
