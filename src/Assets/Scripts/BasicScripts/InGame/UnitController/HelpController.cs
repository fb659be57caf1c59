/*
 * Opens a help page in the web view on Start and spawns the reload prefab each time the game model
 * raises Errored.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;

public class HelpController : EventDrivenBehavior
{
    [SerializeField] private GameObject reloadPrefab = null;

    protected override void OnDestroy()
    {
        this.reloadPrefab = null;
        base.OnDestroy();
    }
    
    private void Start()
    {
        GameModel.Current.Errored += ErrorResponsed;
        // The unsubscription runs from OnDestroy, so the handler does not outlive this object.
        AddDisposable(GameModel.Current, x => x.Errored -= ErrorResponsed);
        GameModel.Current.WebViewController.Close();
        string url = string.Empty;
        // A pending TargetHelpURL is used once and then cleared; otherwise the default help URL is
        // built from the base URL and the user's TssID.
        if (string.IsNullOrEmpty(GameModel.Current.TargetHelpURL))
        {
			url = GameModel.Current.HtmlBaseURL + "/help/?TSSID=" + GameModel.Current.User.TssID;
        }
        else
        {
            url = GameModel.Current.TargetHelpURL;
            GameModel.Current.TargetHelpURL = null;
        }
        GameModel.Current.WebViewController.Open(url);   
    }
    
    private void ErrorResponsed ()
    {
        Instantiate(this.reloadPrefab);
    } 
}
