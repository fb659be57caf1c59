/*
 * Runs the duel menu screen. Start shows the loading indicator, requests duel data, gives a
 * successful result to the view and binds each view button to a handler. Each handler acts only on
 * pointer release. It then changes scene, opens a page or shows a notice. Several handlers first
 * close the web view and set fields of the shared HTML data.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;
using FennoRo.RPC;

public class DuelController : EventDrivenBehavior
{
    [SerializeField]
    private DuelView view;

    void Start()
    {
        GameModel.Current.IndicatorController.BeginIndicator();
        // The view is filled only when the result has no error. The buttons below are bound right
        // after the request is made, not inside this callback.
        GameModel.Current.Duel.GetDuel()
            .OnComplete(r =>
            {
                if (r.Error == null)
                {

                    view.SetData(r.Result);
                }
            });

        view.LeagueDuelButton.SetInputDelegate(OnLeagueDuelButton);
        view.PlayTableButton.SetInputDelegate(OnPlayTableButton);
        view.DeckButton.SetInputDelegate(OnDeckButton);
        view.ReportButton.SetInputDelegate(OnReportButton);
        view.RankingButton.SetInputDelegate(OnRankingButton);
        view.HelpButton.SetInputDelegate(OnHelpButton);
        view.LimitedTimeDuelButton.SetInputDelegate(OnLimitedTimeDuelNoticeButton);
    }

    private void OnLeagueDuelButton(ref POINTER_INFO ptr)
    {
        // Only release counts, so a tap acts once; every other pointer event returns here.
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        // A null LeagueDuel keeps the player on this screen with an OK dialog instead of opening
        // the league scene.
        if (GameModel.Current.Duel.LeagueDuel != null)
        {
            GameModel.Current.SceneChanger.Change("LeagueDuel");
        }
        else
        {
            GameModel.Current.Dialog.ShowOkDialog(TermDefinition.Instance.LeagueDuelDontEntered);
        }
    }

    private void OnPlayTableButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        GameModel.Current.WebViewController.Close();
        // 予選会の告知によるメール作成を防ぐ為.
        GameModel.Current.HtmlData.ShowLeagueDuel = null;
        GameModel.Current.SceneChanger.Change("DuelPlayTable");
    }

    private void OnDeckButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        // Set before the scene change, so the Deck scene starts with duel mode already on.
        GameModel.Current.Card.IsDuel = true;
        GameModel.Current.SceneChanger.Change("Deck");
    }

    private void OnReportButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;
        GameModel.Current.WebViewController.Close();
        // Cleared before the switch so that a duel id left by an earlier screen does not carry
        // into DuelHistory.
        GameModel.Current.HtmlData.DuelId = null;
        // 予選会の告知によるメール作成を防ぐ為.
        GameModel.Current.HtmlData.ShowLeagueDuel = null;
        GameModel.Current.SceneChanger.Change("DuelHistory");
    }

    private void OnRankingButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        // The duel ranking flag is set before the switch, so it is in place when the Ranking scene
        // starts.
        GameModel.Current.HtmlData.ShowRankingDuel = true;
        GameModel.Current.WebViewController.Close();
        GameModel.Current.SceneChanger.Change("Ranking");
    }

    private void OnHelpButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;
        GameModel.Current.WebViewController.Close();
        // Opens the reward page path through the game model instead of changing scene.
        GameModel.Current.OpenPage("/pvp/reward");
    }

    private void OnLimitedTimeDuelNoticeButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        view.ShowLimitedTimeDuelNoticePage();
    }
}
