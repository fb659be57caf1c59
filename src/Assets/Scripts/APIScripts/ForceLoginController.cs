/*
 * Drives a login screen where an operator picks a game world and a user, then logs in as that
 * user. Start fetches the world list, builds one radio button per world and preselects the world
 * saved in PlayerPrefs or else the first one. Search saves the form to PlayerPrefs and fills the
 * user list from a server query. The chosen ids live in _worldId and _loginUserId, which
 * LoginCoroutine passes to ForceLogin, together with admin name, password, Unix timestamp and
 * SHA-512 hash when the stealth-login config flag is on; while logged in, the same button logs out
 * instead.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using UnityEngine;

public class ForceLoginController : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys written by SearchButtonDelegate and read back in Start to prefill the user
    /// fields and reselect the world.
    /// </summary>
    public const string keyForceLoginName = "keyForceLoginName";
    public const string keyForceLoginID = "keyForceLoginID";
    public const string keyForceLoginWorldID = "keyForceLoginWorldID";

    private const int worldListGroupId = 0;
    private const int userListGroupId = 1;
    [SerializeField] private UIButton loginButton = null;
    [SerializeField] private UIButton searchButton = null;
    [SerializeField] private UIButton backButton = null;
    [SerializeField] private SpriteText worldIdText = null;

    [SerializeField] private SpriteText userNameLabel = null;
    [SerializeField] private SpriteText userIdLabel = null;
    [SerializeField] private SpriteText adminNameLabel = null;
    [SerializeField] private SpriteText adminPasswdLabel = null;
    [SerializeField] private Transform ListItemPrefab = null;
    [SerializeField] private Transform worldListItemPrefab = null;
    [SerializeField] private UIScrollList userScrollList = null;
    [SerializeField] private UIScrollList worldScrollList = null;

    [SerializeField] private CommonUIStateToggleBtn isStealthButton;

    [SerializeField] private UITextField userIdInput = null;
    [SerializeField] private UITextField userNameInput = null;
    [SerializeField] private UITextField adminNameInput = null;
    [SerializeField] private UITextField adminPasswdInput = null;

    /// <summary>
    /// Id sent to ForceLogin; it stays 0 until SetUser runs from a search result or a tap.
    /// </summary>
    private int _loginUserId;
    private int _worldId;
    private List<GameWorld> gameWorld = new List<GameWorld>();
    
    private void Awake()
    {
        userIdInput.type = TouchScreenKeyboardType.NumberPad;
        userNameInput.type = TouchScreenKeyboardType.Default;

        adminNameInput.type = TouchScreenKeyboardType.Default;
        adminPasswdInput.type = TouchScreenKeyboardType.NumbersAndPunctuation;
    }
    
    private void Start()
    {    
        GameModel.Current.SceneChanger.AdjustScreen();
        var api = GameModel.Current.Api;
        api.ErrorHandler = ErrorRespond;
        loginButton.SetInputDelegate(LoginButtonDelegate);
        backButton.SetInputDelegate(BackButtonDelegate);
        searchButton.SetInputDelegate(SearchButtonDelegate);
        isStealthButton.Text = "StealthMode";
        backButton.Text = "Title";
        searchButton.Text = "Search";
        userNameLabel.Text = "[#24162A]User Name";
        userIdLabel.Text = "[#24162A]User ID";
        adminNameLabel.Text = "[#24162A]Admin Name";
        adminPasswdLabel.Text = "[#24162A]Admin Pass";
        // With stealth login off the admin fields are hidden, and LoginCoroutine then sends null
        // for every admin value.
        if(!GameModel.Current.Config.IsStealthLoginEnabled)
        {
            adminNameLabel.Hide(true);
            adminPasswdLabel.Hide(true);
            adminNameInput.gameObject.SetActiveRecursively(false);
            adminPasswdInput.gameObject.SetActiveRecursively(false);
        }
        var uid = PlayerPrefs.HasKey(keyForceLoginID) ? PlayerPrefs.GetString(keyForceLoginID).ToString() : string.Empty;
        userIdInput.Text = uid;
        
		userNameInput.Text = PlayerPrefs.HasKey (keyForceLoginName) ? PlayerPrefs.GetString (keyForceLoginName).ToString () : string.Empty;

        GetForceLoginWorld().OnComplete(t =>
        {
            // The fade-in runs before the error check, so the screen appears even when the world
            // list failed to load and stays empty.
            GameModel.Current.SceneChanger.FadeIn();
            if (t.Error != null)
            {
                return;
            }
            gameWorld = t.Result.GameWorld;
            // A saved world id wins; without one the first world is used, which needs a non-empty
            // list. A saved id that matches no world selects no button and skips SetWorld, yet
            // _worldId keeps that id.
            _worldId = PlayerPrefs.HasKey(keyForceLoginWorldID) ? PlayerPrefs.GetInt(keyForceLoginWorldID) : gameWorld.First().WorldId; 
            int i = 0;
            // Index of the matching world, used to scroll it into view: worlds 3, 5, 8 with id 5
            // give index 1; it stays 0 when nothing matches.
            int lastWorldIndex = 0;
            foreach (var world in gameWorld)
            {
                var go = Instantiate(worldListItemPrefab, Vector3.zero, Quaternion.identity) as Transform;
                var listItemContainer = go.GetComponent<UIListItemContainer>();
                listItemContainer.Text = world.WorldId + ":" + world.WorldName;
                var worldListButton = listItemContainer.GetComponentInChildren<UIRadioBtn>();
                worldListButton.SetGroup (worldListGroupId);
                worldListButton.SetInputDelegate (WorldListButtonDelegate);
                // The button carries its GameWorld so WorldListButtonDelegate can read it back
                // from ptr.targetObj.Data.
                worldListButton.data = world;
                worldScrollList.AddItem (go.gameObject);
                if(world.WorldId == _worldId)
                {
                    worldListButton.Value = true;
                    SetWorld(world);
                    lastWorldIndex = i;
                }
                i += 1;
            }
            worldScrollList.ScrollToItem( lastWorldIndex, 0f );
        });
        loginButton.Text = GameModel.Current.LoginInfo.IsLogin ? "Logout" : "Select User";
    }

    /// <summary>
    /// Both request helpers start the API task through GameModel and return it so the caller can
    /// attach OnComplete.
    /// </summary>
    private Task<GetForceLoginWorldResponse> GetForceLoginWorld()
    {
        var task = GameModel.Current.Api.GetForceLoginWorldAsync();
        GameModel.Current.StartTask(task);
        return task;
    }

    private Task<GetForceLoginUserResponse> GetForceLoginUser(int? userId, string username)
    {
        var task = GameModel.Current.Api.GetForceLoginUserAsync(userId, username);
        GameModel.Current.StartTask(task);
        return task;
    }

    /// <summary>
    /// Rebuilds the user list from scratch and selects the first item actually added; the counter
    /// only grows for added items, so for users 1, 7, 9 user 7 is selected. An empty result leaves
    /// the list empty and _loginUserId unchanged.
    /// </summary>
    private void ShowAvailableUsers(IEnumerable<SimpleUser> users)
    {
        userScrollList.ClearList(true);
        int i = 0;
        foreach (var user in users)
        {
            if(user.UserId == 1)
            {
                //userId=1は現在はデバッグ用IDのためスキップ
                continue;
            }
            var go = Instantiate(ListItemPrefab, Vector3.zero, Quaternion.identity) as Transform;
            var listItemContainer = go.GetComponent<UIListItemContainer>();
            listItemContainer.Text = user.UserId + ":" + user.UserName;
            // The id is stored on the item's LoginUser component, which UserListButtonDelegate
            // finds on the radio button's parent.
            go.GetComponent<LoginUser>().UserId = user.UserId;
            var userListButton = listItemContainer.GetComponentInChildren<UIRadioBtn>();
            userListButton.SetGroup (userListGroupId);
            userListButton.SetInputDelegate (UserListButtonDelegate);
            userScrollList.AddItem (go.gameObject);
            if(i == 0)
            {
                userListButton.Value = true;
                SetUser(user.UserId);
            }
            i += 1;
        }
    }

    private void WorldListButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            return;
        }
        var world = ptr.targetObj.Data as GameWorld;
        SetWorld(world);
        // The old user list is cleared after a world change, so a new Search is needed to show
        // users; _loginUserId keeps its previous value.
        userScrollList.ClearList(true);
    }

    /// <summary>
    /// Keeps the label, the GameModel world and _worldId in step; every world change in this class
    /// goes through here.
    /// </summary>
    private void SetWorld(GameWorld world)
    {
        worldIdText.Text = "[#24162A]Selected World\n[#FF3C3C]" + world.WorldId + ":" + world.WorldName;
        GameModel.Current.SetWorld(world);
        _worldId = world.WorldId;
    }

    private void UserListButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            return;
        }
        // While logged in, taps on users are ignored so the login button keeps its Logout text.
        if (!GameModel.Current.LoginInfo.IsLogin)
        {
            SetUser(ptr.targetObj.transform.parent.GetComponent<LoginUser>().UserId);
        }
    }

    /// <summary>
    /// Records the chosen id and shows it on the login button, e.g. 42 gives "42 Login".
    /// </summary>
    private void SetUser(int userId)
    {
        _loginUserId = userId;
        loginButton.Text = _loginUserId.ToString() + " Login";
    }

    /// <summary>
    /// Set as the API error handler in Start; it only writes the joined strings to a DebugConsole
    /// object when one exists.
    /// </summary>
    private void ErrorRespond(string errorType, string message, string targetScene)
    {
        var debugConsole = GameObject.Find("DebugConsole");
        if (debugConsole != null)
        {
            debugConsole.SendMessage("WriteConsole", errorType + message + targetScene);
        }
    }

    private void SearchButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            return;
        }

        int? userId = null;
        var userName = this.userNameInput.Text;
         
		// Empty text and "0" both become null; int.Parse throws on text that is not a whole
		// number.
		if( this.userIdInput.Text != string.Empty ) {
			int parsedInt = int.Parse( this.userIdInput.Text );
			userId = (parsedInt == 0) ? null : (int?)parsedInt;
		}

		// The form and the current world are saved before the request, so the next Start restores
		// them even if the search fails.
		if (!userId.HasValue) {
			PlayerPrefs.SetString( keyForceLoginID, string.Empty );
		} else {
			PlayerPrefs.SetString( keyForceLoginID, userId.ToString());
		}
		PlayerPrefs.SetString (keyForceLoginName, userName);
		PlayerPrefs.SetInt (keyForceLoginWorldID, _worldId);
		PlayerPrefs.Save ();

		GetForceLoginUser(userId, userName).OnComplete(t =>
        {
            if (t.Error != null)
            {
                return;
            }
            ShowAvailableUsers(t.Result.User);
        });
    }

    private void BackButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            return;
        }
        GameModel.Current.SceneChanger.Change("Title");
    }

    private void LoginButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            return;
        }
        GameModel.Current.StartTask(new Task(LoginCoroutine()));
    }

    /// <summary>
    /// GetUnixTime subtracts this epoch from the UTC form of the given time and drops fractions, so
    /// 90.9 seconds past the epoch gives 90.
    /// </summary>
    private static readonly DateTime unix_epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
    private long GetUnixTime(DateTime targetTime)
    {
        targetTime = targetTime.ToUniversalTime();
        long unixTime = (long)(targetTime - unix_epoch).TotalSeconds;
        return unixTime;
    }

    /// <summary>
    /// Hashes the admin name, the timestamp in decimal and a fixed suffix as UTF-8 with SHA-512,
    /// then writes each of the 64 bytes as two uppercase hex digits, giving 128 characters; byte
    /// 0x0A becomes "0A".
    /// </summary>
    private string GetForceLoginHashString(string adminName,long unixTime)
    {
        var str = adminName + unixTime.ToString() + "FORCE_LOGIN_SALT_PLACEHOLDER";
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        var sha512 = new SHA512Managed();
        byte[] hash = sha512.ComputeHash(bytes);
        var result = new StringBuilder();
        foreach (byte b in hash)
        {
            result.AppendFormat("{0:X2}", b);
        }
        return result.ToString();
    }
    
    /// <summary>
    /// Toggles by login state: logs in with the selected world and user, or logs out when already
    /// logged in.
    /// </summary>
    private IEnumerator LoginCoroutine()
    {
        var game = GameModel.Current;
        if (!game.LoginInfo.IsLogin)
        {
            GameModel.Current.IndicatorController.BeginIndicator();
            loginButton.Text = "Logout";
            
            // The toggle counts as stealth only in its "Selected" state, and ForceLogin receives
            // the inverse.
            bool isStealth = (isStealthButton.StateName == "Selected");
            
            bool hasError = false;
            
            string adminName = null;
            string adminPasswd = null;
            string adminUnixTimeStamp = null;
            string forceLoginHash = null;
            
            if(GameModel.Current.Config.IsStealthLoginEnabled)
            {
                long unixTimeStamp = GetUnixTime(GameModel.Current.Now);
                adminName = adminNameInput.text;
                adminPasswd = adminPasswdInput.Text;
                adminUnixTimeStamp = unixTimeStamp.ToString();
                forceLoginHash = GetForceLoginHashString(adminName,unixTimeStamp);
            }
            
            // The completion callback records whether ForceLogin failed, and hasError is read once
            // the yield resumes.
            yield return game.StartTask(
                game.ForceLogin(_worldId, _loginUserId, !isStealth, adminName, adminPasswd, adminUnixTimeStamp, forceLoginHash)
                    .OnComplete(t => hasError = (t.Error != null)),
                60);

            if (hasError)
            {
                GameModel.Current.IndicatorController.EndIndicator();
                // After a failure, SetUser puts "<id> Login" back in place of the Logout text set
                // above, unless LoginInfo already reports a login.
                if (!game.LoginInfo.IsLogin) SetUser(_loginUserId);
                yield break;
            }

            GameModel.Current.IndicatorController.EndIndicator();
            // On success tutorial users go to the Quest scene and everyone else to City.
            GameModel.Current.SceneChanger.Clear();
            if (GameModel.Current.User.IsTutorial)
            {
                GameModel.Current.SceneChanger.Change("Quest");
            }
            else
            {
                GameModel.Current.SceneChanger.Change("City");
            }
        }
        else
        {
            game.Logout();
            loginButton.Text = "Select User";
        }

        yield return null;
    }
}
