/*
 * Dialog panel that lists up to four recommended alliances and offers a join-all button and a
 * close button. Awake dismisses the panel, so it stays hidden until RecommendedAllianceController
 * brings it in. Start sets the texts, builds one RecommendedAllianceItemView row for each alliance
 * in the user's list and wires the buttons. Join-all asks for confirmation, calls
 * RequestJoinAllianceAll and destroys the dialog on success. The close button also sets
 * IsNotCheckRecommendedAlliance, which stops the controller from opening the dialog automatically.
 */
using UnityEngine;
using System.Linq;
using FennoRo.Models;
using FennoRo;
using System.Collections.Generic;
using Solleren.IteratorTasks;
using FennoRo.RPC;

/// <summary>
/// 推奨クランダイアログ クラスのビュー.
/// </summary>
public class RecommendedAllianceView : MonoBehaviour {

    /// <summary>
    /// 最大推奨クラン数
    /// </summary>
    /// <description>
    /// 注意: View レイアウト変更時には見直すこと
    /// </description>
    const int MaxRecommendedAlliance = 4;

    private List<RecommendedAllianceItemView> itemList = new List<RecommendedAllianceItemView>();
    public List<RecommendedAllianceItemView> ItemList {
        get { return itemList; }
    }


    /// <summary>
    /// 推奨クランのヘッダー部分.
    /// </summary>
    [SerializeField]
    SpriteText header;

    /// <summary>
    /// 推奨クランのコメント部分.
    /// </summary>
    [SerializeField]
    SpriteText comment;

    /// <summary>
    /// クラン参加申請ボタン.
    /// </summary>
    [SerializeField]
    UIButton requestAllButton;

    /// <summary>
    /// 閉じるボタン.
    /// </summary>
    [SerializeField]
    UIButton closeButton;

    void Awake() {
        // Hides the panel as soon as the prefab is instantiated, before the controller's BringIn
        // shows it.
        GetComponent<UIPanel>().Dismiss();
    }

    /// グローバル初期化.
    void Start() {
        header.Text = TermDefinition.Instance.RecommendedAlliance;
        comment.Text = TermDefinition.Instance.RecommendedAllianceComment;
		requestAllButton.Text = TermDefinition.Instance.JoinRequestAll;

		var list = GameModel.Current.User.RecommendedAllianceList;
        if (list != null && list.Count > 0) {
            // A null or empty list leaves the dialog with no rows, but the buttons are still
            // wired.
            CreateList(list);
        }
		
		requestAllButton.SetInputDelegate(OnJoinRequestAllButton);
		closeButton.SetInputDelegate(OnCloseButton);
    }

    /// <summary>
    /// 推奨クランアイテムを生成する
    /// </summary>
    public void CreateList(List<RecommendedAlliance> alliances) {
        // The same component as this, handed to each row.
        var view = this.gameObject.GetComponent<RecommendedAllianceView>();
        // Rows start at local (62, 74) and each step 46 units down, so the fourth row sits at y =
        // 74 - 3 * 46 = -64.
        var initPos = new Vector3(62, 74, -0.2f);
        var pos = initPos;
        //最低限数か最大数のクラン数文推奨クランアイテムを作成する
        for (var i = 0; i < Mathf.Min(alliances.Count, MaxRecommendedAlliance); ++i) {
            // Alliances past MaxRecommendedAlliance get no row, but the check in
            // OnJoinRequestAllButton still looks at the whole list.
            var prefab = Resources.Load("City/Prefabs/RecommendedAllianceItem");
            var obj = Instantiate(prefab) as GameObject;

            obj.transform.parent = this.transform;
            obj.transform.localPosition = pos;
            pos.y -= 46f;
            // Row i receives alliances[i], so rows appear in list order.
            obj.GetComponent<RecommendedAllianceItemView>().SetAlliance(alliances[i], view, i);
        }
    }

    /// <summary>
    /// クラン全参加ボタン.
    /// </summary>
    void OnJoinRequestAllButton(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            // Reads the list without a null check. If every alliance is already requested, a
            // notice is shown instead, and closing it destroys the dialog.
            if (GameModel.Current.User.RecommendedAllianceList.Any(x => !x.IsJoinRequested)) {
                //未申請のクランがある場合
                GameModel.Current.ShowDialog(TermDefinition.Instance.ConfirmJoinRequestAll, //全参加申請したい
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept, f => { OnJoinRequestAccepted(); GameModel.Current.CloseDialog(); }), //ダイアログを表示する
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline, f => GameModel.Current.CloseDialog()));  //OKボタン cancelボタン
            }
            else {
                //前述の状態を経ないと表示状態と違いが発生行為のみ実行できるため出来ないと思われるが安全のための処理追加
                GameModel.Current.ShowDialog(TermDefinition.Instance.RecommendedAllianceNotFound, //申請できるクランが存在しない場合
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, f => { GameModel.Current.CloseDialog(); Close(); }), //ダイアログを表示する
                    null);  //OKボタン cancelボタン
            }
        }
    }

    /// <summary>
    /// クラン全参加許可処理.
    /// </summary>
    void OnJoinRequestAccepted() {
        //参加申請開始
        GameModel.Current.IndicatorController.BeginIndicator();
        // On success the Close button of the notice also destroys this view. On an error only the
        // indicator ends and the dialog stays open.
        GameModel.Current.User.RequestJoinAllianceAll().OnComplete(x => {
            //参加申請終了
            GameModel.Current.IndicatorController.EndIndicator();
            if (x.Error == null) {
                GameModel.Current.ShowDialog(TermDefinition.Instance.SentJoinRequest,
                    new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, f => { GameModel.Current.CloseDialog(); Close(); }),
                    null);
            }
        });
    }

    void OnJoinRequestDeclined() {
        GameModel.Current.CloseDialog();
    }

    /// <summary>
    /// 閉じるボタン.
    /// </summary>
    void OnCloseButton(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            // Only this button sets the flag, so leaving through join-all or through a row's
            // detail button does not stop the automatic showing.
            GameModel.Current.User.IsNotCheckRecommendedAlliance = true;  //チェックしたフラグON
            Close();
        }
    }

    public void Close() {
        //ダイアログ削除
        if (this.gameObject != null) {
            // Destroying this root object also removes every row instantiated under it.
            Destroy(this.gameObject);
        }
    }
}
