/*
 * Drives the footer bar: a scrolling list of scene buttons, fame, KP and CP counters, a world name
 * and clock line, a chat toggle, and a navigation frame over the button for the current quest's
 * target scene. Start builds the scene table, hooks native messages, sets the scroll bounds and
 * then calls SetGame; the model hooks in SubscribeModel push current values at once. The static
 * lastSceneIndex and footerBtnIndex outlive each footer instance, so the next scene's footer
 * restores its scroll position and highlighted button. Update performs the first scroll, keeps the
 * navigation frame in place, holds the last scene's button ACTIVE and refreshes the clock every
 * frame. Scene handlers close any web view, mostly record lastSceneIndex, and change scenes.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using System;
using System.Collections.Generic;
using UnityEngine;
using Models = FennoRo.Models;

public class Footer : GameEventDrivenBehavior
{
	/// <summary>
	/// Footer index of the button Update keeps ACTIVE. It is static, so it survives the footer
	/// being rebuilt on each scene load.
	/// </summary>
	private static int lastSceneIndex = 0;
	/// <summary>
	/// Number of items one press of the prev or next arrow moves the list.
	/// </summary>
	private const int ViewIconNum = 5;

	private const int NORMAL = 0;
	private const int SELECTED = 1;
	/// <summary>
	/// Distance the navigation frame is pulled inward from an arrow's x position when it marks an
	/// item that has scrolled out of view.
	/// </summary>
	private const float navigationScrollBtnOffset = 2f;

	/// <summary>
	/// Index of the last snapped list item. The first Update of a new footer scrolls back to it.
	/// OnTitleButton resets it to 0.
	/// </summary>
	private static int footerBtnIndex { get; set; }

	[SerializeField]
	private SpriteText kpText;

	[SerializeField]
	private SpriteText cpText;

	[SerializeField]
	private SpriteText fameText;

	[SerializeField]
	private SpriteText worldInfoText;

	[SerializeField]
	private UIScrollList menuList;

	[SerializeField]
	private UIButton scrollPrevButton;

	[SerializeField]
	private UIButton scrollNextButton;

	[SerializeField]
	private UIStateToggleBtn chatButton;

	[SerializeField]
	private GameObject chatNewInfo;

	[SerializeField]
	private GameObject navigationFrame;

	private int iconCount;

	/// <summary>
	/// Index of the last snapped item, set in OnListSnapped. The arrows step from it, and
	/// UpdateNavigate uses it to pick which arrow an off-screen target lies behind.
	/// </summary>
	private int currentItemIndex;

	/// <summary>
	/// Web view id of the open chat. 0 means chat is closed, and OpenChat and CloseChat both check
	/// it.
	/// </summary>
	private int urlId;

	private UserModel userModel;

	private UIScrollList scrollList;

	private int scrollCount;

	private int minScrollIndex;

	private int maxScrollIndex;

	/// <summary>
	/// Stays false until the first Update has scrolled to footerBtnIndex.
	/// </summary>
	private bool isScrollToItem;

	private List<SceneObject> scenes;

	/// <summary>
	/// World name cut to fit the info text, computed once in Start.
	/// </summary>
	private string fitWorldName;

	/// <summary>
	/// List item for the quest's target scene. While it is null, the navigation frame stays hidden
	/// and is not moved.
	/// </summary>
	private GameObject navigateBtn;
	private UIListItem navigateItem;

	/// <summary>
	/// Frame size over a visible button (57x57) and over an arrow (44x57).
	/// </summary>
	private Vector2 navigationDefaultBtnSize = new Vector2(57f, 57f);
	private Vector2 navigationScrollBtnSize = new Vector2(44f, 57f);

	/// <summary>
	/// Maps each level name to its localized label, footer index and button handler.
	/// SceneFooterIndex is also used as the scroll list item index, so the order must match the
	/// list. City sets no index and gets the struct default 0.
	/// </summary>
	private void InitFooterSceneInfo()
	{
		var sceneList = new List<SceneObject>();
		sceneList.Add(new SceneObject() { ApplicationLevelName = "City", SceneName = TermDefinition.Instance.City, SceneRelatedFunction = OnCityButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 1, ApplicationLevelName = "Map", SceneName = TermDefinition.Instance.Map, SceneRelatedFunction = OnMapButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 2, ApplicationLevelName = "Deck", SceneName = TermDefinition.Instance.Deck, SceneRelatedFunction = OnDeckButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 3, ApplicationLevelName = "Quest", SceneName = TermDefinition.Instance.Quest, SceneRelatedFunction = OnQuestButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 4, ApplicationLevelName = "Lot", SceneName = TermDefinition.Instance.Lot, SceneRelatedFunction = OnLotButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 5, ApplicationLevelName = "Union", SceneName = TermDefinition.Instance.Union, SceneRelatedFunction = OnUnionButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 6, ApplicationLevelName = "Duel", SceneName = TermDefinition.Instance.Duel, SceneRelatedFunction = OnDuelButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 7, ApplicationLevelName = "Dungeon", SceneName = TermDefinition.Instance.Dungeon, SceneRelatedFunction = OnDungeonButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 8, ApplicationLevelName = "Report", SceneName = TermDefinition.Instance.Report, SceneRelatedFunction = OnReportButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 9, ApplicationLevelName = "Alliance", SceneName = TermDefinition.Instance.Alliance, SceneRelatedFunction = OnAllianceButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 10, ApplicationLevelName = "Mail", SceneName = TermDefinition.Instance.Mail, SceneRelatedFunction = OnMailButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 11, ApplicationLevelName = "Ranking", SceneName = TermDefinition.Instance.Ranking, SceneRelatedFunction = OnRankingButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 12, ApplicationLevelName = "Profile", SceneName = TermDefinition.Instance.Profile, SceneRelatedFunction = OnProfileButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 13, ApplicationLevelName = "Help", SceneName = TermDefinition.Instance.Help, SceneRelatedFunction = OnHelpButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 14, ApplicationLevelName = "Shop", SceneName = TermDefinition.Instance.Shop, SceneRelatedFunction = OnShopButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 15, ApplicationLevelName = "InGameNews", SceneName = TermDefinition.Instance.InGameNews, SceneRelatedFunction = OnInGameNewsButton });
		sceneList.Add(new SceneObject() { SceneFooterIndex = 16, ApplicationLevelName = "Title", SceneName = TermDefinition.Instance.Title, SceneRelatedFunction = OnTitleButton });
		scenes = sceneList;
	}

	/// <summary>
	/// Each handler is hooked and then invoked right away with the current value, so the footer is
	/// filled in without waiting for a change. RaiseUpdateResource reaches UpdateFameText through
	/// ResourceUpdated. The quest call prefers the key quest when there is one.
	/// </summary>
	protected override void SubscribeModel(Models.GameModel.ChildModels model)
	{
		model.City.ResourceUpdated += UpdateFameText;
		model.City.RaiseUpdateResource();
		model.User.UserPointUpdated += OnUserPointUpdated;
		OnUserPointUpdated(model.User.UserPoint);
		model.User.NewOnlineMessageUpdated.Subscribe(CheckChatUpdate);
		CheckChatUpdate(model.User.IsNewOnlineMessage());
		model.User.KeyQuestUpdated += OnKeyQuestUpdated;
		model.User.QuestUpdated += OnQuestUpdated;
		QuestUpdated(model.User.KeyQuest ?? model.User.Quest, model.User.KeyQuest != null);
	}

	protected override void UnsubscribeModel(Models.GameModel.ChildModels model)
	{
		model.City.ResourceUpdated -= UpdateFameText;
		model.User.UserPointUpdated -= OnUserPointUpdated;
		// Clear drops every subscriber of this observable, not only CheckChatUpdate.
		model.User.NewOnlineMessageUpdated.Clear();
		model.User.KeyQuestUpdated -= OnKeyQuestUpdated;
		model.User.QuestUpdated -= OnQuestUpdated;
	}

	private void OnKeyQuestUpdated(Quest q)
	{
		QuestUpdated(q, true);
	}
	private void OnQuestUpdated(Quest q)
	{
		QuestUpdated(q, false);
	}

	/// <summary>
	/// Order matters here: scenes and scrollList must be set before SetGame, because the quest hook
	/// in SubscribeModel reaches GetNavigateBtn, which searches scenes and indexes
	/// scrollList.sceneItems.
	/// </summary>
	private void Start()
	{
		userModel = Models.GameModel.Current.User;

		ISceneChanger changer = GameModel.Current.SceneChanger;
		changer.FadeIn();

		InitFooterSceneInfo();


		Models.GameModel.Current.HookController.MessageReceived += HookReceived;
		this.AddDisposable<Models.INativeHook>(Models.GameModel.Current.HookController, _sender =>
		{
			_sender.MessageReceived -= HookReceived;
		});

		scrollList = menuList.GetComponent<UIScrollList>();
		scrollList.AddItemSnappedDelegate(OnListSnapped);
		scrollCount = scrollList.sceneItems.Length;
		minScrollIndex = 2;
		// With the 17 entries of the scene table, maxScrollIndex = 17 - 5 + 2 = 14, so snapped
		// indices stay within 2..14.
		maxScrollIndex = scrollCount - 5 + 2;
		// The prev arrow stays disabled until OnListSnapped reports an index above minScrollIndex.
		scrollPrevButton.controlIsEnabled = false;

		navigationFrame.SetActiveRecursively(false);

		ResetButtonsState();

		SetGame(Models.GameModel.Current);

		// ボタン用index設定
		var sceneObj = GetSceneObject(Application.loadedLevelName);
		// If the loaded level is not in the table, as with WorldSwitching, lastSceneIndex keeps
		// its value from the previous scene.
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		fitWorldName = this.getFitWorldName();
	}

	private void Update()
	{
		// The first scroll has zero duration with snapping on, so the list jumps straight to the
		// stored position.
		if (isScrollToItem == false)
		{
			scrollList.snap = true;
			scrollList.ScrollToItem(Footer.footerBtnIndex, 0f);
			isScrollToItem = true;
		}
		// The frame is repositioned every frame because scrolling can move the target button or
		// hide it.
		if (navigateBtn != null)
		{
			UpdateNavigate();
		}

		// フッターの選択項目が変わった場合、色が変わるボタンに重なるようにする
		if (scrollList.GetItem(lastSceneIndex) != null)
		{
			var button = ((IUIObject)scrollList.GetItem(lastSceneIndex)).gameObject.GetComponent<UIListItem>();
			// The ACTIVE state is reapplied whenever something else has changed it, so the current
			// scene's button stays highlighted.
			if (button.controlState != UIButton.CONTROL_STATE.ACTIVE)
			{
				button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
			}
		}

		UpdateWorldInfo();
	}

	/// <summary>
	/// Linear search that returns the first match, or null. The nullable return lets callers tell a
	/// missing scene apart from City's index 0.
	/// </summary>
	private SceneObject? GetSceneObject(string sceneName)
	{
		foreach (var scene in scenes)
		{
			if (scene.ApplicationLevelName == sceneName)
			{
				return scene;
			}
		}
		return null;
	}

	private void ResetButtonsState()
	{
		for (int i = 0; i < scrollCount; i++)
		{
			if (scrollList.GetItem(i) != null)
			{
				((IUIObject)scrollList.GetItem(i)).gameObject.GetComponent<UIListItem>().controlIsEnabled = true;
			}
		}
	}

	/// <summary>
	/// Runs the handler for a level name. Unknown names do nothing.
	/// </summary>
	public void MoveScene(string sceneValue)
	{
		Action sceneRelatedFunction = null;
		foreach (var scene in scenes)
		{
			if (sceneValue == scene.ApplicationLevelName)
			{
				sceneRelatedFunction = scene.SceneRelatedFunction;
				break;
			}
		}
		if (sceneRelatedFunction != null)
		{
			sceneRelatedFunction();
		}
	}

	/// <summary>
	/// Returns the localized label for a level name, or an empty string if the name is unknown.
	/// </summary>
	public string GetMoveSceneName(string sceneValue)
	{
		string sceneName = string.Empty;

		foreach (var scene in scenes)
		{
			if (sceneValue == scene.ApplicationLevelName)
			{
				sceneName = scene.SceneName;
				break;
			}
		}

		return sceneName;
	}

	/// <summary>
	/// Passes only when a key quest event arrives while a key quest exists, or a normal quest event
	/// arrives while none does. Normal quest updates are ignored while a key quest is active. A
	/// null quest clears the frame, and a completed quest points at Quest.
	/// </summary>
	private void QuestUpdated(Quest data, bool isKeyQuest)
	{
		if (isKeyQuest && Models.GameModel.Current.User.KeyQuest != null)
		{
		}
		else if (!(!isKeyQuest && Models.GameModel.Current.User.KeyQuest == null))
		{
			return;
		}
		if (data == null)
		{
			SetNavigate(null);
		}
		else if (data.IsComplete)
		{
			SetNavigate("Quest");
		}
		else
		{
			SetNavigate(data.NavigateSceneName);
		}
	}

	/// <summary>
	/// Returns null for a null or unknown scene name. For example, "Dungeon" has footer index 7 and
	/// yields sceneItems[7].
	/// </summary>
	private GameObject GetNavigateBtn(string sceneName)
	{
		if (sceneName == null)
		{
			return null;
		}

		int sceneFooterIndex = -1;
		if (null != scenes)
		{
			SceneObject? sceneObj = GetSceneObject(sceneName);
			sceneFooterIndex = sceneObj != null ? ((SceneObject)sceneObj).SceneFooterIndex : -1;
		}

		if (sceneFooterIndex == -1)
		{
			return null;
		}
		return this.scrollList.sceneItems[sceneFooterIndex];
	}

	private void SetNavigate(string sceneName)
	{
		// The frame is hidden first so that it stays hidden when there is no target;
		// UpdateNavigate shows it again only when a button was found.
		navigationFrame.SetActiveRecursively(false);

		navigateBtn = GetNavigateBtn(sceneName);
		navigateItem = navigateBtn != null ? navigateBtn.GetComponent<UIListItem>() : null;

		UpdateNavigate();
	}

	private void UpdateNavigate()
	{
		if (navigateBtn != null)
		{
			GameObject tmpNavigateBtn = navigateBtn;
			// When the target is visible, the frame sits on it at 57x57, one unit nearer in z.
			// Otherwise it sits over the arrow on the side where the target lies.
			if (tmpNavigateBtn.active)
			{
				navigationFrame.transform.position = new Vector3(tmpNavigateBtn.transform.position.x, tmpNavigateBtn.transform.position.y,
																 tmpNavigateBtn.transform.position.z - 1f);
				navigationFrame.GetComponent<exSpriteBorder>().width = navigationDefaultBtnSize.x;
				navigationFrame.GetComponent<exSpriteBorder>().height = navigationDefaultBtnSize.y;
				navigationFrame.SetActiveRecursively(true);
			}
			else
			{
				// A target index below the current index means the item is reached by scrolling
				// back, so the frame marks the prev arrow.
				if (navigateItem.Index < currentItemIndex)
				{
					navigationFrame.transform.position = new Vector3(scrollPrevButton.transform.position.x + navigationScrollBtnOffset,
																	 scrollPrevButton.transform.position.y,
																	 scrollPrevButton.transform.position.z - 1f);
				}
				else
				{
					navigationFrame.transform.position = new Vector3(scrollNextButton.transform.position.x - navigationScrollBtnOffset,
																	 scrollNextButton.transform.position.y,
																	 scrollNextButton.transform.position.z - 1f);
				}
				navigationFrame.GetComponent<exSpriteBorder>().width = navigationScrollBtnSize.x;
				navigationFrame.GetComponent<exSpriteBorder>().height = navigationScrollBtnSize.y;
				navigationFrame.SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// Disables each arrow at its bound. For example, a snap to 14 with maxScrollIndex 14 disables
	/// next, and a snap to 2 disables prev.
	/// </summary>
	private void OnListSnapped(IUIObject obj)
	{
		UIListItem uiitemTmp = (UIListItem)((IUIObject)obj);
		currentItemIndex = uiitemTmp.Index;
		scrollNextButton.controlIsEnabled = currentItemIndex >= maxScrollIndex ? false : true;
		scrollPrevButton.controlIsEnabled = currentItemIndex <= minScrollIndex ? false : true;

		Footer.footerBtnIndex = scrollList.SnappedItem.Index;
	}

	private void OnScrollPrevButton()
	{
		// Clamped to minScrollIndex. For example, from 9 it goes to 4, and from 5 it would go to
		// 0, which is clamped to 2.
		int destIdx = currentItemIndex - ViewIconNum;
		if (destIdx < minScrollIndex)
		{
			destIdx = minScrollIndex;
		}
		scrollList.ScrollToItem(scrollList.GetItem(destIdx), 1.0f);
	}

	private void OnScrollNextButton()
	{
		// Clamped to maxScrollIndex. For example, from 12 it would go to 17, which is clamped to
		// 14.
		int destIdx = currentItemIndex + ViewIconNum;
		if (destIdx > maxScrollIndex)
		{
			destIdx = maxScrollIndex;
		}
		scrollList.ScrollToItem(scrollList.GetItem(destIdx), 1.0f);
	}

	private void UpdateFameText(ResourceStatus resource)
	{
		if (resource == null)
		{
			return;
		}
		// Casting to int drops fractions, so 12.7 of 50 shows as "12/50".
		fameText.Text = (int)resource.Fame.Current + "/" + (int)resource.Fame.Total;
	}

	private void OnUserPointUpdated(UserPoint userPoint)
	{
		if (userPoint == null)
		{
			return;
		}
		kpText.Text = userPoint.Kp.ToString();
		cpText.Text = userPoint.Cp.ToString();
	}

	private void UpdateWorldInfo()
	{
		// Called every frame, so the clock shows GameModel's Now as month/day and
		// hours:minutes:seconds.
		worldInfoText.Text = fitWorldName + "  " + Models.GameModel.Current.Now.ToString("MM/dd HH:mm:ss");
	}

	/// <summary>
	/// The width budget is the sample string's width plus 2. A name that fits is returned
	/// unchanged. Otherwise characters are removed from the end until the name plus "..." fits.
	/// </summary>
	private string getFitWorldName()
	{
		string name = Models.GameModel.Current.World.WorldName;
		float maxTextWidth = worldInfoText.GetWidth(TermDefinition.Instance.WorldNameMaxLengthSample) + 2;

		if (worldInfoText.GetWidth(name) <= maxTextWidth)
		{
			return name;
		}

		while (worldInfoText.GetWidth(name + "...") > maxTextWidth)
		{
			name = name.Substring(0, name.Length - 1);
		}
		return name + "...";
	}

	private void CheckChatUpdate(bool isNew)
	{
		chatNewInfo.SetActiveRecursively(isNew);
	}

	private void OnChatButton()
	{
		// A toggle result of 0 opens chat and 1 closes it. OpenChat and CloseChat also set the
		// toggle to 1 or 0 themselves, so the button matches when they are called from elsewhere.
		int state = this.chatButton.ToggleState();

		if (state == 0)
		{
			OpenChat();
		}
		else if (state == 1)
		{
			CloseChat();
		}
	}

	public bool IsChatOpen { get; private set; }
	public void OpenChat(string defaultMessage)
	{
		// Does nothing while chat is already open. It opens the web view, hides the new-message
		// badge, calls UpdateOnlineMessageClient and suspends model tasks until CloseChat resumes
		// them.
		if (urlId == 0)
		{
			IsChatOpen = true;
			var url = Models.GameModel.Current.HtmlBaseURL + "/alliance/chat.php?TSSID=" + userModel.TssID;
			if (!string.IsNullOrEmpty(defaultMessage))
			{
				url += "&message=" + defaultMessage;
			}
			chatButton.SetToggleState(1);
			urlId = Models.GameModel.Current.WebViewController.Open(url);
			chatNewInfo.SetActiveRecursively(false);
			userModel.UpdateOnlineMessageClient();
			Models.GameModel.Current.SuspendTasks();
		}
	}
	public void OpenChat()
	{
		this.OpenChat(null);
	}
	public void CloseChat()
	{
		// Only acts while chat is open. It resets urlId to 0 and resumes the tasks OpenChat
		// suspended.
		if (urlId != 0)
		{
			chatButton.SetToggleState(0);
			Models.GameModel.Current.WebViewController.Close(urlId);
			urlId = 0;
			Models.GameModel.Current.ResumeTasks();
			IsChatOpen = false;
		}
	}

	private void HookReceived(string _HookMethodName, string _value)
	{
		// A native "WebViewClose" message for "chat" takes the same path as the toggle, so the
		// urlId and task state do not stay stale.
		if (_HookMethodName == "WebViewClose" && _value == "chat")
		{
			CloseChat();
		}
	}

	/// <summary>
	/// Each handler first calls the parameterless Close on the web view controller and then changes
	/// scene. Deck, Union, Dungeon, Duel and Shop leave lastSceneIndex untouched; Start sets it
	/// again from the loaded level name.
	/// </summary>
	private void OnCityButton()
	{
		GameModel.Current.WebViewController.Close();
		var sceneObj = GetSceneObject("City");

		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("City");
	}

	private void OnMapButton()
	{
		GameModel.Current.WebViewController.Close();
		var sceneObj = GetSceneObject("Map");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		// The map is centred on the current village's tile before it loads.
		var village = Models.GameModel.Current.City.CurrentVillage;
		Models.GameModel.Current.Map.CurrentTilePoint = new Point(village.VillageX, village.VillageY);
		GameModel.Current.SceneChanger.Change("Map");
	}

	private void OnDeckButton()
	{
		GameModel.Current.WebViewController.Close();
		GameModel.Current.SceneChanger.Change("Deck");
	}

	private void OnUnionButton()
	{
		GameModel.Current.WebViewController.Close();
		GameModel.Current.SceneChanger.Change("Union");
	}

	private void OnDungeonButton()
	{
		GameModel.Current.WebViewController.Close();
		GameModel.Current.SceneChanger.Change("Dungeon");
	}

	private void OnDuelButton()
	{
		GameModel.Current.WebViewController.Close();
		GameModel.Current.SceneChanger.Change("Duel");
	}

	private void OnAllianceButton()
	{
		GameModel.Current.WebViewController.Close();
		var sceneObj = GetSceneObject("Alliance");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		// The selected alliance id is cleared before the Alliance scene loads.
		GameModel.Current.HtmlData.SelectAllianceId = null;
		GameModel.Current.SceneChanger.Change("Alliance");
	}

	private void OnLotButton()
	{
		GameModel.Current.WebViewController.Close();
		var sceneObj = GetSceneObject("Lot");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("Lot");
	}

	private void OnMailButton()
	{
		GameModel.Current.WebViewController.Close();
		var sceneObj = GetSceneObject("Mail");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("Mail");
	}

	private void OnReportButton()
	{
		GameModel.Current.WebViewController.Close();

		var sceneObj = GetSceneObject("Report");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("Report");
	}

	private void OnQuestButton()
	{
		GameModel.Current.WebViewController.Close();

		var sceneObj = GetSceneObject("Quest");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("Quest");
	}

	private void OnRankingButton()
	{
		GameModel.Current.WebViewController.Close();

		var sceneObj = GetSceneObject("Ranking");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("Ranking");
	}

	private void OnProfileButton()
	{
		GameModel.Current.WebViewController.Close();

		var sceneObj = GetSceneObject("Profile");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("Profile");
	}

	private void OnHelpButton()
	{
		GameModel.Current.WebViewController.Close();

		var sceneObj = GetSceneObject("Help");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("Help");
	}

	private void OnShopButton()
	{
		GameModel.Current.WebViewController.Close();

		GameModel.Current.SceneChanger.Change("Shop");
	}

	private void OnInGameNewsButton()
	{
		GameModel.Current.WebViewController.Close();

		var sceneObj = GetSceneObject("InGameNews");
		if (sceneObj != null)
		{
			lastSceneIndex = ((SceneObject)sceneObj).SceneFooterIndex;
		}

		GameModel.Current.SceneChanger.Change("InGameNews");
	}

	private void OnTitleButton()
	{
		// Resetting the static index makes the next footer start at the first item. WorldSwitching
		// is not in the scene table, so Start leaves lastSceneIndex unchanged there.
		Footer.footerBtnIndex = 0;
		GameModel.Current.WebViewController.Close();

		GameModel.Current.SceneChanger.Change("WorldSwitching");
	}

	/// <summary>
	/// Opens a URL through the web view controller without touching urlId, so the chat state does
	/// not change. It re-enables every list item and records the given index as the highlighted
	/// button.
	/// </summary>
	private void OpenWeb(string url, int index)
	{
		GameModel.Current.WebViewController.Close();
		ResetButtonsState();

		lastSceneIndex = index;
		GameModel.Current.WebViewController.Open(url);
	}
}
