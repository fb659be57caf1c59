/*
 * Start hooks GameModel's Errored event and registers its unhooking as a disposable. It then
 * closes the web view and reopens it on the profile URL. Each error instantiates the reload
 * prefab.
 */
using FennoRo.Models;
using FennoRo.Infrastructure;
using UnityEngine;

// The Profile and ProfileForMap scenes: the player's profile page, or that of the player HtmlData.ProfileId names.
public class ProfileController : EventDrivenBehavior
{
    [SerializeField]
    GameObject reloadPrefab;

    void Start()
    {
        GameModel.Current.Errored += this.ErrorResponsed;

        this.AddDisposable(GameModel.Current, (x) => x.Errored -= this.ErrorResponsed);
        UserModel user = GameModel.Current.User;
        GameModel.Current.WebViewController.Close();

        string paramater = string.Empty;
        if (GameModel.Current.HtmlData.ProfileId != null)
        {
            paramater = "&id=" + GameModel.Current.HtmlData.ProfileId;
        }
        // Cleared after reading, so id 42 adds "&id=42" to this one URL only. A later visit
        // without a new id gets no id parameter.
        GameModel.Current.HtmlData.ProfileId = null;
        string url = GameModel.Current.HtmlBaseURL + "/profile/index.php?TSSID=" + user.TssID + paramater;

        GameModel.Current.WebViewController.Open(url);
    }

    void ErrorResponsed()
    {
        Instantiate(reloadPrefab);
    }
}
