/*
 * Drives the league duel screen. Start ensures league duel data is loaded, fetching it if needed,
 * then binds each view button to a handler. Each handler acts only on RELEASE and changes scene,
 * some first closing the web view and setting shared GameModel state.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using UnityEngine;

// リーグ戦画面：DuelControllerが取得したリーグ情報を表示する（無ければ自ら取得する）
public class LeagueDuelController : EventDrivenBehavior
{
    [SerializeField]
    private LeagueDuelView view;

    void Start()
    {
        // The view is filled only when the fetch ends with no Error; on failure it stays unfilled.
        if (GameModel.Current.Duel.LeagueDuel == null)
        {
            // 他画面から直接来た時はDuelControllerと同じくデュエル情報を取得する
            GameModel.Current.Duel.GetDuel()
                .OnComplete(r =>
                {
                    if (r.Error == null)
                    {
                        view.SetData();
                    }
                });
        }
        else
        {
            view.SetData();
        }

        // The buttons are bound right after the fetch starts, not after it finishes, so they can
        // be pressed before the data is shown.
        view.DuelButton.SetInputDelegate(OnDuelButton);
        view.PlayTableButton.SetInputDelegate(OnPlayTableButton);
        view.DeckButton.SetInputDelegate(OnDeckButton);
        view.ReportButton.SetInputDelegate(OnReportButton);
        view.HelpButton.SetInputDelegate(OnHelpButton);
    }

    private void OnDuelButton(ref POINTER_INFO ptr)
    {
        // Every other event returns early, so the scene changes only once per touch.
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        GameModel.Current.SceneChanger.Change("Duel");
    }

    private void OnPlayTableButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        GameModel.Current.WebViewController.Close();
        GameModel.Current.HtmlData.ShowLeagueDuel = true;
        GameModel.Current.SceneChanger.Change("DuelPlayTable");
    }

    private void OnDeckButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        GameModel.Current.Card.IsDuel = true;
        GameModel.Current.SceneChanger.Change("Deck");
    }

    private void OnReportButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        GameModel.Current.WebViewController.Close();
        // DuelId is cleared before the history scene opens.
        GameModel.Current.HtmlData.DuelId = null;
        GameModel.Current.HtmlData.ShowLeagueDuel = true;
        GameModel.Current.SceneChanger.Change("DuelHistory");
    }

    private void OnHelpButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        GameModel.Current.WebViewController.Close();
        GameModel.Current.OpenPage("/pvp_league/reward");
    }
}
