/*
 * Holds the single game session, reached through Current: configuration, the RPC client, master
 * data, per-login child models, platform controllers and server clock offset. Host code injects
 * the scene changer, schedulers, dialog object and data path through the initializer interface
 * before tasks run or errors appear. Each login path chains its request through LoginWithTask,
 * after master loading and before advice loading and post-login hooks. Each response goes through
 * SetUserDataFromLoginResponse, which rebuilds the child models and copies the response into them.
 * Tasks started here get an error handler and an optional timeout watcher. Errors become
 * RpcoderException values that are either logged or shown as a chain of dialogs, and then one
 * error is chosen by priority to drive a scene change.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson.Solleren;
using Solleren.IteratorTasks;
using Solleren.NativeCodes;
using FennoRo.Constant;
using FennoRo.RPC;
using FennoRo.Infrastructure;
using FennoRo.Models.Tasks;
using FennoRo.Models.Kpi;


#pragma warning disable 0108

namespace FennoRo.Models
{
    public partial class GameModel : IGameModelInitializer, IMockData<List<GameWorld>>
    {
        /// <summary>
        /// The constructor fills this with an aggregate of two drivers. SetLoginUserInfo reports
        /// tutorial completion through it.
        /// </summary>
        public IKpiDriver KpiDriver;
        /// <summary>
        /// This starts empty, so the constructor gives the API a base URL of just "/api" until
        /// SetWorld or the HtmlBaseURL setter replaces it.
        /// </summary>
        string htmlBaseURL = string.Empty;
        
        /// <summary>
        /// Handlers receive two snapshots of the child models: one taken before CreateChildModels
        /// replaces them and one taken after.
        /// </summary>
        public delegate void ModelChangedHandler(GameModel game, ChildModels oldModel, ChildModels newModel);

        public event ModelChangedHandler ModelChanged;
        IUpdater _updater;
        public event Action<IUpdater> UpdaterChanged;
        public event Action Synchronized;
        
        public event Action Errored;
        /// <summary>
        /// Holds the errors whose dialog is currently open. IsInProgress matches on Message and
        /// ErrorType, so identical errors arriving together are shown only once. Logout and
        /// ClearErrorInProgress reset it.
        /// </summary>
        List<RpcoderException> _errorInProgress = new List<RpcoderException>();
        /// <summary>
        /// Synchronize creates this on its first call and reuses it on every later call.
        /// </summary>
        DistinctTaskRunner _synchronizeTask;
        /// <summary>
        /// Holds local time minus server time. It stays zero until SetServerTime runs, so until
        /// then Now equals the local clock.
        /// </summary>
        TimeSpan timeDifferenceWithServer = new TimeSpan(0);
        LoginInfo _loginInfo = new LoginInfo();

        /// <summary>
        /// Given in seconds. The StartTask and StartBackgroundTask overloads that take no timeout
        /// use it.
        /// </summary>
        const int DefaultTimeoutTime = 15;

        /// <summary>
        /// SetScene hands this same stack instance to each scene changer it receives.
        /// </summary>
        Stack<string> _sceneStack = new Stack<string>();

        public HtmlUseData HtmlData = new HtmlUseData();



#region external accessors

        void IMockData<List<GameWorld>>.SetData(List<GameWorld> data)
        {
            GameWorlds = data;
        }

        void IGameModelInitializer.SetUpdater(IUpdater updater)
        {
            Updater = updater;
        }

        /// <summary>
        /// Only the first non-null path takes effect. Once DataPath is set, later calls neither
        /// change it nor re-initialize the asset loader. A null argument leaves DataPath null, so
        /// the next call still applies.
        /// </summary>
        void IGameModelInitializer.SetDataPath(string dataPath)
        {
            if (DataPath == null)
            {
                DataPath = dataPath;
                AssetLoader.Initialize(dataPath);
            }
        }

        void IGameModelInitializer.SetScene(ISceneChanger scene)
        {
            SceneChanger = scene;
            scene.SetStaticState(_sceneStack);

            // This applies only when Api is the concrete RPC.API and term definitions are loaded.
            // Otherwise the API keeps whatever default error message it already has.
            if (Api is RPC.API && TermDefinition.Instance != null)
            {
                (Api as RPC.API).DefaultErrorMessage = TermDefinition.Instance.TimeoutErrorMessage;
            }
        }

        void IGameModelInitializer.SetFader(IFader fader)
        {
            Fader = fader;
        }


        void IGameModelInitializer.SetCommonObject(ICommonObject common)
        {
            CommonObject = common;
        }

        void IGameModelInitializer.SetTaskScheduler(ITaskScheduler scheduler)
        {
            Scheduler = scheduler;
        }

        void IGameModelInitializer.SetSharedTaskScheduler(ITaskScheduler scheduler)
        {
            SharedScheduler = scheduler;
        }

        void IGameModelInitializer.SetNativeHook(INativeHook hook)
        {
            HookController = hook;
        }

#endregion


#region create, expose child models

        /// <summary>
        /// The old snapshot is taken after DisposeChildModel, so ModelChanged listeners receive
        /// references to models that are already disposed. The Advice, TakeOver and Offer models
        /// built by the constructor are replaced here as well.
        /// </summary>
        internal void CreateChildModels()
        {
            // dispose old models
            DisposeChildModel();

            // create new models
            var oldModel = new ChildModels(this);
            {
                City = new CityModel(this);
                Card = new CardModel(this);
                Dungeon = new DungeonModel(this);
                Duel = new DuelModel(this);
                Map = new MapModel(this);
                User = new UserModel(this);
                Advice = new AdviceModel(this);
                TakeOver = new TakeOverModel(this);
                Offer = new OfferModel(this);
                SkillStock = new SkillStockModel(this);
            }
            var newModel = new ChildModels(this);

            if (ModelChanged != null)
                ModelChanged(this, oldModel, newModel);
        }

        /// <summary>
        /// Each read builds a fresh snapshot, and that snapshot does not follow later replacements
        /// made by CreateChildModels.
        /// </summary>
        public ChildModels Models
        {
            get { return new ChildModels(this); }
        }

        public class ChildModels
        {
            public ChildModels(GameModel game)
            {
                City = game.City;
                Card = game.Card;
                Dungeon = game.Dungeon;
                Duel = game.Duel;
                Map = game.Map;
                User = game.User;
                Advice = game.Advice;
                TakeOver = game.TakeOver;
                Offer = game.Offer;
                SkillStock = game.SkillStock;
            }

            public CityModel City { get; private set; }
            public CardModel Card { get; private set; }
            public DungeonModel Dungeon { get; private set; }
            public DuelModel Duel { get; private set; }
            public MapModel Map { get; private set; }
            public UserModel User { get; private set; }
            public AdviceModel Advice { get; private set; }
            public TakeOverModel TakeOver { get; private set; }
            public OfferModel Offer { get; private set; }
            public SkillStockModel SkillStock { get; private set; }
        }

#endregion
        
        /// <summary>
        /// Disposes each listed model that is set, but keeps the references. The properties still
        /// point at the disposed objects until CreateChildModels assigns new ones.
        /// </summary>
        void DisposeChildModel()
        {
            if (City != null) City.Dispose();
            if (Card != null) Card.Dispose();
            if (Dungeon != null) Dungeon.Dispose();
            if (Duel != null) Duel.Dispose();
            if (Map != null) Map.Dispose();
            if (User != null) User.Dispose();
            if (Advice != null) Advice.Dispose();
            if (TakeOver != null) TakeOver.Dispose();
        }


        public ConfigData Config { get; private set; }
        public CpChargeManager CpCharger { get; private set; }
        public string URLQuestID { get; set; }

        public bool IsInitialized { get; set; }

        public string HtmlBaseURL
        {
            get { return htmlBaseURL; }
            // Setting this also moves the API, so Api.BaseUrl becomes the value plus "/api".
            set {
                SetHtmlAndAPIBaseURL(value);
            }
        }

        public string TargetHelpURL { get; set; }

        public bool MobageMode { get; set; }

        // For DORTERIA. 自分のカードを選択したかどうか
        public bool IsMyCard { get; set; }

        public string DataPath { get; private set; }

        public IUpdater Updater
        {
            get { return _updater; }
            // Raises UpdaterChanged only when the reference actually changes, so setting the same
            // updater twice notifies once.
            private set
            {
                if (_updater != value)
                {
                    _updater = value;
                    if (UpdaterChanged != null)
                        UpdaterChanged(value);
                }
            }
        }

        /// <summary>
        /// Restores the configured BaseURL. If Config.BaseURL is null, the HTML base becomes null
        /// and, since null concatenates as empty, the API base becomes "/api".
        /// </summary>
        public void ResetHtmlAndAPIBaseURL()
        {
            SetHtmlAndAPIBaseURL(Config.BaseURL);
        }

        /// <summary>
        /// HTML pages and RPC calls share one host. For example, url "B" yields an HTML base of "B"
        /// and an API base of "B/api".
        /// </summary>
        void SetHtmlAndAPIBaseURL(string url)
        {
            htmlBaseURL = url;
            Api.BaseUrl = url + "/api";
        }
#region internal: global state

        void EditorPlayer()
        {
            WebViewController = new EditorWebViewController();
            IndicatorController = new EditorIndicatorController();
            StoreController = new EditorStoreController();
            PushNotification = new EditorPushNotification ();
        }

        /// <summary>
        /// Subscribed to every API response by the constructor. Each flag is optional: when it is
        /// absent, quest state is left alone. When User or its quest is not yet set, for example
        /// before login, the flag is ignored. A present flag must hold a JSON boolean for the cast
        /// to succeed.
        /// </summary>
        void OnRPCResponded(JsonData data)
        {
            var isQuestCompleted = data.GetValueOrDefault("isQuestCompleted");
            if (isQuestCompleted != null)
            {
                if (User != null && User.Quest != null)
                    User.SetQuestIsComplete((bool)isQuestCompleted);
            }

            var isKeyQuestCompleted = data.GetValueOrDefault("isKeyQuestCompleted");
            if (isKeyQuestCompleted != null)
            {
                if (User != null && User.KeyQuest != null)
                    User.SetKeyQuestIsComplete((bool)isKeyQuestCompleted);
            }
        }

        /// <summary>
        /// Debug builds and empty responses pass through unchanged. In other builds, a response
        /// that does not start with '{' has everything before its first '{' removed.
        /// </summary>
        string RpcoderCustomValidator(string source)
        {
            // in production, response is encoded.
            // original {"status":"OK"}
            // encoded  RESTART{C8859D769BAEC36E3AA0E287C1CD50F8}{"status":"OK"}
            if (!Debug.isDebugBuild && !string.IsNullOrEmpty(source))
            {
                if (source[0] != '{')
                {
                    // pos cannot be 0 here because the first character was already checked, and -1
                    // means there is no brace. In both cases the source is returned as it is.
                    int pos = source.IndexOf('{'); // decrypt data cannot contains '{'
                    if (pos > 0) return source.Substring(pos);
                }
            }
            return source;
        }
#endregion


        #region scene and environment data

        public ISceneChanger SceneChanger { get; private set; }

        public IFader Fader { get; private set; }

        ICommonObject CommonObject { get; set; }

        /// <summary>
        /// Exposes the same object that SetCommonObject stored, so it is null until that call.
        /// </summary>
        public IDialogManager Dialog { get { return CommonObject; } }

        public ITaskScheduler Scheduler { get; private set; }
        ITaskScheduler SharedScheduler { get; set; }


        /// <summary>
        /// Both schedulers must be injected first. If either is still null, the call throws
        /// NullReferenceException.
        /// </summary>
        public void SuspendTasks()
        {
            this.Scheduler.Suspend();
            this.SharedScheduler.Suspend();
        }

        public void ResumeTasks()
        {
            this.Scheduler.Resume();
            this.SharedScheduler.Resume();
        }

        public IWebViewController WebViewController { get; private set; }

        public IIndicatorController IndicatorController { get; private set; }

        public IStoreController StoreController { get; private set; }
        
        public IPushNotification PushNotification { get; private set; }

        public AssetManager AssetLoader { get; private set; }

        public INativeHook HookController { get; private set; }

        #endregion


        #region models

        public CityModel City { get; private set; }
        public CardModel Card { get; private set; }
        public DungeonModel Dungeon { get; private set; }
        public DuelModel Duel { get; private set; }
        public MapModel Map { get; private set; }
        public UserModel User { get; private set; }
        public AdviceModel Advice { get; private set; }
        public TakeOverModel TakeOver { get; private set; }
        public OfferModel Offer { get; private set; }
        public SkillStockModel SkillStock { get; private set; }

        #endregion
        
        
        /// <summary>
        /// If another implementation replaces this, SetScene no longer sets the default error
        /// message, because that step requires RPC.API.
        /// </summary>
        public APIInterface Api { get; set; }        
        public MasterData Master { get; private set; }
        public MobageModel Mobage { get; private set; }
        public bool IsStorageCacheUsed { get; set; }        
        


#region master and initial data

        /// <summary>
        /// The constructor is private, so the static Current field holds the only instance. The
        /// Advice, TakeOver and Offer models exist from the start, which lets LoginWithTask call
        /// Advice.Load before the child models are first rebuilt.
        /// </summary>
        private GameModel()
        {
            Config = new ConfigData();
            // HtmlBaseURL is still empty at this point, so the API starts with a base URL of
            // "/api".
            Api = new RPC.API(HtmlBaseURL + "/api");

            (Api as RPC.API).Responded += OnRPCResponded;
            (Api as RPC.API).CustomValidator = RpcoderCustomValidator;

            this.Master = new MasterData(this);
            this.AssetLoader = new AssetManager(this);
            this.CpCharger = new CpChargeManager(this);
            this.Advice = new AdviceModel(this);
            this.TakeOver = new TakeOverModel(this);
            this.Offer = new OfferModel(this);
            this.Mobage = new MobageModel(this);

            this.KpiDriver = new AggregatedKpiDriver {
                Drivers = {
                    new TapjoyDriver(),
                    new PartytrackDriver(),
                }
            };

            if (Application.isEditor)
            {
                this.EditorPlayer();
            }
            else
            {
				WebViewController = new AndroidWebViewController();
				IndicatorController = new AndroidIndicatorController();
				StoreController = new AndroidStoreController();
				PushNotification = new AndroidPushNotification();
            }
        }

        /// <summary>
        /// Built by the static field initializer when GameModel is first used.
        /// </summary>
        public static GameModel Current = new GameModel();


        /// <summary>
        /// Returns the request task without starting it, so the caller must start it, for example
        /// through StartTask.
        /// </summary>
        public Task<RPC.UserLoginGameOAuthResponse> Login(string logintoken, bool isMobageSession)
        {
            return Api.UserLoginGameOAuthAsync(Constants.Partner, logintoken, isMobageSession, Current.Config.ClientVersion);
        }

        public void SetMasterVersions(RPC.MasterVersion versions)
        {
            this.Master.Versions = versions;
        }

        /// <summary>
        /// Needs City, which SetUserDataFromLoginResponse creates inside the login task's
        /// completion handler before this step of the chain runs.
        /// </summary>
        private void OnLoginAndMasterLoaded( ) {
            Current.StoreController.InitBuy( );
            Master.UpdateCanBuildFacility( City.Villages );
            
        }
        
        
        /// <summary>
        /// Order of steps: load the masters, run the given login task, load advice, run
        /// OnLoginAndMasterLoaded only if the chain so far reports no error, then request the
        /// recommended alliance. The returned task is not started here.
        /// </summary>
        private Task LoginWithTask( Task task, int worldId )
        {
            return this.Master.LoadMasters( ).ContinueWithTask( ( ) => task)
                .ContinueWithTask(() => Advice.Load( ))
                .OnComplete(t => {
                    if ( t.Error == null) {
                        OnLoginAndMasterLoaded();
                    }
                })
                .ContinueWithTask(() => {
                    //githubIssue141対応 プレゼントで都を選択できるように
                    // (何らかの理由でサーバーエラーになったとしても、致命的な障害にならないので、タスクの成否を気にしない)
                    return User.GetRecommendedAllianceAsync();
                });
        }

        /// <summary>
        /// ステルスアカウントの強制ログインを依頼する
        /// </summary>
        /// <returns>The login.</returns>
        /// <param name="userId">User identifier.</param>
        /// <param name="isNotStealth">If set to <c>true</c> is not stealth.</param>
        public Task ForceLogin(int worldId, int userId, bool isNotStealth, string adminName, string adminPasswd,  string adminUnixTimeStamp, string adminHash)
        {
            var deviceName = SystemBinding.GetDeviceName();
            var requestTime = DateTime.Now;
            var loginTask = Api.ForceLoginAsync(Constants.Partner, userId, deviceName, LoginInfo.DeviceToken, isNotStealth, adminName, adminPasswd, adminUnixTimeStamp, adminHash)
                               .OnComplete(t => {
                                   if (t.Error == null) {
                                       // Latency is measured from the moment the task was built,
                                       // not from when it started, so any wait before the
                                       // scheduler runs it counts toward the server-time
                                       // correction.
                                       var handshake = DateTime.Now - requestTime;
                                       SetUserDataFromLoginResponse( t.Result.LoginUserInfo, handshake );
                                       SetCampaignInfoFromLoginResponse(t.Result.CampaignInfo);
                                   }
                               });

            return LoginWithTask(loginTask, worldId);
        }

        public Task RegisterUser(string userName, int cardNumber, int worldId, int directionId, string deviceName, string invitationCode)
        {
            var requestTime = DateTime.Now;
            // An empty invitation code is sent as null.
            var registTask = Current.Api.UserRegistAsync(string.IsNullOrEmpty(invitationCode) ? null : invitationCode, LoginInfo.LoginToken, userName, cardNumber, worldId, directionId, deviceName, LoginInfo.DeviceToken)
                                .OnComplete(t => {
                                if ( t.Error == null) {
                                   var handshake = DateTime.Now - requestTime;
                                   // Marks the chosen world as registered in GameWorlds, which
                                   // GetGameWorldList filled earlier.
                                   var gameWorld = GameWorlds.FirstOrDefault(x => x.WorldId == worldId);
                                   gameWorld.RegistFlg = true;
                                   SetUserDataFromLoginResponse( t.Result.LoginUserInfo, handshake );
                                   SetCampaignInfoFromLoginResponse(t.Result.CampaignInfo);
                               }
                            });
            return LoginWithTask(registTask, worldId);
        }

        /// <summary>
        /// 引き継ぎ用ユーザを登録し、登録が成功した場合、ログインを行う
        /// </summary>
        /// <returns></returns>
        public Task TakeOverRegisterUser(string userName, int worldId, int selectWorldId, int directionId, string deviceName, List<TakingOverSubWorldCards> subWorldCards)
        {
            List<string> list = new List<string>();
            // A null card list is sent as null. Otherwise each entry is sent as its ToString text.
            if (subWorldCards == null)
            {
                list = null;
            }
            else
            {
                foreach (var item in subWorldCards)
                {
                    list.Add(item.ToString());
                }
            }
            var requestTime = DateTime.Now;
            var registTask = Current.Api.TakeOverUserRegistAsync(this.LoginInfo.LoginToken, userName, worldId, selectWorldId, directionId, deviceName, this.LoginInfo.DeviceToken, list)
                                .OnComplete(t => {
                                if ( t.Error == null) {
                                var handshake = DateTime.Now - requestTime;
                                var gameWorld = GameWorlds.FirstOrDefault(x => x.WorldId == worldId);
                                gameWorld.RegistFlg = true;
                                SetUserDataFromLoginResponse( t.Result.LoginUserInfo, handshake );
                                SetCampaignInfoFromLoginResponse(t.Result.CampaignInfo);
                               }
                            });
            return LoginWithTask(registTask, worldId);
        }

        /// <summary>
        /// 派遣先地方の残り枠を取得
        /// </summary>
        /// <returns></returns>
        public Task<GetDirectionInfoResponse> GetVacancyOfDirection()
        {
            // The task is started here with the default timeout and then returned, so the caller
            // must not start it again.
            Task<GetDirectionInfoResponse> vacancyTask = Current.Api.GetDirectionInfoAsync();
            StartTask(vacancyTask);
            return vacancyTask;
        }

        public Task<List<GameWorld>> GetGameWorldList()
        {
            // With no login token, a RESTART error is raised, which logs out and returns to Title,
            // and the method returns a task whose result is null. Callers must handle that null.
            if (string.IsNullOrEmpty(LoginInfo.LoginToken))
            {
                var temp_error = new RpcoderException("RESTART", TermDefinition.Instance.ErrorLoginToken);
                Current.HandleRpcoderException(temp_error);
                return Task.Return<List<GameWorld>>(null);
            }

            var getGameWorldTask = Current.Api.GetGameWorldAsync(Current.LoginInfo.LoginToken, Current.Config.ClientVersion);
            // Select narrows the response to its world list. GameWorlds is replaced only when the
            // request succeeds.
            var task = getGameWorldTask.Select(t => t.GameWorld).OnComplete(t =>
            {
                if (t.Error == null)
                {
                    GameWorlds = t.Result;
                }
            });
            Current.StartTask(task);
            return task;
        }

        /// <summary>
        /// ワールド変更を行う(ワールド選択画面で呼び出し)
        /// </summary>
        /// <returns></returns>
        public Task SwitchWorld(GameWorld world)
        {
            // The order matters. Logout cancels tasks and disposes the models, SetWorld points the
            // API at the new world's URL before the request is built, and silent login suppresses
            // the Synchronized event.
            Logout();
            SetWorld(world);
            Task loginTask = LoginWorld(world.WorldId, /* silent = */ true);
            StartTask(loginTask);
            return loginTask;
        }

        /// <summary>
        /// ワールドに対するログインを行う(ワールド選択画面で呼び出し)
        /// </summary>
        /// <returns></returns>
        public Task LoginWorld(int worldId)
        {
            return LoginWorld(worldId, /* silent = */ false);
        }
        public Task LoginWorld(int worldId, bool silent)
        {
            var deviceName = SystemBinding.GetDeviceName();
            var requestTime = DateTime.Now;
            // This flag is always sent as false.
            bool embedded = false; // for DORTERIA
            var loginTask = Current.Api.UserLoginWorldAsync(LoginInfo.LoginToken, worldId, deviceName, LoginInfo.DeviceToken, embedded)
                               .OnComplete(t => {
                                   if ( t.Error == null) {
                                       var handshake = DateTime.Now - requestTime;
                                       Current.LoginInfo.IsHistoryMode = t.Result.IsHistoryMode;
                                       Current.LoginInfo.IsShowFirstHistory = false;
                                       SetUserDataFromLoginResponse( t.Result.LoginUserInfo, handshake, silent );
                                       SetCampaignInfoFromLoginResponse(t.Result.CampaignInfo);
                                   }
                               });
            return LoginWithTask(loginTask, worldId);
        }

        public void SetUserDataFromLoginResponse(LoginUserInfo response, TimeSpan latency)
        {
            SetUserDataFromLoginResponse(response, latency, /* silent = */ false);
        }
        public void SetUserDataFromLoginResponse(LoginUserInfo response, TimeSpan latency, bool silent)
        {
            // Must come before SetLoginUserInfo, which writes into User, City, Card, Map and Duel.
            // Reversing the order would write into the previous, disposed models, or into null
            // ones on the first login.
            this.CreateChildModels();
            SetLoginUserInfo(response, latency, silent);
        }

        public void SetLoginUserInfo(LoginUserInfo response, TimeSpan latency)
        {
            SetLoginUserInfo(response, latency, /* silent = */ false);
        }

        /// <summary>
        /// Shared by login and Synchronize. It does not rebuild the models; it overwrites their
        /// state from the response.
        /// </summary>
        public void SetLoginUserInfo(LoginUserInfo response, TimeSpan latency, bool silent)
        {
            // From here on, every API call carries the session id. Logout removes it again.
            Api.AddCommonParameter("TSSID", response.SessionId);
            
            // Compares the old tutorial flag with the response, so it must run before
            // User.IsTutorial is reassigned below. On a login, User was just recreated, so the old
            // value is whatever the new model starts with.
            if ( this.User.IsTutorial &&  ! response.IsTutorial ) {
                this.KpiDriver.ActionComplete(KpiAction.CompleteTutorial);
            }

            SetServerTime(response.ServerTime, latency);

            User.TssID = response.SessionId;
            LoginInfo.IsLogin = true;

            User.UserPoint = response.UserPoint;
            
            User.LoginBonus = response.LoginBonus; // ログインボーナスを受け取れる場合は不定期だから毎回これで判断させる

            User.SetOneLineMessageId(response.MessageIdS, response.MessageReloadTime); // セリフ再取得時間保存

            User.DispatchCancellationLimitTime = response.DispatchCancellationLimitTime;
            User.ReduceTimeRequiredTrainElement = response.ReduceTimeRequiredTrainElement;
            User.IsTutorial = response.IsTutorial;
            User.Quest = response.Quest;
            User.KeyQuest = response.KeyQuest;
            User.SimpleUser = response.SimpleUser;
            User.Alliance = response.Alliance;
            User.SetCastleFallEndDate(response.CastleFallEndDate);
            User.IsSoldCp = response.IsSoldCp;

            City.Villages.Init(response.Village);
            City.UpdateResource(response.ResourceStatus);
            City.FacilityQueue.Init(response.QueueFacility);
            City.FacilityQueue.ClearTemporaryDestroyItemNum();
            Current.City.FacilityQueue.CheckStartRebuid();

            Card.Cards.Init(response.Card);
            Card.MaxCardNum = response.MaxCardNum;
            Card.Units.Init(response.Unit);
            // -1 means no village is being edited. Any existing selection is kept across
            // synchronizations.
            if (Card.EditingVillageId == -1)
            {
                Card.ResetEditingVillageId(City.CurrentVillageId);
            }
            Card.TroopQueue.Init(response.QueueTroop ); // TroopQueueの初期化はUnit化の後（完了時に兵数未反映の可能性がある）
            Card.BattleQueue.Init(response.QueueBattle);
            // Runs after the battle queue is initialized, checking units against the same battle
            // data.
            Card.Units.Validate(response.QueueBattle);
            Map.TerritoryQueue.Init(response.QueueTerritory);

            User.UnionSkillCost = response.UnionSkillCost;
            User.UnionProbabilityCharge = response.UnionProbabilityCharge;
            // Converts a percentage to a fraction, for example 80 becomes 0.8.
            User.RequiredHpRatioForDeck = response.RequiredHpRatioForDeck * 0.01;     // change % to %.
            User.TroopEffectRatio = response.TroopEffectRatio;
            User.ChargeStatus = response.ChargeStatus;
            User.UpDeckCostStatus = response.AddcostStatus;
            User.DeleteSkillCost = response.DeleteSkillCost;
            User.BeginnerProtectedDate = response.BeginnerProtectedDate;
            // A missing ratio defaults to 100.
            User.TravelTimeRatioOfTroops = response.TravelTimeRatioOfTroops != null ? (float)response.TravelTimeRatioOfTroops : 100;
            User.SetNewInfo(response.Notification);
            Duel.LimitedtimeDuelStatus = response.LimitedtimeDuelStatus;

            // The map version is tracked only when the storage cache is used. Logout clears it
            // under the same condition.
            if (IsStorageCacheUsed)
            {
                Master.MapVersion = response.TileVersion;
            }

            
            // Synchronize uses the non-silent overload, so it always raises Synchronized.
            // SwitchWorld's silent login does not.
            if (!silent && Synchronized != null)
            {
                Synchronized();
            }
        }

        /// <summary>
        /// A null campaign is ignored and the previous one kept. During the tutorial, the
        /// campaign's update date is stored in PlayerPrefs per world. For example, world 3 uses the
        /// key "CampaignInfo.WorldId3", and with no world selected the key ends in "-1".
        /// </summary>
        public void SetCampaignInfoFromLoginResponse(CampaignInfo campaignInfo)
        {
            if (campaignInfo == null)
            {
                return;
            }
            User.CampaignInfo = campaignInfo;
            if (Current.User.IsTutorial)
            {
                string worldId = Current.GetWorldId();
                String keyName = "CampaignInfo.WorldId" + worldId;
                String updateDate = Current.User.CampaignInfo.UpdateDate;
                PlayerPrefs.SetString(keyName, updateDate);
                PlayerPrefs.Save();
            }
        }

        public void StartLoadMaster()
        {
        }

        void ForceCancelAllTasks()
        {
            // cancel infinity task such as: received message.
            List<Task> tasks;  
            var schedulers = new List<ITaskScheduler>();
            schedulers.Add( this.Scheduler);
            schedulers.Add( this.SharedScheduler);

            foreach ( var scheduler in schedulers ) {
                if ( scheduler != null ) {
                    // Copies RunningTasks with ToList before cancelling, so cancelling does not
                    // change the sequence being enumerated. A scheduler that was never injected is
                    // skipped.
                    tasks = scheduler.RunningTasks.ToList();
                    foreach ( var task in tasks) {
                        scheduler.CancelTask( task);
                    }
                }
            }
        }
        
        /// <summary>
        /// Tasks are cancelled first so that nothing still running writes into models that are
        /// about to be disposed. The selected World and the base URLs are left as they are, which
        /// is why SwitchWorld calls SetWorld afterwards.
        /// </summary>
        public void Logout()
        {
            ForceCancelAllTasks();
            _errorInProgress = new List<RpcoderException>();

            Api.RemoveCommonParameter("TSSID");
            LoginInfo.IsLogin = false;

            PlayerPrefs.DeleteKey("IsLogin");
            PlayerPrefs.DeleteKey("LoginWorldId");
            PlayerPrefs.Save();
            

            DisposeChildModel();

            // reset cache dependent value
            if (IsStorageCacheUsed)
            {
                Master.MapVersion = null;
            }
            
            ResetMasters(); // マスターのリセットはLogoutのCoroutineが回り切った後に行う
        }

        void ResetMasters()
        {
            this.Master = new MasterData(this);
        }

        #endregion


        #region remote task management

        /// <summary>
        /// Uses the main scheduler and a 15-second timeout.
        /// </summary>
        public object StartTask(Task t)
        {
            return StartTask(this.Scheduler, t, DefaultTimeoutTime);
        }

        public object StartTask(Task t, int? timeoutTime)
        {
            return StartTask(this.Scheduler, t, timeoutTime);
        }

        /// <summary>
        /// Wraps the task with ErrorHandler so that every failure reaches the dialog and scene
        /// logic. With a non-null timeout, a watcher coroutine starts on the same scheduler before
        /// the task itself. A null timeout means the task is never cancelled for taking too long.
        /// </summary>
        object StartTask(ITaskScheduler scheduler, Task t, int? timeoutTime)
        {
            if (scheduler.IsSuspend)
            {
                IndicatorController.EndIndicator();
            }

            var taskWithErrorHandle = t.OnErrorAsOne(ErrorHandler);
            // timeout comes with a watcher coroutine
            if (timeoutTime != null)
            {
                scheduler.StartTask(new Task(CheckTimeout(taskWithErrorHandle, timeoutTime.Value)));
            }
            return scheduler.StartTask(taskWithErrorHandle);
        }

        public object StartBackgroundTask(Task t)
        {
            return StartBackgroundTask(t, DefaultTimeoutTime);
        }

        /// <summary>
        /// Runs on the main Scheduler, just like StartTask.
        /// </summary>
        public object StartBackgroundTask(Task t, int? timeoutTime)
        {
            // この場合、タスク終了時にindicatorを操作しないのでエラー処理のみ設定している
            var custom_scheduler = this.Scheduler;
            return StartTask(custom_scheduler, t, timeoutTime);
        }


        /// <summary>
        /// Polls once per scheduler step. The elapsed time is truncated to whole seconds and
        /// compared with a strict greater-than, so with a timeout of 15 the task is cancelled once
        /// 16 full seconds have passed. Cancellation uses a RETENTION error, which shows a dialog
        /// without changing scenes.
        /// </summary>
        IEnumerator CheckTimeout(Task targetTask, int timeoutTime)
        {
            var startTime = DateTime.Now;
            while (true)
            {
                int tick = (int)(DateTime.Now - startTime).TotalSeconds;
                if (tick > timeoutTime)
                {
                    if ( ! targetTask.IsDone )
                    {
                        targetTask.Cancel(new RpcoderException("RETENTION", TermDefinition.Instance.TimeoutErrorMessage));
                        this.Scheduler.CancelTask(targetTask);
                    }
                    break;
                }

                if (targetTask.IsDone)
                {
                    break;
                }

                yield return null;
            }
        }

        void ErrorHandler(IEnumerable<Exception> errors)
        {
            // Any exception that is not an RpcoderException becomes a RELOAD error carrying its
            // message and stack trace.
            var handleableErrors = errors.Select(e => ToRpcoderException(e)).ToArray();

            HandleRpcoderException(handleableErrors);
        }

        RpcoderException ToRpcoderException(Exception ex)
        {
            var rpcoderable = ex as RpcoderException;
            if (rpcoderable != null) return rpcoderable;


            return new RpcoderException("RELOAD", ex.Message + "\n" + ex.StackTrace, innerException: ex);
        }


        public void HandleRpcoderException(params RpcoderException[] error)
        {
            HandleRpcoderException((IEnumerable<RpcoderException>)error);
        }

        /// <summary>
        /// Without a dialog object, errors are only logged. A RELOAD while logged in then triggers
        /// a background Synchronize, and the chosen error's scene action still runs. With a dialog
        /// object, ShowErrors handles everything.
        /// </summary>
        public void HandleRpcoderException(IEnumerable<RpcoderException> errors)
        {
            var dialogManager = CommonObject;
            if (dialogManager == null)
            {
                foreach (var e in errors)
                {
                    Debug.Log(string.Format("error on task: {0}, {1}, {2}", e.ErrorType, e.Message, e.TargetScene));
                }

                if (errors.Any(x => x.ErrorType == "RELOAD") && LoginInfo.IsLogin)
                {
                    StartBackgroundTask(this.Synchronize());
                }
                CommonErrorAction(errors);
            }
            else
            {
                ShowErrors(errors);
            }
        }

        /// <summary>
        /// True only for aspect ratios strictly between 1.7 and 1.8. For example, 16:9 (about 1.78)
        /// is true and 2.0 is false.
        /// </summary>
        public bool isWideDisplay()
        {
            return Constants.GetAspectRatio() > 1.7f && Constants.GetAspectRatio() < 1.8f;
        }

        bool IsInProgress(RpcoderException error)
        {
            return _errorInProgress.Any(x => x.Message == error.Message && x.ErrorType == error.ErrorType);
        }

        public void ClearErrorInProgress()
        {
            _errorInProgress = new List<RpcoderException>();
        }
        /// <summary>
        /// Shows one dialog per error in order, moving to the next when the current dialog closes.
        /// Errored fires once at the start, and any busy indicator is ended before the first dialog
        /// appears.
        /// </summary>
        void ShowErrors(IEnumerable<RpcoderException> errors) {
            var withSync = errors.Any(x => x.ErrorType == "RELOAD") && LoginInfo.IsLogin;
            var e = errors.GetEnumerator();
            if (Errored != null)
                Errored();

            Action callback = null;
            RpcoderException error = null;

            Current.IndicatorController.EndIndicator();

            // Each call releases the previously shown error and advances the enumerator. For
            // example, given [RELOAD, RETENTION] while logged in, RELOAD is shown, closing it
            // shows RETENTION, and closing that starts Synchronize before CommonErrorAction
            // reloads the scene.
            callback = () => {
                if (error != null) {
                    _errorInProgress.Remove(error);
                    error = null;
                }

                if (e.MoveNext()) {
                    error = e.Current;
                    if (!IsInProgress(error)) {
                        _errorInProgress.Add(error);
                        if (error.ErrorType == "UPDATE") {
                            // An UPDATE dialog's button opens the store and goes to Title instead
                            // of calling callback, so any errors after it are not shown.
                            CommonObject.ShowErrorDialog(error.Message, error.CustomErrorHandler, () => {
                                Application.OpenURL(this.Config.StoreURL);
                                SceneChanger.Change("Title");
                            });
                        } else {
                            CommonObject.ShowErrorDialog(error.Message, error.CustomErrorHandler, callback);
                        }
                    } else {
                        // An error whose dialog is already open is skipped by advancing straight
                        // to the next one.
                        callback();
                    }
                } else if (withSync) {
                    Current.IndicatorController.BeginIndicator();
                    StartTask(Synchronize()
                        .OnComplete(x => Current.IndicatorController.EndIndicator()));
                    // Cleared so that a later pass through this branch cannot start a second
                    // synchronization.
                    withSync = false;

                    // do not forget reset enumerator
                    (e as IDisposable).Dispose();

                    // when synchronized, run error handling routine. (RPCODER-289)
                    // but ErrorHandle is not perfect when transition scene while sync task.
                    CommonErrorAction(errors);
                } else {
                    (e as IDisposable).Dispose();
                    CommonErrorAction(errors);
                }
            };

            callback();
        }

        void CommonErrorAction(IEnumerable<RpcoderException> errors)
        {
            var mergedError = MergeErrorType(errors);
            CommonErrorAction(mergedError);
        }

        /// <summary>
        /// Picks one error by priority: UPDATE, then RESTART, TRANSITION, RELOAD and RETENTION. For
        /// example, [RETENTION, RELOAD] yields RELOAD. Any other error types yield null, and then
        /// no scene action runs.
        /// </summary>
        RpcoderException MergeErrorType(IEnumerable<RpcoderException> errors)
        {
            RpcoderException result;
            result = errors.FirstOrDefault(x => x.ErrorType == "UPDATE");
            if (result != null) return result;
            result = errors.FirstOrDefault(x => x.ErrorType == "RESTART");
            if (result != null) return result;
            result = errors.FirstOrDefault(x => x.ErrorType == "TRANSITION");
            if (result != null) return result;
            result = errors.FirstOrDefault(x => x.ErrorType == "RELOAD");
            if (result != null) return result;
            result = errors.FirstOrDefault(x => x.ErrorType == "RETENTION");
            return result;
        }

        void CommonErrorAction(RpcoderException error)
        {
            // If a fade-out is in progress, every error type, RETENTION included, logs out and
            // forces Title.
            if (error == null) return;

            // Fade out中は専用の画面に飛ばさなければならない.
            // RetentionErrorでも画面上は何エラーか判断できる
            // Retentionが先に表示されたら、Reloadエラーが表示されないと危害がある（RPCODER-329）
            if (SceneChanger.IsFadeOut)
            {
                Logout();
                SceneChanger.ForceChange("Title");
                return;
            }
            // Any error except RETENTION also drops the pending before-scene-change action, so it
            // does not run during the forced change below.
            if(error.ErrorType != "RETENTION")
            {
                SceneChanger.ClearOnBeforeSceneChangeAction ();
            }

            // this block is acting as filter, not handler actually execute now.
            switch (error.ErrorType)
            {
                case "RETENTION":
                    break;
                case "TRANSITION":
                    SceneChanger.ForceChange(error.TargetScene);
                    break;
                case "RELOAD":
                    SceneChanger.Reload();
                    break;
                case "RESTART":
                    Logout();
                    SceneChanger.ForceChange("Title");
                    break;
                case "UPDATE":
                    // the store page is opened in the callback of the error message.
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Waits for 1 second plus the last latency, truncated to whole seconds, before
        /// synchronizing. For example, a latency of 0.6 s gives (int)1.6, which is 1 second, and
        /// 2.4 s gives 3 seconds.
        /// </summary>
        public Task SynchronizeAsync()
        {
            // 通信のレイテンシ + 1 秒
            int latestDuration = (int)(1.0f + this.Latency.TotalSeconds);
            // 即時にSynchronizeを行うと通常APIとタスクが重なる。これを防ぐ。
            Task waitTask = TaskHelper.CreateWaitTask(latestDuration);
            return waitTask.ContinueWithTask(() => Synchronize());
        }

        Task<DateTime> MemorizeNow()
        {
            return new Task<DateTime>(MemorizeNowCoroutine);
        }

        /// <summary>
        /// Yields one step before reading the clock, so the request time is taken only when the
        /// chain actually runs, just before the synchronize call.
        /// </summary>
        IEnumerator MemorizeNowCoroutine(Action<DateTime> success)
        {
            yield return null;
            success(DateTime.Now);
        }
        
        /// <summary>
        /// A single runner is built and reused. Every call returns that runner's Task. A successful
        /// response goes through SetLoginUserInfo, which updates the existing models without
        /// rebuilding them.
        /// </summary>
        public Task Synchronize() {
            if (_synchronizeTask == null) {
                _synchronizeTask = new DistinctTaskRunner(() => {
                    return MemorizeNow().ContinueWithTask<SynchronizeResponse>(requestTime => {
                        return Api.SynchronizeAsync()
                            .OnComplete(t => {
                                if (t.Error == null) {
                                    var handshake = DateTime.Now - requestTime;
                                    SetLoginUserInfo(t.Result.LoginUserInfo, handshake);
                                }
                            });
                    });
                });
            }

            return _synchronizeTask.Task;
        }
 #endregion


#region server time

        /// <summary>
        /// The last measured round trip. SynchronizeAsync uses it to size its delay.
        /// </summary>
        TimeSpan Latency { get; set; }

        /// <summary>
        /// For example, a request sent at 10:00:00 local time returns at 10:00:02, so latency is 2
        /// s. With serverTime "10:00:01", the difference is 10:00:02 − 10:00:03 = −1 s, so Now runs
        /// 1 second ahead of the local clock. DateTime.Parse throws on a malformed string.
        /// </summary>
        public void SetServerTime(string serverTime, TimeSpan latency)
        {
            Latency = latency;

            var serverTimeParsed = DateTime.Parse(serverTime);
            timeDifferenceWithServer = DateTime.Now - (serverTimeParsed + latency);
        }

        public DateTime Now
        {
            // Local time corrected by the offset that SetServerTime measured.
            get { return DateTime.Now - timeDifferenceWithServer; }
        }

        /// <summary>
        /// Worldのサーバー終了日時
        /// </summary>
        public DateTime WorldEndDate { get; private set; }

        /// <summary>
        /// 選択中のワールド =>自分以外でも動くため、this.World.WorldIdが使えない
        /// </summary>
        public GameWorld World { get; private set; }



        public LoginInfo LoginInfo
        {
            get { return _loginInfo; }
        }
#endregion

        /// <summary>
        /// Filled by GetGameWorldList on success or by SetData. The register methods look up the
        /// chosen world here.
        /// </summary>
        public IEnumerable<GameWorld> GameWorlds { get; set; }

        public int OpenPage (string pageName) {
            return OpenPage (pageName, null);
        }

        /// <summary>
        /// Closes any open web view first. The query is appended as it is, so it must start with
        /// "&amp;". For example, pageName "news" with query "&amp;id=3" opens base +
        /// "news.php?TSSID=" + session id + "&amp;id=3". User must already exist.
        /// </summary>
        public int OpenPage (string pageName, string query) {
            Current.WebViewController.Close ();
            var url = Current.HtmlBaseURL + pageName + ".php?TSSID=" + User.TssID + (query ?? string.Empty);
            return Current.WebViewController.Open (url);
        }

        #region CommonObject API

        /// <summary>
        /// Every ShowDialog overload does nothing until SetCommonObject has run. Unless an overload
        /// says otherwise, the dialog has auto size, centre alignment and no list.
        /// </summary>
        public void ShowDialog(string confirmText,
                               CommonDialogWindow.ICommonDialogButton right,
                               CommonDialogWindow.ICommonDialogButton left = null) {
            if (CommonObject != null) {
                CommonObject.ShowDialog (
                    confirmText, right, left,
                    null,
                    CommonDialogWindow.DialogSize.Auto,
                    CommonDialogWindow.AlignmentType.Center
                    );
            }
        }
        public void ShowDialog(string confirmText,
            CommonDialogWindow.ICommonDialogButton right,
            CommonDialogWindow.ICommonDialogButton left,
            CommonDialogWindow.AlignmentType alignmentType) {
            if (CommonObject != null) {
                CommonObject.ShowDialog (
                    confirmText, right, left,
                    null,
                    CommonDialogWindow.DialogSize.Auto,
                    alignmentType
                    );
            }
        }

        public void ShowDialog(string confirmText,
            List<IUIListObject> list,
            CommonDialogWindow.ICommonDialogButton right,
                               CommonDialogWindow.ICommonDialogButton left) {
            if (CommonObject != null) {
                CommonObject.ShowDialog (
                    confirmText, right, left,
                    list,
                    CommonDialogWindow.DialogSize.Auto,
                    CommonDialogWindow.AlignmentType.Center
                    );
            }
        }

        public void ShowDialog(string confirmText,
                               CommonDialogWindow.ICommonDialogButton right,
                               CommonDialogWindow.ICommonDialogButton left,
                               CommonDialogWindow.DialogSize size) {
            if (CommonObject != null) {
                CommonObject.ShowDialog (
                    confirmText, right, left,
                    null,
                    size,
                    CommonDialogWindow.AlignmentType.Center
                    );
            }
        }

        public void ShowDialog(string confirmText,
                               CommonDialogWindow.ICommonDialogButton right,
                               CommonDialogWindow.ICommonDialogButton left,
                               CommonDialogWindow.DialogSize size,
                               CommonDialogWindow.AlignmentType alignmentType) {
            if (CommonObject != null) {
                CommonObject.ShowDialog (
                    confirmText, right, left,
                    null,
                    size,
                    alignmentType
                    );
            }
        }

        public void ShowDialog(string confirmText,
                               List<IUIListObject> list,
                               CommonDialogWindow.ICommonDialogButton right,
                               CommonDialogWindow.ICommonDialogButton left,
                               CommonDialogWindow.DialogSize size) {
            if (CommonObject != null) {
                CommonObject.ShowDialog (
                    confirmText, right, left,
                    list,
                    size,
                    CommonDialogWindow.AlignmentType.Center
                    );
            }
        }
       public void ShowDialog(string confirmText,
                               List<IUIListObject> list,
                               CommonDialogWindow.ICommonDialogButton right,
                               CommonDialogWindow.ICommonDialogButton left,
                              CommonDialogWindow.DialogSize size,
                               CommonDialogWindow.AlignmentType alignmentType) {
            if (CommonObject != null) {
                CommonObject.ShowDialog (
                    confirmText, right, left,
                    list,
                    size,
                    alignmentType
                    );
            }
        }
        public void CloseDialog() {
            if (CommonObject != null) {
                CommonObject.CloseDialog();
            }
        }

        public void ShopNotEnoughCPPopup(int price)
        {
            ShopNotEnoughCPPopup(price, null);
        }

        /// <summary>
        /// When CP is sold, a Buy button either runs onNotEnoughCP or, if that is null, changes to
        /// "Shop" when IsMyCard is set and to "ChargeCP" otherwise. When CP is not sold, only a
        /// Back button is offered. Both messages show the current and required CP.
        /// </summary>
        public void ShopNotEnoughCPPopup(int price, Action onNotEnoughCP)
        {
            var userPoint = Current.User.UserPoint.Cp;

            if (Current.User.IsSoldCp)
            {
                Current.ShowDialog(
                    TermDefinition.Instance.NotEnoughCPWannaBuyCP + "\n" + Constants.DefaultFontColorTag + string.Format(TermDefinition.Instance.CurrentCPAndNecessaryCP, userPoint, price),
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Buy,
                    (f) =>
                    {
                        if (onNotEnoughCP == null)
                        {
                            Current.SceneChanger.Change(Current.IsMyCard ? "Shop" : "ChargeCP");
                        }
                        else
                        {
                            onNotEnoughCP();
                        }
                        Current.CloseDialog();
                    }),
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close,
                    (f) =>
                    {
                        Current.CloseDialog();
                    }));
            }
            else
            {
                Current.ShowDialog(
                    TermDefinition.Instance.NotEnoughCPWannaBuyCP + "\n" + Constants.DefaultFontColorTag + string.Format(TermDefinition.Instance.CurrentCPAndNecessaryCP, userPoint, price),
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Back,
                    (f) =>
                    {
                        Current.CloseDialog();
                    }),
                    null);
            }
        }

        public void ShopConfirmPurchasePopup(
            ChargeItemMaster item,
            string endTimeStr,
            Action ExecFunc)
        {
            var endTime = new System.DateTime();
            var messageFormat = string.Empty;
            //エンドタイムがあった場合は延長販売
            if (!string.IsNullOrEmpty(endTimeStr))
            {
                endTime = DateTime.Parse(endTimeStr);
                messageFormat = TermDefinition.Instance.PurchaseExtendedMessage;
            }
            else
            {
                endTime = Current.Now;
                Debug.Log("This is the end date" + endTime);
                messageFormat = TermDefinition.Instance.PurchaseMessage;
            }
            //ワールド終了日時
            var worldEndTime = GameModel.Current.WorldEndDate;
            Debug.Log(worldEndTime);
            //ワールド終了日時を超えなかった場合の購入処理へ
            if (worldEndTime < endTime)
            {
                Current.ShowDialog(
                    string.Format(TermDefinition.Instance.CannotBuyMoreThanThis, item.ChargeItemName) +
                    "\n\n" + Constants.RedFontColorTag + TermDefinition.Instance.CannotPurchaseExtendValidDays + Constants.DefaultFontColorTag,
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close,
                                                        (f) =>
                                                        {
                                                            Current.CloseDialog();
                                                        }),
                    null);
            }
            else
            {
                // Requires ValidDays to be set; a null value throws. For example, when the world
                // ends in 10 days and a 30-day item starts now, the purchase passes the check
                // above, but the end lands past the world end and a different CP message is chosen
                // below.
                endTime = endTime.AddDays(item.ValidDays.Value);
                // The end date is formatted on a single line as "yyyy/MM/dd HH:mm".
                var endDate = ParseDate(endTime.ToString(), false);

                var userPoint = Current.User.UserPoint.Cp;
                //cp不足の場合
                if (userPoint < item.Price)
                {
                    Current.ShopNotEnoughCPPopup(item.Price);
                }
                else
                {
                    string messageCp = TermDefinition.Instance.CannotRefundCP + "\n";
                    if (worldEndTime < endTime)
                    {
                        messageCp = TermDefinition.Instance.CPBackAferWorldEndMessage;
                    }
                    Current.ShowDialog(
                        string.Format(messageFormat, item.ChargeItemName, item.ValidDays ) +
                        "\n[#FF3C3C]" + TermDefinition.Instance.ChargeItemEndTime + " " + endDate +
                        "[#24162A]\n" + string.Format(TermDefinition.Instance.CurrentCPAndNecessaryCP, Current.User.UserPoint.Cp, item.Price) +
                        "\n" + messageCp,
                        new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept,
                        (f) =>
                        {
                            Current.CloseDialog();
                            ExecFunc();
                        }),
                        new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline,
                        (f) =>
                        {
                            Current.CloseDialog();
                        }));
                }
            }

        }
            #endregion

        public string ParseDate(string dateStr)
        {
            return ParseDate(dateStr, false);
        }

        /// <summary>
        /// Re-parses the string and formats it as date and time, separated by a newline when cr is
        /// true and by a space otherwise. DateTime.Parse throws on a malformed string.
        /// </summary>
        public string ParseDate(string dateStr, bool cr)
        {
            var NeedTime = DateTime.Parse(dateStr);

            return NeedTime.ToString("yyyy/MM/dd" + (cr ? "\n" : " ") + "HH:mm");
        }

        /// <summary>
        /// Must run before a world login, because it points the API at the world's URL and sets its
        /// master versions. A world with no end date gets the server's Now plus 30 days.
        /// </summary>
        public void SetWorld(GameWorld world)
        {
            World = world;
            SetHtmlAndAPIBaseURL(world.BaseUrl);
            SetMasterVersions(world.MasterVersion);

            WorldEndDate = string.IsNullOrEmpty(world.WorldEndDate)
                    ? Now.AddDays(30)
                    : DateTime.Parse(world.WorldEndDate);
        }

        /// <summary>
        /// Returns "-1" when no world has been selected.
        /// </summary>
        public string GetWorldId()
        {
            if (World != null)
            {
                return World.WorldId.ToString();
            }
            return "-1";
        }
    }
}
