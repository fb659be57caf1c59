/*
 * Start readies the screen, the labels, the tap handler, the title BGM and the fade-in. A tap on
 * start runs the login task, and the scene moves on only when that task succeeds.
 */
using FennoRo.Models;
using UnityEngine;

/// <summary>
/// タイトル画面。保存されたログイントークンでゲームにログインし、
/// サーバーから返ったトークン・アクティベート状態・初回オーナーIDを保存してワールド選択へ進む。
/// </summary>
public class TitleController : MonoBehaviour
{
    [SerializeField] private UIButton startButton;
    [SerializeField] private SpriteText copyrightText;

    void Start()
    {
        GameModel.Current.SceneChanger.AdjustScreen();

        startButton.Text = TermDefinition.Instance.Start;
        copyrightText.Text = TermDefinition.Instance.Copyright;
        startButton.SetInputDelegate(OnGameStart);

        SoundController.PlayTitleBgm();
        GameModel.Current.SceneChanger.FadeIn();
    }

    void OnGameStart(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            var model = GameModel.Current;
            // Base URLs are reset on every tap, before the login request is built.
            model.ResetHtmlAndAPIBaseURL();
            // True only in Mobage mode with a Mobage user id present. Mobage mode without a user
            // id logs in as a non-Mobage session.
            var isMobageSession = model.MobageMode && model.Mobage.HasMobageUserID;
            model.StartTask(model.Login(model.LoginInfo.LoginToken, isMobageSession).OnComplete(t =>
            {
                if (t.Error != null)
                {
                    // On error nothing is stored and the scene stays, so the start button can be
                    // tapped again.
                    return;
                }
                var response = t.Result;
                model.LoginInfo.LoginToken = response.LoginToken;
                model.LoginInfo.IsActivated = response.IsActivated;
                model.LoginInfo.FirstOwnerID = response.FirstOwnerId;
                // Only the first owner id and the activation flag are written to PlayerPrefs here,
                // the flag as 1 or 0. Save flushes them before the scene changes.
                PlayerPrefs.SetString("FirstOwnerId", response.FirstOwnerId);
                PlayerPrefs.SetInt("IsActivated", response.IsActivated ? 1 : 0);
                PlayerPrefs.Save();
                model.SceneChanger.Change("WorldSelection");
            }));
        }
    }
}
