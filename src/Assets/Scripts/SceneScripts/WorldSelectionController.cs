/*
 * Drives world selection at startup. Start validates the stored login state and fetches the world
 * list, then either auto-logs into the last world or shows the list and fades in. LateUpdate polls
 * the list's snapped item, shows that world's details, makes it GameModel.Current's world and
 * enables the start or register button. Login runs as a coroutine task under the indicator and
 * saves IsLogin and LoginWorldId on success so that the next launch can auto-login; NextScene then
 * picks Profile, Quest or City.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using UnityEngine;


public class WorldSelectionController : MonoBehaviour
{
    [SerializeField] private WorldListView listView;
    [SerializeField] private WorldDetailView detailView;
    [SerializeField] private UIButton startButton;
    [SerializeField] private UIButton registButton;
    [SerializeField] private UIButton backButton;

    /// <summary>
    /// Filled by the world list request and null until then, which keeps UpdateSelectedWorld inert.
    /// </summary>
    private List<GameWorld> _gameWorldList;
    private UIScrollList scrollList;
	/// <summary>
	/// Login token read during auto-login and posted as the login_token form field.
	/// </summary>
	private string foid;
	/// <summary>
	/// True when Start's auto-login succeeded; NextScene then uses ForceChange instead of the
	/// animated change.
	/// </summary>
	bool isAutoLogin;


    // Use this for initialization
    void Start()
    {
        // KPI解析（開始）
        GameModel.Current.KpiDriver.LogEvent("WorldSelectionStart");

        GameModel.Current.SceneChanger.AdjustScreen();

        startButton.Text = TermDefinition.Instance.EnterToGame;
        registButton.Text = TermDefinition.Instance.Register;
        backButton.Text = TermDefinition.Instance.Back;

        startButton.SetInputDelegate(OnGameStart);
        registButton.SetInputDelegate(GotoRegister);
        backButton.SetInputDelegate(GotoSceneStart);
        // Both buttons start in this state until a world snaps; UpdateSelectedWorld then shows
        // whichever one fits that world.
        startButton.GetComponent<UIButton>().Hide(true);
        registButton.GetComponent<UIButton>().Hide(false);
        

        //動作モードがおかしいなら強制Restart
        if (!PlayerPrefs.HasKey("FirstOwnerId") ||
            !PlayerPrefs.HasKey("IsActivated")) {
            // Without both keys, a RESTART error is handed to the game model and Start stops here,
            // so scrollList and the world list stay unset.
            var exception = new RpcoderException("RESTART", TermDefinition.Instance.ErrorLoginToken, null);
            GameModel.Current.HandleRpcoderException(exception);
            return;
        }

        GameModel.Current.LoginInfo.FirstOwnerID = PlayerPrefs.GetString("FirstOwnerId");
        // Stored as an int; any nonzero value counts as activated.
        GameModel.Current.LoginInfo.IsActivated = (PlayerPrefs.GetInt("IsActivated") != 0);
        GameModel.Current.ResetHtmlAndAPIBaseURL();

        // AutoLogin needs _gameWorldList, so it runs only inside this callback; the list is shown
        // and the screen faded in only when auto-login did not start.
        GameModel.Current.GetGameWorldList().OnComplete(t => {
            _gameWorldList = t.Result;
            isAutoLogin = AutoLogin();
            if (!isAutoLogin) {
                listView.SetData(_gameWorldList);
                GameModel.Current.SceneChanger.FadeIn();
            }
        });

        SoundController.PlayTitleBgm();
        scrollList = listView.GetComponentInChildren<UIScrollList>();

    }
		
    /// <summary>
    /// Waits for the login request; any body other than "failed" is passed to ConnectToApi,
    /// otherwise it is only logged.
    /// </summary>
    IEnumerator tokens(WWW ww){
        yield return ww;
        if(ww.text != "failed"){
            AndroidWebViewWrapper.ConnectToApi(ww.text);
        }else{
            AndroidWebViewWrapper.LogD ("WorldSelect", "Else condition: " + ww.text);
        }
    }


    /// <summary>
    /// Returns true only when IsLogin is "true", LoginWorldId is stored and that world is in the
    /// list with RegistFlg set; in that case it selects the world and starts login. A missing or
    /// unregistered world clears both keys and changes to Title. The token request is sent before
    /// the world check whenever IsLogin is "true".
    /// </summary>
    bool AutoLogin()
    {
        bool isComplete = false;

        if (PlayerPrefs.HasKey("IsLogin") && PlayerPrefs.HasKey("LoginWorldId")) {

            string isLogin = PlayerPrefs.GetString("IsLogin");
            if (isLogin == "true" ) {

                ILoginToken login = new AndroidLoginTokenReader ();
                foid = login.Read ();

                WWWForm form = new WWWForm ();
                form.AddField ("login_token", foid);

                WWW w = new WWW ("https://game-server.example/api/google/login.php", form);
                StartCoroutine (tokens (w));

                int worldId = PlayerPrefs.GetInt ("LoginWorldId");

                var world = _gameWorldList.Find (x => x.WorldId == worldId);
                if (world != null) {
                    if (!world.RegistFlg) {
                        PlayerPrefs.DeleteKey ("IsLogin");
                        PlayerPrefs.DeleteKey ("LoginWorldId");
                        PlayerPrefs.Save ();
                        GameModel.Current.SceneChanger.Change ("Title");
                        isComplete = false;
                    } else {

                        GameModel.Current.SetWorld (world);
                        StartLoginWorld (world);
                        isComplete = true;
                    }
                } else {
                    PlayerPrefs.DeleteKey ("IsLogin");
                    PlayerPrefs.DeleteKey ("LoginWorldId");
                    PlayerPrefs.Save ();
                    GameModel.Current.SceneChanger.Change ("Title");
                    isComplete = false;
                }
            }
        } else {
            isComplete = false;
        }

        return isComplete;
    }



    /// <summary>
    /// Reads the world that UpdateSelectedWorld stored in the button's Data; a null world makes
    /// StartLoginWorld do nothing.
    /// </summary>
    void OnGameStart(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            var world = ptr.targetObj.Data as GameWorld;

            StartLoginWorld(world);
        }
    }

    /// <summary>
    /// A world without ReasonForDeletion logs in directly. Otherwise the reason is shown with
    /// Register and Close buttons; Register opens UserRegistration, unless the world has reached
    /// its registration limit, in which case a limit message is shown instead.
    /// </summary>
    void StartLoginWorld(GameWorld world)
    {
            if (world != null)
            {
                if (world.ReasonForDeletion == null)
                {
                    GameModel.Current.StartTask(new Task(LoginWorld()));
                }
                else
                {
                    GameModel.Current.ShowDialog(
                        world.ReasonForDeletion,
                        new CommonDialogWindow.ButtonStruct(
                            TermDefinition.Instance.Register,
                            f =>
                            {
                                GameModel.Current.CloseDialog();
                                if (!world.IsMaxRegistCount)
                                {
                                    GameModel.Current.SceneChanger.Change("UserRegistration");
                                }
                                else
                                {
                                    GameModel.Current.ShowDialog(
                                        TermDefinition.Instance.MaxRegisterCountMessage,
                                        new CommonDialogWindow.ButtonStruct(
                                            TermDefinition.Instance.Close,
                                            t =>
                                            {
                                                GameModel.Current.CloseDialog();
                                            }));
                                }
                            }),
                            new CommonDialogWindow.ButtonStruct(
                            TermDefinition.Instance.Close,
                            f =>
                            {
                                GameModel.Current.CloseDialog();
                            }));
                }
            }
    }

    /// <summary>
    /// Index last handled by UpdateSelectedWorld; the starting value of -1 ensures the first
    /// snapped item is processed.
    /// </summary>
    private int lastSelectedIndex = -1;

    void LateUpdate()
    {
        UpdateSelectedWorld();
    }

    /// <summary>
    /// Runs every LateUpdate but does work only when the snapped index changes. The index is used
    /// directly on _gameWorldList, which relies on WorldListView adding items in list order.
    /// </summary>
    void UpdateSelectedWorld()
    {
        if (_gameWorldList != null)
        {
            if (scrollList.SnappedItem != null)
            {
                if (lastSelectedIndex == scrollList.SnappedItem.Index)
                {
                    return;
                }
                lastSelectedIndex = scrollList.SnappedItem.Index;

                GameWorld selectedWorld = _gameWorldList[scrollList.SnappedItem.Index];

                detailView.SetData(selectedWorld);
                // GotoRegister and LoginWorld read this world back through
                // GameModel.Current.World.
                GameModel.Current.SetWorld(selectedWorld);

                UIButton actionButton = null;
                if (selectedWorld.RegistFlg)
                {
                    startButton.Hide(false);
                    registButton.Hide(true);
                    actionButton = startButton;
                }
                else
                {
                    startButton.GetComponent<UIButton>().Hide(true);
                    registButton.GetComponent<UIButton>().Hide(false);
                    actionButton = registButton;
                }

                // ワールドメンテナンス期間のはじめ、かつ、新規ユーザー登録時の上限数 < 登録数 の処理
                actionButton.controlIsEnabled = (selectedWorld.MaintenanceComment == null);
                // Maintenance disables either button. An unregistered world is also disabled once
                // registration is full, so IsMaxRegistCount true with no maintenance disables
                // Register, while a registered world's Start stays enabled.
                if (actionButton.controlIsEnabled && !selectedWorld.RegistFlg)
                {
                    actionButton.controlIsEnabled = !selectedWorld.IsMaxRegistCount;
                }

                // OnGameStart reads this back from ptr.targetObj.Data.
                actionButton.Data = selectedWorld;
            }
        }
    }


    /// <summary>
    /// Requests the world list with the login token and client version; an empty token raises
    /// RESTART instead, and callBackFunc runs only when the request has no error.
    /// </summary>
    void GetGameWorld(Action<GetGameWorldResponse> callBackFunc)
    {
        if (string.IsNullOrEmpty(GameModel.Current.LoginInfo.LoginToken))
        {
            var exception = new RpcoderException("RESTART", TermDefinition.Instance.ErrorLoginToken, null);
            GameModel.Current.HandleRpcoderException(exception);
            return;
        }

        GameModel.Current.StartTask(GameModel.Current.Api.GetGameWorldAsync(GameModel.Current.LoginInfo.LoginToken, GameModel.Current.Config.ClientVersion).OnComplete(t =>
        {
            if (t.Error == null)
            {
                callBackFunc(t.Result);
            }
        }));
    }

    void GotoSceneStart(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Change("Title");
        }
    }

    /// <summary>
    /// 新規登録シーンへ遷移
    /// </summary>
    void GotoRegister(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // A takeover world with BeforeRegistFlg prepares child models and takeover state
            // before moving to TakeOverWorld; every other case goes to UserRegistration.
            if( GameModel.Current.World.TakingOverFlg ){
                if( GameModel.Current.World.BeforeRegistFlg ){
                    GameModel.Current.CreateChildModels( );
                    GameModel.Current.TakeOver.Init( );
                    GameModel.Current.SceneChanger.Change( "TakeOverWorld" );
                }else{
                    GameModel.Current.SceneChanger.Change("UserRegistration");
                }
            }else{
                GameModel.Current.SceneChanger.Change("UserRegistration");
            }
        }
    }

    /// <summary>
    /// Wraps the login call in the indicator. hasError is set in the completion callback and
    /// checked after the yield, and only a successful login stores the keys AutoLogin reads.
    /// </summary>
    IEnumerator LoginWorld()
    {
        GameModel game = GameModel.Current;
        GameModel.Current.IndicatorController.BeginIndicator();
        bool hasError = false;
        yield return game.StartTask(game.LoginWorld(GameModel.Current.World.WorldId).OnComplete(t =>{
            hasError = (t.Error != null);
            if (!hasError)
            {
                PlayerPrefs.SetString("IsLogin", "true");
                PlayerPrefs.SetInt("LoginWorldId", GameModel.Current.World.WorldId);
                PlayerPrefs.Save();
            }
        }), 60);
        GameModel.Current.IndicatorController.EndIndicator();
        if (hasError)
        {
            yield break;
        }

        NextScene();
    }

    private void NextScene()
    {
        //【暫定】シーンのスタックをクリア
        GameModel.Current.SceneChanger.Clear();

        var sceneName = string.Empty;

        // History mode goes to Profile, then tutorial to Quest, otherwise City; because of this
        // order, history mode wins even during the tutorial.
        if (GameModel.Current.LoginInfo.IsHistoryMode)
        {
            sceneName = "Profile";
        }
        else if (GameModel.Current.User.IsTutorial)
        {
            sceneName = "Quest";
        }
        else
        {
            sceneName = "City";
        }

        // After auto-login the scene is force-changed; a manual login changes scenes with the
        // AnimationScreen prefab.
        if (isAutoLogin) {
            GameModel.Current.SceneChanger.ForceChange (sceneName);
        } else {
            GameModel.Current
                .SceneChanger
                .Change(sceneName, "AnimationScreen");
        }

    }
}
