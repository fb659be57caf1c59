/*
 * Startup controller: caps the frame rate at 30, hooks API logging in the editor or in debug
 * mobile builds, requests a push device token if none is stored, then picks the first scene. A
 * saved IsLogin of "true" with a LoginWorldId key present goes to WorldSelection; anything else
 * goes through ChangeScene, whose default target is ForceLogin, changeable in the inspector.
 */
using FennoRo.Models;
using FennoRo.RPC;
using UnityEngine;

public class InitializeController : MonoBehaviour
{
    [SerializeField]
    private string nextSceneName = "ForceLogin";

    void Awake()
    {
        Application.targetFrameRate = 30;
    }

    // Use this for initialization
    void Start()
    {
        GameModel.Current.SceneChanger.AdjustScreen();
        GameModel.Current.KpiDriver.LogEvent ( "ApplicationStart" );

        // ローカルで実機通信&ご指定端末通信の場合ログ追加
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            var api = GameModel.Current.Api;
            // In the editor API traffic goes to the Unity console; on Android or iPhone only debug
            // builds log, through CustomDebug.
            api.Logger = (log) => Debug.Log(log);
        } else if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Debug.isDebugBuild)
            {
                GameModel.Current.Api.Logger = (msg) => CustomDebug.Log(msg);
            }
        }
        // The token request only runs while LoginInfo.DeviceToken is null, and a failed request
        // leaves it null.
        GameModel.Current.PushNotification.Clear();
        if (GameModel.Current.LoginInfo.DeviceToken == null)
        {
            GameModel.Current.PushNotification.GetDeviceToken().OnComplete(t =>
            {
                if (t.Error == null)
                {
                    Debug.Log("Device Token=" + t.Result);
                    GameModel.Current.LoginInfo.DeviceToken = t.Result;
                }
            });
        }
        if (GameModel.Current.MobageMode)
        {
            GameModel.Current.Mobage.MobageInitialize();
        }
        // Both keys must exist, but the LoginWorldId value itself is not read here.
        if (PlayerPrefs.HasKey("IsLogin") && PlayerPrefs.HasKey("LoginWorldId"))
        {
            string islogin = PlayerPrefs.GetString("IsLogin");
            if (islogin == "true")
            {
                GameModel.Current.SceneChanger.Change("WorldSelection");
            }
            else
            {
                ChangeScene();
            }
        }
        else
        {
            ChangeScene();
        }
    }

    /// <summary>
    /// With the mode flag on, the login-status check picks the scene: its first callback goes to
    /// nextSceneName, and its second goes to a separate login-check scene when LoginToken is empty,
    /// else to nextSceneName. With the flag off it goes straight to nextSceneName.
    /// </summary>
    private void ChangeScene()
    {
        if (GameModel.Current.MobageMode)
        {
            GameModel.Current.Mobage.CheckLoginStatus(
                () => GameModel.Current.SceneChanger.Change(nextSceneName),
                () =>
                {
                    if (string.IsNullOrEmpty(GameModel.Current.LoginInfo.LoginToken))
                    {
                        GameModel.Current.SceneChanger.Change("CheckMobageLogin");
                    }
                    else
                    {
                        GameModel.Current.SceneChanger.Change(nextSceneName);
                    }
                });
        }
        else
        {
            GameModel.Current.SceneChanger.Change(nextSceneName);
        }
    }
}
