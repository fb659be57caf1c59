/*
 * One row of the recommended-alliance dialog. SetAlliance fills the labels from a
 * RecommendedAlliance, and Start wires the two buttons. The detail button sets the user's reopen
 * flag and changes to the Alliance scene, so RecommendedAllianceController shows the dialog again
 * later. The join button asks for confirmation, may show the user's warning text as a second
 * confirmation, and then calls RequestJoinAlliance with a busy indicator, disabling the button on
 * success. Both handlers read the stored alliance, so SetAlliance must run before either button is
 * tapped.
 */
using UnityEngine;
using FennoRo.Models;
using FennoRo;
using FennoRo.RPC;
using Solleren.IteratorTasks;

public class RecommendedAllianceItemView : MonoBehaviour {
    /// <summary>
    /// クラン名.
    /// </summary>
    [SerializeField]
    SpriteText allianceName;
    /// <summary>
    /// メンバー数.
    /// </summary>
    [SerializeField]
    SpriteText memberCount;
    /// <summary>
    /// クラン概要.
    /// </summary>
    [SerializeField]
    SpriteText description;

    /// <summary>
    /// 参加申請ボタン.
    /// </summary>
	[SerializeField]
	UIButton requestJoinAllianceButton;
    public UIButton RequestJoinAllianceButton {
        get { return requestJoinAllianceButton; }
    }
    /// <summary>
    /// クラン詳細ボタン.
    /// </summary>
	[SerializeField]
	UIButton allianceDetailButton;
    public UIButton AllianceDetailButton {
        get { return allianceDetailButton; }
    }
    /// <summary>
    /// リストのクランモデル.
    /// </summary>
    RecommendedAlliance alliance = null;
	void Start () {
		AllianceDetailButton.SetInputDelegate(OnDetail);
		RequestJoinAllianceButton.SetInputDelegate(OnRequestJoinAlliance);
	}

    /// <summary>
    /// 推奨クランアイテムのセット.
    /// </summary>
    public void SetAlliance(RecommendedAlliance alliance, RecommendedAllianceView view, int index) {
        this.alliance = alliance;
        // This colour tag is prefixed to the three label texts only; the two button captions get
        // plain text.
        var col = "[#24162A]";
		allianceName.Text = col+alliance.Alliance.AllianceName;
		// Member and MaxMember are passed as the first and second format arguments of the
		// localized member-count text.
		memberCount.Text = col+string.Format(TermDefinition.Instance.RecommendedAllianceMemberCount, alliance.Member, alliance.MaxMember); //クラン人数表記
		description.Text = col+alliance.Description;
        allianceDetailButton.Text = TermDefinition.Instance.Detail;
        requestJoinAllianceButton.Text = TermDefinition.Instance.JoinRequest;
        // A row whose alliance has already been requested starts with its join button disabled.
        requestJoinAllianceButton.controlIsEnabled = !alliance.IsJoinRequested;
    }

    /// <summary>
    /// クラン詳細ボタン 表示.
    /// </summary>
    void OnDetail(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            // Set before leaving the scene so that a later RecommendedAllianceController.Start
            // shows the dialog again; Show then clears the flag.
            GameModel.Current.User.IsReopenRecommendedAllianceView = true;	//再表示フラグON
            // The chosen alliance id goes to the next scene through the shared HtmlData model.
            GameModel.Current.HtmlData.SelectAllianceId = alliance.Alliance.AllianceId;
            GameModel.Current.SceneChanger.Change("Alliance"); 	//クランページに遷移
        }
    }

    /// <summary>
    /// クラン参加申請ボタン 表示.
    /// </summary>
    void OnRequestJoinAlliance(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			// Accept continues in OnRequestedAccept; Decline only closes this dialog.
			GameModel.Current.ShowDialog(string.Format(TermDefinition.Instance.ConfirmJoinRequest, alliance.Alliance.AllianceName), //参加申請したいか
				new CommonDialogWindow.ButtonStruct (TermDefinition.Instance.Accept, x=>OnRequestedAccept()),		//ダイアログを表示する
				new CommonDialogWindow.ButtonStruct (TermDefinition.Instance.Decline, f=>OnRequestedDecline()));	//OKボタン cancelボタン
		}
	}

	/// <summary>
	/// 確認ダイアログを表示する.
	/// </summary>
	/// <param name="message">メッセージ.</param>
	/// <param name="accept">OK押下時の処理.</param>
	/// <param name="decline">Cancel押下時の処理.</param>
	void ShowConfirmDialog(string message, System.Action accept, System.Action decline) {
		// Used only for the optional warning step in OnRequestedAccept.
		GameModel.Current.ShowDialog(message,		//メッセージ
			new CommonDialogWindow.ButtonStruct (TermDefinition.Instance.Accept, x=>accept()),		//ダイアログを表示する
			new CommonDialogWindow.ButtonStruct (TermDefinition.Instance.Decline, x=>decline()));	//OKボタン cancelボタン
	}

	/// <summary>
	/// 決定ボタン時の処理.
	/// </summary>
	void OnRequestedAccept() {
		var game = GameModel.Current;
		// Closes the join confirmation before either the warning dialog or the request starts.
		game.CloseDialog();
		System.Action action = () => {
			// When reached through the warning dialog, this closes that dialog before the request
			// is sent.
			game.CloseDialog();

			//参加申請開始
			GameModel.Current.IndicatorController.BeginIndicator();
	        var model = game.User;
	        // The indicator ends in the callback whether or not the request failed. On an error no
	        // dialog appears and the button stays enabled, so the user can try again.
	        model.RequestJoinAlliance(alliance.Alliance.AllianceId)
				.OnComplete(x => {
	                //参加申請終了
	                GameModel.Current.IndicatorController.EndIndicator();
	                if (x.Error == null) {
						game.ShowDialog(TermDefinition.Instance.SentJoinRequest,
							new CommonDialogWindow.ButtonStruct (TermDefinition.Instance.Close, f=>OnRequestedDecline()),
							null);
	                    //ボタン非アクティブ
	                    RequestJoinAllianceButton.controlIsEnabled = false;
	                }
	            });
		};
		// A null or empty warning text skips the extra confirmation and sends the request at once.
		if (!string.IsNullOrEmpty(game.User.RecommendedAllianceWarningText)) {
			//警告文がある場合は確認画面を表示してから実行
			ShowConfirmDialog(game.User.RecommendedAllianceWarningText, action, OnRequestedDecline);
		}
		else {
			//警告文無い場合は直接実行
			action();
		}
	}

    /// <summary>
    /// Cancelボタン時の処理.
    /// </summary>
    void OnRequestedDecline() {
        // Shared by the Decline button of the join confirmation, the warning dialog and the
        // sent-request notice.
        GameModel.Current.CloseDialog();
    }
}
