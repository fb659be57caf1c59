/*
 * Keeps a column of city notification buttons for mail, reports and the key quest, plus the panels
 * and dungeon guide dialog they lead to. SubscribeModel routes new-info and key-quest updates into
 * SetNewMail, SetNewReport and SetNewKeyQuest. These create each button from its prefab on first
 * need, record it in displayedAlertsList, then show or hide it. ShowButton and HideButton flip the
 * recorded Visible flag and call FixButtonsLocation, which lets a visible button move up into the
 * slot of a hidden one. Start, battle-queue changes and app pauses re-run UpdateGuideDialog.
 * Button taps hide the button and change scene.
 */
using UnityEngine;

using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class NewInfoController : GameEventDrivenBehavior {
	[SerializeField]
	private GameObject mailButtonPrefab;
	[SerializeField]
	private GameObject reportButtonPrefab;
	[SerializeField]
	private GameObject questButtonPrefab;
	
    [SerializeField]
    private UIPanelManager panelManager;

    [SerializeField]
    private BattleQueueView battleQueueView;

    /// <summary>
    /// Assigned in Start and used by OnMailButton; SubscribeModel declares its own local of the
    /// same name.
    /// </summary>
    private UserModel user;

	private GameObject mailButton;
	private GameObject reportButton;
	private GameObject keyQuestButton;
	
	private GameObject keyQuestPanel;
	private GameObject keyQuestFinishedPanel;
	private bool _isDungeonGuideVisible = false;

    /// <summary>
    /// Preferred slots, top to bottom: mail, report, key quest. None is Vector3.zero, which
    /// FixButtonsLocation relies on.
    /// </summary>
    static readonly Vector3 mailButtonPos = new Vector3(3, 2, 0);
    static readonly Vector3 reportButtonPos = new Vector3(3, -53, 0);
    static readonly Vector3 keyQuestButtonPos = new Vector3(0, -110, 0);
	
	// 画面に表示されているアラートと、位置を保存しておく必要がある。
	private List<ButtonDetails> displayedAlertsList = new List<ButtonDetails>();

	/// <summary>
	/// Each handler is also called directly with the current value, so the buttons reflect existing
	/// state immediately.
	/// </summary>
	protected override void SubscribeModel(GameModel.ChildModels model) {
        UserModel user = model.User;
        user.NewInfoUpdated.Subscribe(SetNewInfo);
        SetNewInfo(user.NewInfo);
		user.KeyQuestUpdated += SetNewKeyQuest;
		SetNewKeyQuest(user.KeyQuest);
        model.Card.BattleQueue.Updated += BattleQueue_Updated;
	}

    /// <summary>
    /// Refreshes the dungeon guide when the battle queue changes.
    /// </summary>
    void BattleQueue_Updated(QueueUpdateType arg1, IEnumerable<QueueBattle> arg2)
    {
        UpdateGuideDialog();
    }

	protected override void UnsubscribeModel(GameModel.ChildModels model) {
        UserModel user = model.User;
        user.NewInfoUpdated.Clear();
        user.KeyQuestUpdated -= SetNewKeyQuest;
        model.Card.BattleQueue.Updated -= BattleQueue_Updated;
	}

	/// <summary>
	/// The guide check runs before SetGame, so it reads GameModel.Current directly rather than
	/// through the subscription.
	/// </summary>
	void Start () {
		UpdateGuideDialog();

		user = GameModel.Current.User;
		SetGame(GameModel.Current);
	}

    /// <summary>
    /// Only on pausing, and only when no dungeon guide is already up and a dungeon model exists.
    /// DungeonClearDelay runs first, and then the guide is re-evaluated.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (_isDungeonGuideVisible == false && GameModel.Current.Dungeon != null)
            {
                GameModel.Current.Dungeon.DungeonClearDelay();
                UpdateGuideDialog();
            }
        }
    }
    /// <summary>
    /// The enemy counts go to battleQueueView only when that reference is assigned; mail and report
    /// are handled here.
    /// </summary>
    private void SetNewInfo(NewInfoNotification newInfo) {
        SetNewMail(newInfo.Mail, newInfo.Presents);
        SetNewReport(newInfo.Report);
        if (battleQueueView != null)
            battleQueueView.SetNewAlert(
                newInfo.EnemyLeader,
                newInfo.EnemyExecutive,
                newInfo.EnemyMe);
    }

    /// <summary>
    /// Only created buttons enter the list, so layout ignores buttons never instantiated.
    /// </summary>
    private void DisplayAlertsListInsert(ButtonDetails buttonDetails)
    {
        displayedAlertsList.Add(buttonDetails);
    }

    /// <summary>
    /// A null or unregistered button is ignored. Visible is cleared before FixButtonsLocation so
    /// the layout already treats it as hidden.
    /// </summary>
    private void HideButton(GameObject button)
    {
        if (button == null)
            return;

        var btnToHide =
            displayedAlertsList
            .Where(obtn => obtn.Button.Equals(button)).FirstOrDefault();
        if (btnToHide != null)
        {
            btnToHide.Visible = false;
            FixButtonsLocation();
            btnToHide.Button.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Same lookup as HideButton. The layout is fixed before activation so the button appears
    /// already in its final slot.
    /// </summary>
    private void ShowButton(GameObject button)
    {
        if (button == null)
            return;
        var btnToShow =
            displayedAlertsList
            .Where(obtn => obtn.Button.Equals(button)).FirstOrDefault();

        if (btnToShow != null)
        {
            btnToShow.Visible = true;
            FixButtonsLocation();
            btnToShow.Button.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Walks buttons by SortOrder. prevLocation holds the slot of the hidden button just before the
    /// current one, with Vector3.zero meaning no pending slot. A visible button takes that slot's
    /// y, or its own if none is pending. Example with mail hidden and report and key quest visible:
    /// mail leaves (3,2) pending, report moves to y 2, and key quest stays at -110. With mail and
    /// report both hidden, key quest moves to y -53, the last hidden slot. Nothing is moved when no
    /// button is visible.
    /// </summary>
    private void FixButtonsLocation()
    {
        int currentUIOffset = 2;

        if (displayedAlertsList.Where(btn => btn.Visible).Count() > 0)
        {
            Vector3 prevLocation = Vector3.zero;
            foreach (ButtonDetails button in displayedAlertsList.OrderBy(t => t.SortOrder).ToList())
            {
                if (prevLocation == Vector3.zero)
                    prevLocation = button.PreferredLocation;

                if (button.Visible)
                {
                    button.Button.transform.localPosition = new Vector3(button.PreferredLocation.x, prevLocation.y, button.PreferredLocation.z);
                    currentUIOffset -= button.Height;
                    prevLocation = Vector3.zero;
                }
                else
                {
                    prevLocation = button.PreferredLocation;
                }
            }
        }
    }
	
	/// <summary>
	/// Works only in the "City" scene. The panel is loaded from Resources once, cached, and
	/// parented under panelManager. It is brought in and refreshed on each call.
	/// </summary>
	private void ShowKeyQuestPanel() {
		if (Application.loadedLevelName != "City")
			return;

		if (!keyQuestPanel) {
			var prefab = Resources.Load("Tutorial/Prefabs/KeyQuestPanel");
			keyQuestPanel = Instantiate(prefab) as GameObject;
			keyQuestPanel.transform.parent = panelManager.transform;
			keyQuestPanel.transform.localPosition = new Vector3(0f, 17f, -9f);
		}

		panelManager.BringIn(
			keyQuestPanel.GetComponent<UIBistateInteractivePanel>());

		var cp = keyQuestPanel.GetComponent<KeyQuestPanel>();
		cp.UpdateKeyQuestPanel();
	}
	
	/// <summary>
	/// Also limited to "City" and created once. It is shown only when the user has key-quest data.
	/// </summary>
	private void ShowKeyQuestFinishedPanel() {
		if (Application.loadedLevelName != "City")
			return;

		if (!keyQuestFinishedPanel) {
			var prefab = Resources.Load("Tutorial/Prefabs/KeyQuestFinishedPanel");
			keyQuestFinishedPanel = Instantiate(prefab) as GameObject;
			keyQuestFinishedPanel.transform.parent = panelManager.transform;
			keyQuestFinishedPanel.transform.localPosition = new Vector3(0f, 17f, -9.5f);
		}

		if (GameModel.Current.User.KeyQuest != null) {
			panelManager.BringIn(
				keyQuestFinishedPanel.GetComponent<UIBistateInteractivePanel>());
			
			var cp = keyQuestFinishedPanel.GetComponent<KeyQuestFinishedPanel>();
			cp.UpdateKeyQuestFinishedPanel();
		}
	}
	
	/// <summary>
	/// Skipped when no quest prefab is assigned, or while the chat footer found by the name
	/// "Footer(Clone)" reports chat open.
	/// </summary>
	private void UpdateGuideDialog() {
		if (questButtonPrefab == null)
			return;

		// HomeViewModel のOnFacebookButtonのようにチャット画面のFooterの取得で暫定対応
		var element = GameObject.Find("Footer(Clone)");
        Footer footer= element != null ? element.GetComponent<Footer>() : null;
		if(footer != null && footer.IsChatOpen) return;

		if (GameModel.Current.Dungeon.IsDungeonNotAccept()) {
           // WebGL対策でダンジョンガイドの場合は自身でUnityオブジェクトを生成して対応
           // WebGLの場合WebView(UI.CSSで記述している場合)とUnityの操作感の差異が出てしまう為
           _isDungeonGuideVisible = true;
           GameModel.Current.ShowDialog(
               TermDefinition.Instance.GuideAcceptDungeon,
               new CommonDialogWindow.ButtonStruct(
                   string.Format(TermDefinition.Instance.GoTo, TermDefinition.Instance.Dungeon),
                   (string f) =>
                   {
                       GameModel.Current.SceneChanger.Change("Dungeon");
                       GameModel.Current.CloseDialog();
                       _isDungeonGuideVisible = false;
                   },
                   null
               ),
               new CommonDialogWindow.ButtonStruct(
                   TermDefinition.Instance.Close,
                   (string f) =>
                   {
                       GameModel.Current.CloseDialog();
                       _isDungeonGuideVisible = false;
                   },
                   null
               )
           );
		}
	}

	/// <summary>
	/// The button is hidden only when mail and presents are both zero or less. For example, 0 mail
	/// and 2 presents shows the button labelled "0" with the present icon on.
	/// </summary>
	private void SetNewMail(int mailNum, int presentNum) {
        if (mailButtonPrefab == null)
            return;
        if (mailNum <= 0 && presentNum <= 0)
        {
            HideButton(mailButton);
            return;
        }
		
		if (!mailButton) {
			mailButton = (GameObject)Instantiate(mailButtonPrefab);
			mailButton.transform.parent = transform;
			mailButton.transform.localPosition = mailButtonPos;
			mailButton.GetComponent<UIButton>().SetInputDelegate(OnMailButton);

            // Height 55 and SortOrder 1 put mail first in the layout.
            DisplayAlertsListInsert(new ButtonDetails(mailButton, mailButtonPos, 55, 1));
		}
		
        ShowButton(mailButton);

		var label = mailButton.GetComponentInChildren<SpriteText>();
		label.Text = mailNum.ToString();

        // The present icon is hidden exactly when presentNum <= 0.
        mailButton.transform.FindChild("PresentIcon").GetComponent<SimpleSprite>().Hide((presentNum <= 0));
	}

	/// <summary>
	/// Same pattern as SetNewMail, with a single count. It is hidden at zero or below.
	/// </summary>
	private void SetNewReport(int num) {
        if (reportButtonPrefab == null)
            return;

		if (num <= 0) {
			HideButton(reportButton);
			return;
		}
		
		if (!reportButton) {
			reportButton = (GameObject)Instantiate(reportButtonPrefab);
			reportButton.transform.parent = transform;
			reportButton.transform.localPosition = reportButtonPos;
			reportButton.GetComponent<UIButton>().SetInputDelegate(OnReportButton);
            DisplayAlertsListInsert(new ButtonDetails(reportButton, reportButtonPos, 57, 2));
		}

        ShowButton(reportButton);

		var label = reportButton.GetComponentInChildren<SpriteText>();
		label.Text = num.ToString();
	}

	/// <summary>
	/// Reads the key quest from GameModel.Current.User rather than the quest argument. The button
	/// is created whenever the prefab exists, even if it is then hidden.
	/// </summary>
	private void SetNewKeyQuest(Quest quest) {
        if (questButtonPrefab == null)
            return;
		if (!keyQuestButton) {
			keyQuestButton = (GameObject)Instantiate(questButtonPrefab);
			keyQuestButton.transform.parent = transform;
			keyQuestButton.transform.localPosition = keyQuestButtonPos;
			keyQuestButton.GetComponent<UIButton>().SetInputDelegate(OnKeyQuestButton);
            DisplayAlertsListInsert(new ButtonDetails(keyQuestButton, keyQuestButtonPos, 57, 4));
		}
		
        if (GameModel.Current.User.KeyQuest == null || GameModel.Current.User.KeyQuest.KeyQuest == null)
        {
            HideButton(keyQuestButton);
        }
        else
        {
            ShowButton(keyQuestButton);

            // Auto-opens the finished panel once, only for a completed quest outside the tutorial.
            // It is skipped if that panel is already active.
            if (GameModel.Current.User.KeyQuest.IsComplete && !GameModel.Current.User.IsTutorial && !GameModel.Current.User.IsKeyQuestDialogShowed)
            {
                if ((keyQuestFinishedPanel == null || !keyQuestFinishedPanel.active))
                {
                    // The flag is set before showing, so later key-quest updates do not reopen the
                    // panel.
                    GameModel.Current.User.IsKeyQuestDialogShowed = true;
                    ShowKeyQuestFinishedPanel();
                }
            }
		}
	}

	/// <summary>
	/// Hides the button and clears mail info before closing the web view and switching to the Mail
	/// scene.
	/// </summary>
	private void OnMailButton(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            // ボタンを隠す
			HideButton(mailButton);
			user.ClearMailInfo();

			GameModel.Current.WebViewController.Close();
			GameModel.Current.SceneChanger.Change("Mail");
		}
	}

	private void OnReportButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            HideButton(reportButton);
            GameModel.Current.WebViewController.Close();
            GameModel.Current.SceneChanger.Change("Report");
		}
	}
	
	/// <summary>
	/// Stores the tab id in HtmlData before switching scenes, so the value is in place when
	/// UnitManager loads.
	/// </summary>
	private void OnAlertButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            GameModel.Current.WebViewController.Close();
            GameModel.Current.HtmlData.TabIdByUnitManager = "defence";
            GameModel.Current.SceneChanger.Change("UnitManager");
		}
	}
	
	/// <summary>
	/// An incomplete quest opens the progress panel and a complete one opens the finished panel.
	/// When the inner KeyQuest is null, nothing opens.
	/// </summary>
	private void OnKeyQuestButton(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			if (GameModel.Current.User.KeyQuest.KeyQuest != null &&
				!GameModel.Current.User.KeyQuest.IsComplete) {
				ShowKeyQuestPanel();
			} else if (
				GameModel.Current.User.KeyQuest.KeyQuest != null &&
				GameModel.Current.User.KeyQuest.IsComplete) {
				ShowKeyQuestFinishedPanel();
			}
		}
	}
}

/// <summary>
/// Layout record for one notification button. It starts not Visible, so a newly registered button
/// counts as hidden until ShowButton runs.
/// </summary>
public class ButtonDetails
{
    public ButtonDetails(GameObject button, Vector3 loc, int height, int sortOrder)
    {
        Button = button;
        PreferredLocation = loc;
        Visible = false;
        Height = height;
        SortOrder = sortOrder;
    }

    public GameObject Button { get; set; }
    public Vector3 PreferredLocation { get; set; }
    public bool Visible { get; set; }
    public int Height { get; set; }
    public int SortOrder { get; set; }

}
