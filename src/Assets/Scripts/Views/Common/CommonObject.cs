/*
 * Scene-wide behaviour that registers itself on GameModel.Current as common object, task scheduler
 * host, updater and dialog manager, and drives all of these from its per-frame Update. Awake
 * registers those roles, may run mock initializers, and subscribes to native hook messages for
 * purchases and dialog callbacks; OnDisable clears the common object and scheduler again.
 * ShowDialog and ShowErrorDialog only enqueue requests, and DialogUpdate shows them one at a time,
 * with _dialogShown blocking the queue until a close action clears it. It also handles app pause
 * and resume, push-notification scene jumps and the Android back key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.Constant;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using FennoRo.Views;
using LitJson.Solleren;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 全シーン共通プロパティ
/// </summary>
public class CommonObject : EventDrivenBehavior, IUpdater, ICommonObject, IDialogManager
{
    /// <summary>
    /// ダイアログのZオーダー
    /// </summary>
    [SerializeField]
    private int ZOrder = 0;

    /// <summary>
    /// FooterのカメラOrNull
    /// </summary>
    [SerializeField]
    private Camera FooterCamera;

    /// <summary>
    /// Footerのprefab
    /// </summary>
    [SerializeField]
    private GameObject FooterPrefab;

    /// <summary>
    /// Footerの挿入位置
    /// </summary>
    [SerializeField]
    private Vector3 FooterPosition = new Vector3(0, -130, 150);

    /// <summary>
    /// ダイアログコンポネント
    /// </summary>
    private CommonDialogWindow dialog = null;

    /// <summary>
    /// デバッグ表示用プレファブ
    /// </summary>
    [SerializeField]
    private GameObject debugDisplayPrefab;

    /// <summary>
    /// ダイアログ表示中フラグ
    /// </summary>
    private bool _dialogShown = false;

    /// <summary>
    /// ダイアログキュー
    /// </summary>
    private System.Collections.Generic.Queue<DialogData> _dialogQueue = new System.Collections.Generic.Queue<DialogData>();

    /// <summary>
    /// ダイアログデータ構造体
    /// </summary>
    private class DialogData
    {
        /// <summary>
        /// Set only by ShowErrorDialog and passed on to SetDialogData so the window can present the
        /// dialog as an error.
        /// </summary>
        public bool IsError;
        public string Message;
        /// <summary>
        /// Optional task started once the dialog is shown; while it runs, the dialog's buttons stay
        /// disabled.
        /// </summary>
        public Task ErrorTask;
        public CommonDialogWindow.ICommonDialogButton RightAction;
        public CommonDialogWindow.ICommonDialogButton LeftAction;
        public List<IUIListObject> ItemList;
        public CommonDialogWindow.DialogSize Size;
        /// <summary>
        /// Error dialogs never set this, so they keep the default alignment.
        /// </summary>
        public CommonDialogWindow.AlignmentType alignmentType;
    }

    /// <summary>
    /// タスクスケジューラ
    /// </summary>
    private CoroutineTaskScheduler _scheduler;

    /// <summary>
    /// Only writes the error's type, message and target scene to the Unity log; nothing is shown to
    /// the user.
    /// </summary>
    void ICommonObject.ShowErrorLog(RpcoderException error)
    {
        Debug.Log(String.Format("error on task: {0}, {1}, {2}", error.ErrorType, error.Message, error.TargetScene));
    }

    IDisposable IUpdater.RegisterIntervalUpdate(Int32 interval, Action update)
    {
        return RegisiterIntervalUpdate(interval, update);
    }

    /// <summary>
    /// True only on the two web-player platforms; Awake turns the storage cache off there.
    /// </summary>
    private static Boolean IsWeb
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.OSXWebPlayer:
                case RuntimePlatform.WindowsWebPlayer:
                    return true;
                default:
                    return false;
            }
        }
    }
    
    /// <summary>
    /// The common object and scheduler are set on the model before the updater and data path. Mock
    /// initializers run only while the model is not yet initialized, and IsInitialized is set last,
    /// so a CommonObject in a later scene skips them.
    /// </summary>
    private void Awake()
    {
        var model = GameModel.Current;
        model.IsStorageCacheUsed = !IsWeb;

        var initializer = (IGameModelInitializer)model;
        initializer.SetCommonObject(this);
        InitTask();
        initializer.SetUpdater(this);
        initializer.SetDataPath(Application.temporaryCachePath);

        const String debugName = "SharedObject";

        // Debug builds add the shared object only when neither the scene copy nor an instantiated
        // clone exists, so a second scene does not create a duplicate.
        if (Debug.isDebugBuild && GameObject.Find(debugName) == null && GameObject.Find(debugName + "(Clone)") == null)
        {
            const String path = "Assets/Prefabs/Common/SharedObject.prefab";
            // Loads by project asset path; when nothing comes back, the step is skipped.
            var loaded = Resources.LoadAssetAtPath(path, typeof(GameObject));
            if (loaded != null)
            {
                Instantiate(loaded);
            }
        }
        
        if (!model.IsInitialized)
        {
            // Each name is looked up in MockInitializers, and Load ignores names it cannot find.
            foreach (var key in this.mockInitializerClassNames)
            {
                Load(key);
            }
        }

        if (Debug.isDebugBuild && debugDisplayPrefab != null) {
            var DebugObject = Instantiate(debugDisplayPrefab) as GameObject;
            SetDebugObjectPosition(DebugObject);
        }
        
        // The following AddDisposable call is given the matching unsubscribe, which ties the
        // removal of HookReceived to this behaviour's disposables.
        GameModel.Current.HookController.MessageReceived += this.HookReceived;
        this.AddDisposable(GameModel.Current.HookController, x => x.MessageReceived -= this.HookReceived);

        model.IsInitialized = true;
    }

    /// <summary>
    /// Casts each element of a JSON array to string in index order. A non-string element makes the
    /// cast fail, and HookReceived catches that failure.
    /// </summary>
    private List<string> JsonToStringList(JsonData json)
    {
        var StringList = new List<String>();
        for (var i = 0; i < json.Count; ++i)
        {
            StringList.Add((string)json[i]);
        }
        return StringList;
    }

    /// <summary>
    /// The three message names are checked with separate ifs, not else-ifs. Only the purchase
    /// message and the dialog-callback message require a logged-in user; the already-owned notice
    /// is shown regardless of login.
    /// </summary>
    private void HookReceived(string _HookMethodName, string _value)
    {
        if (_HookMethodName == "AndroidPurchaseSignData" && GameModel.Current.LoginInfo.IsLogin)
        {
            // 購入情報受信
            try
            {
                //連続課金対応 pie-458以降
                JsonData jsonObj = JsonMapper.ToObject(_value);
                List<string> DataList = JsonToStringList(jsonObj["data"]);
                List<string> SignList = JsonToStringList(jsonObj["signatures"]);
                // Charging needs one signature per data entry and at least one entry. With 2 data
                // and 2 signatures the charge is made; with 2 data and 1 signature, or with 0 and
                // 0, only the busy indicator is ended.
                if (DataList.Count == SignList.Count && DataList.Count != 0)
                {
                    GameModel.Current.CpCharger.ChargeCpForGooglePlay(DataList, SignList);
                }
                else
                {
                    GameModel.Current.IndicatorController.EndIndicator();
                }
            }
            catch
            {
                // Any parse, missing-key or cast failure ends the indicator instead of propagating
                // out of the hook.
                GameModel.Current.IndicatorController.EndIndicator();
            }
        }

        if (_HookMethodName == "AndroidItemAlreadyOwned")
        {
            // 購入済みのアイテムを購入した時の失敗通知
            GameModel.Current.Dialog.ShowOkDialog(TermDefinition.Instance.MoveConfirmPayment);
        }

        //エラーダイアログからタイトルに戻ったか確認
        if (_HookMethodName == "AndroidDialogCallBack" && GameModel.Current.LoginInfo.IsLogin)
        {
            // Only the value "yes" leaves the current scene; any other callback value is ignored.
            if (_value == "yes")
            {
                GameModel.Current.SceneChanger.Clear();
                GameModel.Current.SceneChanger.Change("Title");
            }
        }
    }

    /// <summary>
    /// デバッグ用オブジェクトの座標を設定します
    /// </summary>
    /// <param name="debugObj"></param>
    private void SetDebugObjectPosition(GameObject debugObj)
    {
        // GUICamera is preferred and MainCamera is the fallback. If neither is found, the debug
        // object keeps its instantiated layer and position; otherwise it moves to the GUI layer,
        // placed 2 units along z from the camera.
        GameObject camera = null;
        camera = GameObject.Find("GUICamera");
        if(camera == null) camera = GameObject.Find("MainCamera");
        if (camera != null)
        {
            debugObj.gameObject.layer = LayerMask.NameToLayer("GUI");
            var cameraPos = camera.transform.position;
            debugObj.transform.position = new Vector3(cameraPos.x, cameraPos.y, cameraPos.z + 2);
        }
    }

    /// <summary>
    /// When FooterCamera is set, the footer is parented to it with FooterPosition as a local
    /// offset; otherwise the footer is placed at FooterPosition in world space.
    /// </summary>
    private void Start()
    {
        // Footer挿入
        if (FooterPrefab != null)
        {
            if (FooterCamera != null)
            {
                var footer = Instantiate(FooterPrefab) as GameObject;
                footer.transform.parent = FooterCamera.transform;
                footer.transform.localPosition = FooterPosition;
            }
            else
            {
                Instantiate(FooterPrefab, FooterPosition, Quaternion.identity);
            }
        }

        // SetCommonObject
        var initializer = (IGameModelInitializer) GameModel.Current;
        // Sets the common object again in Start, which runs after every Awake in the scene.
        initializer.SetCommonObject(this);
        // ユーザがログインしていたらTutorial完了フラグを確認する
        if (GameModel.Current.User != null && GameModel.Current.LoginInfo.IsLogin)
        {
            GameModel.Current.User.UpdateTutorialCompleted();
        }
    }

    /// <summary>
    /// Clears both model references, so the model no longer points at this behaviour or at the
    /// scheduler whose coroutines run on it.
    /// </summary>
    private void OnDisable()
    {
        ((IGameModelInitializer)GameModel.Current).SetCommonObject(null);
        ((IGameModelInitializer)GameModel.Current).SetTaskScheduler(null);
    }

    /// <summary>
    /// The entry is removed before InitializeMock runs, and the dictionary is static, so each mock
    /// initializer runs at most once per application run even if several scenes list it. Names
    /// missing from the table, or mapped to null, do nothing.
    /// </summary>
    private void Load(string name)
    {
        Func<IMockInitializer> f;
        if (MockInitializers.TryGetValue(name, out f) && f != null)
        {
            var resource = f();
            MockInitializers.Remove(name);
            resource.InitializeMock();
        }
    }

    private void OnApplicationQuit()
    {
        GameModel.Current.KpiDriver.StopSession();
    }

    /// <summary>
    /// Pausing clears pending push data and stops the session. Resuming restarts the session, reads
    /// the pushed world and scene, and then clears them so they are used only once. With a valid
    /// login, a push jumps to its scene; without a push, the key-quest balloon flag is reset and a
    /// model Synchronize task starts.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            GameModel.Current.PushNotification.Clear();
            GameModel.Current.KpiDriver.StopSession();
        }
        else
        {
            var model = GameModel.Current;
            model.KpiDriver.StartSession();
            Int32 worldId;
            String sceneName;
            Boolean pushed = model.PushNotification.GetStartWorldAndScene(out worldId, out sceneName);
            model.PushNotification.Clear();
            
            if (_IsLogin())
            {
                if (pushed)
                {
                    OnPushNotificationResume(worldId, sceneName);
                }
                else
                {
                    model.User.IsKeyQuestBalloonShowed = false;
                    model.StartTask(model.Synchronize());
                }
            }
        }
    }

    /// <summary>
    /// Counts as logged in only when the login flag is set and the scheduler exists and is neither
    /// shutting down nor suspended.
    /// </summary>
    private bool _IsLogin()
    {
        return GameModel.Current.LoginInfo.IsLogin
            && GameModel.Current.Scheduler != null
            && !GameModel.Current.Scheduler.IsShuttingDown
            && !GameModel.Current.Scheduler.IsSuspend;
    }

    /// <summary>
    /// In the same world, the pushed scene loads straight away. In a different world, the indicator
    /// is shown and the world is switched first, landing on the pushed scene on success or on Title
    /// on error. An unknown world id, e.g. 3 when GameWorlds holds only 1 and 2, goes to Title.
    /// </summary>
    private void OnPushNotificationResume(Int32 worldId, String sceneName)
    {
        if (worldId != GameModel.Current.World.WorldId)
        {
            GameModel.Current.IndicatorController.BeginIndicator();
            var world = GameModel.Current.GameWorlds.FirstOrDefault(x => x.WorldId == worldId);
            if (world != null)
            {
                GameModel.Current.SwitchWorld(world).OnComplete(
                    t => { if (t.Error == null) {
                        GameModel.Current.SceneChanger.Change(sceneName);
                    } else {
                            GameModel.Current.SceneChanger.Change("Title");
                        } });
            }
            else
            {
                GameModel.Current.SceneChanger.Change("Title");
            }
        }
        else
        {
            GameModel.Current.SceneChanger.Change(sceneName);
        }
    }

    /// <summary>
    /// Each frame runs the interval updates first, then at most one queued dialog, then the
    /// back-key check, and last the scheduler timeout check.
    /// </summary>
    private void Update()
    {
        this.UpdaterUpdate();
        this.DialogUpdate();
        this.CheckEscapeGame();
        this.UpdateTask();
    }
    
    #region catch escape_key-down

    /// <summary>
    /// Reacts only to the Android Escape key release, and only while no fade-out is running.
    /// Tutorial users get nothing, and Title offers the exit dialog. An open web view first closes
    /// the footer chat, or else steps back in the web view. Logged-out users outside Option and
    /// WorldSelection get nothing. Every other case falls through to SceneChanger.Back, and when
    /// that returns false the return-to-title dialog appears.
    /// </summary>
    private void CheckEscapeGame()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)
            && !GameModel.Current.SceneChanger.IsFadeOut)
        {
            if (GameModel.Current.LoginInfo.IsLogin && GameModel.Current.User != null &&
                     GameModel.Current.User.IsTutorial)
            {
                return;
            }
            else if (Application.loadedLevelName == "Title")
            {
                GameModel.Current.WebViewController.ShowGameExitDialog(
                    TermDefinition.Instance.GameEscapeDialogTitle,
                    TermDefinition.Instance.GameEscapeDialogMessage,
                    TermDefinition.Instance.Accept,
                    TermDefinition.Instance.Decline);
                return;
            }
            else if (GameModel.Current.WebViewController.IsOpenWebPage)
            {
                //webView表示中はチャットを先に閉じる
                var footerObject = GameObject.Find("Footer(Clone)");
                var footer = footerObject != null ? footerObject.GetComponent<Footer>() : null;
                if (footer != null)
                {
                    if (footer.IsChatOpen)
                    {
                        footer.CloseChat();
                        return;
                    }
                }

                // If the web view cannot go back, handling falls through to the scene navigation
                // below.
                if (GameModel.Current.WebViewController.WebViewGoBack())
                {
                    return;
                }
            }
            else if (!GameModel.Current.LoginInfo.IsLogin
                     && Application.loadedLevelName != "Option"
                     && Application.loadedLevelName != "WorldSelection")
            {
                //チュートリアル end_of_sceneでログインしていない時は戻るダイアログを表示しない
                return;
            }

            if (!GameModel.Current.SceneChanger.Back())
            {
                GameModel.Current.WebViewController.ShowReturnTitleDialog(
                    TermDefinition.Instance.ReturnTitleDialogTitle,
                    TermDefinition.Instance.ReturnTitleDialogMessage,
                    TermDefinition.Instance.Accept,
                    TermDefinition.Instance.Decline);
            }
        }
    }

    #endregion

    #region Dialog

    /// <summary>
    /// Starts the panel's dismissal, waits one frame, then puts the dialog back at ZOrder on z
    /// while keeping x and y.
    /// </summary>
    private IEnumerator DismissDialog()
    {
        dialog.gameObject.GetComponent<UIBistateInteractivePanel>().Dismiss();

        yield return null; //wait frame

        var p = dialog.transform.localPosition;
        this.dialog.transform.localPosition = new Vector3(p.x, p.y, ZOrder);
    }

    /// <summary>
    /// Dequeues at most one dialog per frame, and only while none is shown. The ShowDialog
    /// coroutine sets _dialogShown before its first yield, so the next frame already sees the flag.
    /// </summary>
    private void DialogUpdate()
    {
        if (_dialogQueue.Count != 0 && !_dialogShown)
        {
            DialogData data = _dialogQueue.Dequeue();
            this.StartCoroutine(ShowDialog(data));
        }
    }

    public void ShowErrorDialog(string errorMessage, Task errorTask, Action onClose)
    {
        ShowErrorDialog(errorMessage, errorTask, onClose, null);
    }

    /// <summary>
    /// Error dialogs get a single Close button that clears _dialogShown, calls onClose and hides
    /// the window. onClose is called directly, so callers must pass a non-null action.
    /// </summary>
    public void ShowErrorDialog(string errorMessage, Task errorTask, Action onClose, List<IUIListObject> list) {
        if (!string.IsNullOrEmpty(errorMessage))
        {
            Debug.Log("ErrorDialog:" + errorMessage);
        }
        this._dialogQueue.Enqueue(new DialogData
        {
            IsError = true,
            Message = errorMessage,
            ErrorTask = errorTask,
            RightAction = new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close,
                f =>
                {
                    this._dialogShown = false;
                    onClose();
                    if (dialog != null)
                    {
                        dialog.gameObject.SetActiveRecursively(false);
                    }
                }, null),
            ItemList = list,
            Size = CommonDialogWindow.DialogSize.Auto
        });
        // The indicator and web view are closed when the request is enqueued, before the dialog
        // actually appears.
        GameModel.Current.IndicatorController.EndIndicator();
        GameModel.Current.WebViewController.Close();
    }

    /// <summary>
    /// An empty message shows nothing: the error task starts and the right action runs at once,
    /// which for error dialogs also clears _dialogShown. Otherwise the window is recreated when the
    /// requested size differs and the message is cut to 1000 characters. One frame passes before
    /// size and data are set, and an error task keeps the buttons disabled until it completes.
    /// </summary>
    private IEnumerator ShowDialog(DialogData data)
    {
        string Message = data.Message;
        Task errorTask = data.ErrorTask;
        List<IUIListObject> list = data.ItemList;
        if (String.IsNullOrEmpty(Message))
        {
            if (errorTask != null)
            {
                GameModel.Current.StartTask(errorTask);
            }
            // RightAction must be non-null here, since it is invoked at once with its own Data.
            data.RightAction.Func(data.RightAction.Data);
            yield break;
        }

        if (dialog != null && dialog.dialogWindowSize != data.Size)
        {
            Destroy(dialog.gameObject);
            dialog = null;
        }

        if (dialog == null)
        {
            // New windows are loaded from Resources, created inactive and parented under this
            // object.
            GameObject dialogObject = Instantiate(Resources.Load("Common/Prefabs/CommonDialog")) as GameObject;
            dialogObject.transform.parent = this.transform;
            dialogObject.SetActiveRecursively(false);
            dialog = dialogObject.GetComponent<CommonDialogWindow>();
        }
        
        GameModel.Current.IndicatorController.EndIndicator();
        GameModel.Current.WebViewController.Close();
        _dialogShown = true;

        //NOTE:参照エラー回避のため、文字数制限（2012/8/22）
        if (Message.Length>1000)
        {
            Message = Message.Substring(0, 1000);
        }

        //位置調整のため1frame消す（テキスト更新後）
        yield return null;
        dialog.SetDialogSize(data.Size, Message, data.alignmentType);
        dialog.SetDialogData(Message, list, data.RightAction, data.LeftAction, data.IsError);

        if (errorTask != null)
        {
            //ボタン操作抑制
            dialog.IsButtonEnable = false;
            // The buttons are turned back on when the task completes, whether or not it ended in
            // an error.
            errorTask.OnComplete(t=>dialog.IsButtonEnable = true);
            GameModel.Current.StartTask(errorTask);
        }
    }
    
    /// <summary>
    /// Queues a non-error dialog. In this class only CloseDialog and the error dialog's Close
    /// action clear _dialogShown, so the given actions must lead to one of them, or the queue stays
    /// blocked.
    /// </summary>
    public void ShowDialog(string confirmText, CommonDialogWindow.ICommonDialogButton right,
        CommonDialogWindow.ICommonDialogButton left, 
        List<IUIListObject> list,
        CommonDialogWindow.DialogSize size,
        CommonDialogWindow.AlignmentType alignmentType)
    {
        if (!String.IsNullOrEmpty(confirmText))
        {
            Debug.Log("Dialog:" + confirmText);
        }
        _dialogQueue.Enqueue(new DialogData
        {
            Message = confirmText,
            RightAction = right,
            LeftAction = left,
            ItemList = list,
            Size = size,
            alignmentType = alignmentType,
        });
        GameModel.Current.IndicatorController.EndIndicator();
        GameModel.Current.WebViewController.Close();
    }

    /// <summary>
    /// Clearing the flag lets DialogUpdate show the next queued dialog on the following frame. The
    /// Unity bool check also skips a window that has been destroyed.
    /// </summary>
    public void CloseDialog()
    {
        this._dialogShown = false;
        if (dialog)
        {
            dialog.gameObject.SetActiveRecursively(false);
        }
    }

    #endregion

    #region Task

    /// <summary>初期化処理</summary>
    private void InitTask()
    {
        // The scheduler starts its coroutines through this behaviour's StartCoroutine, so they run
        // on this object.
        _scheduler = new CoroutineTaskScheduler(StartCoroutine);
        var initializer = (IGameModelInitializer)GameModel.Current;
        initializer.SetTaskScheduler(_scheduler);
    }

    private void UpdateTask(){
        // スケジューラの最大待ち時間を過ぎたタスクを例外としてコミット
        _scheduler.CheckShutdownTimeout();
    }

    #endregion
    
    #region Updater

    /// <summary>一定時間ごとのアップデートハンドラ</summary>
    private void UpdaterUpdate()
    {
        // Counters advance once per frame. A new handler with Interval 3 fires on the 4th frame
        // and then every 3 frames, because Current is reset to 0 and at once incremented to 1.
        // Interval 0 fires every frame from the first frame, and Interval 1 every frame from the
        // second.
        foreach (UpdateCondition cond in updates)
        {
            if (cond.Interval <= cond.Current)
            {
                cond.Current = 0;
                cond.Update();
            }
            cond.Current++;
        }
    }

    /// <summary>アップデートハンドラの登録情報</summary>
    private class UpdateCondition
    {
        public Int32 Interval;
        public Int32 Current;
        public Action Update;
    }

    /// <summary>登録されたアップデートハンドラ</summary>
    private readonly List<UpdateCondition> updates = new List<UpdateCondition>();

    /// <summary>
    /// New handlers start with Current 0, and disposing the returned object removes exactly this
    /// registration.
    /// </summary>
    private IDisposable RegisiterIntervalUpdate(Int32 interval, Action update)
    {
        var cond = new UpdateCondition
        {
            Interval = interval, 
            Update = update
        };
        updates.Add(cond);
        return new ActionDisposer(() => updates.Remove(cond));
    }

    #endregion

    /// <summary>モックリソースを登録する</summary>
    /// <returns></returns>
    private static readonly Dictionary<String, Func<IMockInitializer>> MockInitializers =
        new Dictionary<String, Func<IMockInitializer>>
        {
            { "MapMockInitializer",  () => new MapMockInitializer() },
            { "CityMockInitializer",  () => new CityMockInitializer() },
            { "CardMockInitializer",  () => new CardMockInitializer() },
            { "WorldSelectionMockInitializer", () => new WorldSelectionMockInitializer() },
            { "DungeonMockInitializer", () => new DungeonMockInitializer() },
            { "DuelMockInitializer", () => new DuelMockInitializer() },
            { "AssetMockInitializer", () => new AssetMockInitializer() },
            { "ChargeCPMockInitializer", () => new ChargeCPMockInitializer() },
            { "NoticeUpdateMockInitializer",  () => new NoticeUpdateMockInitializer() },
            { "ShopMockInitializer",  () => new ShopMockInitializer() },
            { "TakeOverMockInitializer",  () => new TakeOverMockInitializer() },
            { "TitleMockInitializer",  () => new TitleMockInitializer() },
            { "OfferMockInitializer",  () => new OfferMockInitializer() }
        };

    /// <summary>
    /// Names of MockInitializers entries that Awake runs while the model is still uninitialized.
    /// </summary>
    [SerializeField]
    private List<String> mockInitializerClassNames;
}
