/*
 * Lists the worlds whose cards can be taken over and lets the player pick the main one. Start
 * loads the masters, then fetches the candidate worlds with the login token and current world id.
 * On success it fills the view, the notice panel and one list item per world, and it fades the
 * scene in whether or not the fetch failed. After the player confirms a choice, the world's id
 * goes into the take-over model, and the scene changes to TakeOverCards when GetSubWorld returns
 * something, else to TakeOverConfirmation.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

// 引き継ぎ元ワールド(全カードを引き継ぐメインワールド)の選択
public class TakeOverWorldController : MonoBehaviour
{
    [SerializeField]
    private TakeOverWorldView view;
    [SerializeField]
    private TakeOverNoticePanelView noticePanel;
    [SerializeField]
    private UIScrollList worldScrollList;
    [SerializeField]
    private GameObject worldListItemPrefab;
    [SerializeField]
    private UIButton backButton;

    void Start()
    {
        var model = GameModel.Current;
        model.SceneChanger.AdjustScreen();
        view.ClearString();
        backButton.Text = TermDefinition.Instance.Back;
        backButton.SetInputDelegate(OnBackButton);
        noticePanel.CloseButton.SetInputDelegate(OnCloseNotice);

        // カードを表示するためのマスタ(ログイン前)を読み込んでから、引き継ぎ元ワールドを取得
        model.StartTask(model.Master.LoadMasters().OnComplete(m =>
            model.TakeOver.GetTakingWorld(model.LoginInfo.LoginToken, model.World.WorldId).OnComplete(t =>
            {
                // On an error no item is added and the notice panel stays as the scene saved it,
                // but the fade-in below still runs.
                if (t.Error == null)
                {
                    view.SetData(model.TakeOver.TakingOverCardNum);
                    noticePanel.SetData(model.TakeOver.TakingOverCardNum);
                    noticePanel.gameObject.SetActiveRecursively(true);
                    foreach (TakingOverWorldInfo info in model.TakeOver.TakingOverWorldInfo)
                    {
                        AddWorld(info);
                    }
                }
                model.SceneChanger.FadeIn();
            })));
    }

    void AddWorld(TakingOverWorldInfo info)
    {
        // Each world gets its own prefab instance. The prefab must carry TakeOverWorldListItem, or
        // item is null and the next line throws.
        var itemObject = (GameObject)Instantiate(worldListItemPrefab);
        var item = itemObject.GetComponent<TakeOverWorldListItem>();
        item.WorldId = info.WorldId;
        item.WorldName.Text = info.WorldName;
        // A world the player has not registered in shows a fixed text instead of a name, and its
        // button is disabled below, so it cannot be chosen. A missing card count shows as empty.
        item.UserName.Text = info.RegistFlg ? info.UserName : TermDefinition.Instance.TakeOverNotPlayWorld;
        item.CardNum.Text = info.CardCount.HasValue ? info.CardCount.ToString() : string.Empty;
        item.SelectionButton.Text = TermDefinition.Instance.TakeOverMainWorld;
        // The whole info travels on the button's Data, which OnSelectWorld casts back to read the
        // id and name.
        item.SelectionButton.Data = info;
        item.SelectionButton.controlIsEnabled = info.RegistFlg;
        item.SelectionButton.SetInputDelegate(OnSelectWorld);
        worldScrollList.AddItem(itemObject);
    }

    void OnSelectWorld(ref POINTER_INFO ptr)
    {
        // Only a tap acts; other pointer events reaching this delegate are ignored, as in the
        // other handlers.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            var info = (TakingOverWorldInfo)ptr.targetObj.Data;
            GameModel.Current.ShowDialog(string.Format(TermDefinition.Instance.TakeOverMainWorldConfirmMessage, info.WorldName),
                new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, f =>
                {
                    GameModel.Current.CloseDialog();
                    var takeOver = GameModel.Current.TakeOver;
                    // Set before the scene change, so the chosen world is in the model whichever
                    // scene comes next.
                    takeOver.SelectWorldId = info.WorldId;
                    GameModel.Current.SceneChanger.Change(takeOver.GetSubWorld() != null ? "TakeOverCards" : "TakeOverConfirmation");
                }),
                new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, f => GameModel.Current.CloseDialog()));
        }
    }

    void OnCloseNotice(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            noticePanel.gameObject.SetActiveRecursively(false);
        }
    }

    void OnBackButton(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Back();
        }
    }
}
