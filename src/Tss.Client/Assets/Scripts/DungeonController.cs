/*
 * Drives the dungeon screen: once the charge-item and small master data have loaded, it sets up
 * the time-reduction button, fetches the dungeon list from the server and lays out one item view
 * per dungeon, then polls for hunt reports and shows them one at a time. Battle-queue updates and
 * dispatch completions from the game model reload the list, refresh the reduce-time button's
 * enabled state and update the hunt-unit counts. The reduce-time flow checks CP and remaining
 * queue times, shows a confirm dialog with per-dungeon estimates, then compares remaining times
 * before and after the request in a result dialog. Tutorial pointers for the dungeon-entry key
 * quest go out through DungeonEntryTutorialChanged, and the tutorial-completed dialogs wait for
 * the report panel flag to clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Solleren.IteratorTasks;
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using FennoRo.ViewModels;
using FennoRo.Constant;

public class DungeonController : GameEventDrivenBehavior
{
	/// <summary>
	/// Resources paths for the two panels that ShowTroopPanel and ShowHuntPanel create on first use
	/// and then reuse.
	/// </summary>
	const string UnitPanelPath = "Dungeon/Prefabs/DungeonUnitSelectionPanel";
	const string HuntTimePanelPath = "Dungeon/Prefabs/HuntTimeSelectionPanel";
	
	[SerializeField]
	DungeonView dungeonView;
	
	[SerializeField]
	GameObject dungeonItemPrefab;
	
	[SerializeField]
	private CommonUIButton reduceTimeButton;
	
	/// <summary>
	/// Item views built by Init; DestroyView destroys and clears them before each rebuild, so their
	/// indices match the dungeon list passed to Init.
	/// </summary>
	readonly List<DungeonItemView> items = new List<DungeonItemView>();
		
	/// <summary>
	/// True while a report dialog is open; CheckReports opens the next report only when it is
	/// false, and OnDialogNext and OnDialogClose reset it.
	/// </summary>
	bool showReport = false;
	
	/// <summary>
	/// Created on first use by the Show methods and destroyed in OnDisable.
	/// </summary>
	GameObject huntTimePanel;
	GameObject unitPanel;
	
	/// <summary>
	/// Both masters stay null until StartAsync's callbacks run, and OnReduceTimeButton ignores taps
	/// while _reduceTimeMaster is null.
	/// </summary>
	FennoRo.RPC.ChargeItemMaster _reduceTimeChargeItemMaster;
	FennoRo.RPC.ReduceTimeDungeonHuntMaster _reduceTimeMaster;
	
	/// <summary>
	/// Each report panel kind is instantiated once and reused; reportDialog points at whichever one
	/// is currently shown.
	/// </summary>
	GameObject goalReportObj;
	GameObject normalReportObj;
	UIPanel reportDialog;
	#region チュートリアル
	
	/// <summary>
	/// Raised with a tutorial entry and the world position to show it at; CheckTutorialDungeonEntry
	/// waits until a handler is attached.
	/// </summary>
	public event Action<Tutorial, Vector3> DungeonEntryTutorialChanged;
	
	/// <summary>
	/// Position of the first dungeon item, stored by CheckTutorialDungeonEntry and used by
	/// UpdateTutorial as the pointer anchor.
	/// </summary>
	Vector3 ButtonPos;
	
	/// <summary>
	/// Lets CheckTutorialDungeonEntry run its body only once, although Init starts it again on
	/// every rebuild.
	/// </summary>
	bool isCreated = false;
	
	/// <summary>
	/// Set while the dungeon-entry quest is active and cleared when a report dialog is dismissed;
	/// _UpdateDungeonTutorialCompleted waits until it is false.
	/// </summary>
	bool _isShowReportPanel = false;
	
	#endregion
	
	protected override void SubscribeModel(GameModel.ChildModels model)
	{

		model.Card.BattleQueue.Updated += OnBattleQueueUpdated;
		model.Dungeon.DispatchCompleted += OnDispatchCompleted;
	}

	protected override void UnsubscribeModel(GameModel.ChildModels model)
	{

		model.Card.BattleQueue.Updated -= OnBattleQueueUpdated;
		model.Dungeon.DispatchCompleted -= OnDispatchCompleted;
	}

	void Start()
	{
		SetGame(GameModel.Current);
		StartAsync();
	}
	
	/// <summary>
	/// Chains the two master loads: charge items first so the button can be configured, then the
	/// small masters needed by the reduce-time checks, and only after both does it load dungeons
	/// and start report polling.
	/// </summary>
	void StartAsync()
	{
		var model = GameModel.Current;
		var master = model.Master;
		
		master
			.AwaitChargeItems()
			.OnComplete((Task t1) =>
			{
				// チャージアイテム取得
				_reduceTimeChargeItemMaster = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_REDUCE_TIME_OF_DUNGEON);
				
				// UI初期化
				InitializeMasterData();
				
				// Nested inside the first callback so that LoadData and CheckReports run only
				// after both master sets are available.
				master
					.AwaitSmallMasters()
					.OnComplete((Task t2) =>
					{
						// マスタデータ取得
						_reduceTimeMaster = GameModel.Current.Master.SmallMasters.Data.ReduceTimeDungeonHuntMaster;
						
						// チュートリアル
						if(GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry))
						{
							// Holds back the tutorial-completed dialogs until a report dialog has
							// been dismissed.
							_isShowReportPanel = true;
							GameModel.Current.User.SetTutorialCompletedCallback(UpdateDungeonTutorialCompleted);
						}
						
						LoadData();
						StartCoroutine(CheckReports());
					});
			});
	}
	
	/// <summary>
	/// The button is shown only when the charge item exists and is on sale, and then enabled only
	/// if some dungeon queue is running; OnBattleQueueUpdated keeps that enabled state current.
	/// </summary>
	private void InitializeMasterData()
	{
		// マスタデータが取得できなければ非表示
		if(_reduceTimeChargeItemMaster == null)
		{
			reduceTimeButton.Hide(true);
		}
		else
		{
			// 販売中フラグを確認 
			if(!_reduceTimeChargeItemMaster.IsSold)
			{
				// 非表示
				reduceTimeButton.Hide(true);
			}
			else
			{
				// 表示
				reduceTimeButton.Hide(false);
				// ボタン設定
				reduceTimeButton.Text = _reduceTimeChargeItemMaster.ChargeItemName;
				reduceTimeButton.SetInputDelegate(OnReduceTimeButton);
				
				if(GameModel.Current.Dungeon.AnyDungeonQueue())
				{
					// ダンジョンが設定されていれば有効
					reduceTimeButton.controlIsEnabled = true;
				}
				else
				{
					// 設定されていなければ無効
					reduceTimeButton.controlIsEnabled = false;
				}
			}
		}
	}
	#region 時短ボタン
	/// <summary>
	/// 時短ボタン
	/// クリック処理
	/// </summary>
	/// <param name="ptr"></param>
	private void OnReduceTimeButton(ref POINTER_INFO ptr)
	{
		// Order of checks: too little CP opens the shop popup; no queue with more than
		// ReduceLimitTime seconds left opens a dialog quoting that limit; otherwise the confirm
		// dialog opens.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && _reduceTimeMaster != null) {
			if (GameModel.Current.User.UserPoint.Cp < _reduceTimeChargeItemMaster.Price) {
				GameModel.Current.ShopNotEnoughCPPopup(_reduceTimeChargeItemMaster.Price);
			} else {
				if (!CheckCanUseReduceTime()) {
					// Only the Minutes component goes into the message, e.g. a ReduceLimitTime of
					// 300 seconds reads as 5.
					var time = new TimeSpan(0, 0, 0, _reduceTimeMaster.ReduceLimitTime);
					GameModel.Current.ShowDialog(
						string.Format(TermDefinition.Instance.InsufficientRemainingTimeReduceDungeonTimeNotUse, time.Minutes),
						new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close, (f) => {
							GameModel.Current.CloseDialog();
						}));
				} else {
					ShowReduceTimeConfirmDialog();
				}	
			}
		}
	}
	
	
	/// <summary>
	/// Builds the confirm text from the price and both reduce rates, the per-dungeon estimates, an
	/// optional warning and the CP before and after purchase; accepting snapshots remaining times
	/// and sends the request.
	/// </summary>
	private void ShowReduceTimeConfirmDialog()
	{
		// 時短使いますか？
		string message1 = string.Format(TermDefinition.Instance.ReduceDungeonTimeConfirmMessage,
											_reduceTimeChargeItemMaster.Price,			// アイテム値段(CP)
											_reduceTimeMaster.ReduceRateForOneself,		// 時短割合（自分）
											_reduceTimeMaster.ReduceRateForAllianceMember);		// 時短割合（援軍）
		string message2 = TermDefinition.Instance.HuntingDungeon + "\n" + GetReduceTimeQueueMessage();
		// Current CP and CP minus price, e.g. 500 with a price of 100 shows 500, the arrow, then
		// 400.
		string message3 = GameModel.Current.User.UserPoint.Cp + TermDefinition.Instance.RightArrow + (GameModel.Current.User.UserPoint.Cp - _reduceTimeChargeItemMaster.Price);
		
		// 警告
		string message4 = CheckWarning() ? "[#FF3C3C]" + string.Format(TermDefinition.Instance.ReduceDungeonTimeWarningMessage,new TimeSpan(0, 0, 0, _reduceTimeMaster.ReduceWarningTime).Minutes) + "\n\n" : "\n";
		
		GameModel.Current.ShowDialog(
			message1 + "\n\n" +	message2 + "\n" + message4 + "[#24162A]" + TermDefinition.Instance.CurrentCP + " " + message3,
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Accept,
			(f)=>{
					GameModel.Current.CloseDialog();
					// 実行処理
					GameModel.Current.IndicatorController.BeginIndicator();
					
					// 時短前のクエスト時間
					Dictionary<string, TimeSpan> copyRemainingTime = new Dictionary<string, TimeSpan>();
					// Snapshot taken before the request so the result dialog can show how much
					// each dungeon's time changed; unnamed queues are skipped and only the first
					// queue per dungeon name is kept.
					foreach(var queue in GameModel.Current.Card.BattleQueue)
					{
						if(string.IsNullOrEmpty(queue.DungeonName))
						{
							continue;
						}
						if(copyRemainingTime.Keys.Any(x=>x == queue.DungeonName))
						{
							continue;
						}
						copyRemainingTime.Add(queue.DungeonName, queue.GetRemainingTime(GameModel.Current.Now));
					}
					
					// The indicator started above is ended whether or not the request failed; on
					// error no result dialog appears.
					GameModel.Current.Dungeon.RequestReduceTimeHunt()
						.OnComplete((Task<ReduceTimeDungeonHuntResponse> t) =>
						{
							GameModel.Current.IndicatorController.EndIndicator();
							
							if (t.Error == null)
							{
								// 結果表示
								string message5 = " [#FF3C3C]" + TermDefinition.Instance.ReduceDungeonTimeSuccessMessage + " ";
								string message6 = "[#24162A]" + TermDefinition.Instance.HuntingDungeon + "\n" + GetReduceTimeQueueResultMessage(copyRemainingTime, t.Result.DungeonQueues);
								// CP has already dropped by the time this runs, so the price is
								// added back to show the before value.
								string message7 = (GameModel.Current.User.UserPoint.Cp + _reduceTimeChargeItemMaster.Price) + TermDefinition.Instance.RightArrow + GameModel.Current.User.UserPoint.Cp;
								
								GameModel.Current.ShowDialog( message5 + "\n\n" + message6 + "\n\n[#24162A]" + TermDefinition.Instance.CurrentCP + " " + message7,
									new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Close,(ff)=>{GameModel.Current.CloseDialog();}), null, CommonDialogWindow.DialogSize.Wide);
							}
						});
			}
			),
			new CommonDialogWindow.ButtonStruct(TermDefinition.Instance.Decline,(f)=>{GameModel.Current.CloseDialog();}),
			CommonDialogWindow.DialogSize.Wide, CommonDialogWindow.AlignmentType.Center);
	}

	/// <summary>
	/// Estimates are computed locally: remaining seconds times (1 - ReduceRateForOneself / 100),
	/// truncated to an int. Example: 3600 s left at a rate of 50 gives 1800 s after and 1800 s cut.
	/// </summary>
	private string GetReduceTimeQueueMessage()
	{
		string targetDungeonText = string.Empty;
		double selfReduceRate = 1.0f - (_reduceTimeMaster.ReduceRateForOneself * 0.01f);
		
		foreach(var dungeon in GameModel.Current.Dungeon.DungeonList)
		{
			var queue = GameModel.Current.Dungeon.GetQueueByDungeonName(dungeon.DungeonName);
			if(queue == null)
			{
				continue;
			}
			// 時短前の残り時間取得
			int remainingTime = (int)queue.GetRemainingTime(GameModel.Current.Now).TotalSeconds;
			// 目安の時短後の残り時間取得
			int targetTime = (int)(remainingTime * selfReduceRate);
			// 目安の時短後の削減時間
			int targetReducedTime = remainingTime - targetTime;
			// 文字列作成
			targetDungeonText += GetQueueStateMessage(dungeon.DungeonName, dungeon.DungeonLevel,
							Constants.getTimeSpanString(TimeSpan.FromSeconds(remainingTime)),	// 時短前の残り時間
							Constants.getTimeSpanString(TimeSpan.FromSeconds(targetTime)),		// 目安の時短後の残り時間
							targetReducedTime);
		}
		
		return targetDungeonText;
	}
	
	/// <summary>
	/// Compares the snapshot with the queues returned by the server; dungeons with no returned
	/// queue, or with no snapshot entry, are left out.
	/// </summary>
	private string GetReduceTimeQueueResultMessage( Dictionary<string, TimeSpan> copyRemainingTime, List<QueueBattle> queues)
	{
		string targetDungeonText = string.Empty;
		
		foreach(var dungeon in GameModel.Current.Dungeon.DungeonList)
		{
			var queue = queues.Find(x=>x.DungeonName == dungeon.DungeonName);
			if(queue == null)
			{
				continue;
			}
			
			// 時短前の残り時間取得
			TimeSpan oldRemainingTime = TimeSpan.Zero;
			// A missing key leaves TimeSpan.Zero, so the check below also skips dungeons absent
			// from the snapshot.
			copyRemainingTime.TryGetValue(dungeon.DungeonName, out oldRemainingTime);
			if(oldRemainingTime == TimeSpan.Zero)
			{
				// なんかエラー
				continue;
			}
			// 時短後の残り時間取得
			TimeSpan newRemainingTime = queue.GetRemainingTime(GameModel.Current.Now);
			// 文字列作成
			int targetReducedTime = (int)(oldRemainingTime - newRemainingTime).TotalSeconds;
			targetDungeonText += GetQueueStateMessage(dungeon.DungeonName, dungeon.DungeonLevel,
											Constants.getTimeSpanString(oldRemainingTime),	// 時短前の残り時間
											Constants.getTimeSpanString(newRemainingTime),		// 時短後の残り時間
											targetReducedTime
			);
		}
		
		return targetDungeonText;
	}
	
	/// <summary>
	/// Cuts of 30 seconds or less use the ineffective-state text with only name and level. Example:
	/// 1800 gives the before, arrow and after line ending in a minus and the formatted 1800 s,
	/// while 30 gives the ineffective line.
	/// </summary>
	private string GetQueueStateMessage(string dungeonName, int dungeonLevel, string beforeRemainingTime, string afterRemainingTime, int reduceTimeSecond)
	{
		string message = string.Empty;
		
		if(reduceTimeSecond > 30)
		{
			// 削減可能
			message =  string.Format(TermDefinition.Instance.ReduceDungeonTimeQueueState + "\n", 
				dungeonName, 
				dungeonLevel,
				beforeRemainingTime,
				TermDefinition.Instance.RightArrow,
				afterRemainingTime,
				"-" + Constants.getTimeSpanString(TimeSpan.FromSeconds(reduceTimeSecond)));
				
		}
		else
		{
			// 効能効果時間(秒)調査
			message = string.Format(TermDefinition.Instance.ReduceDungeonTimeIneffectiveQueueState + "\n",
				dungeonName, dungeonLevel);
		}
		
		return message;
	}
	
	/// <summary>
	/// True only when no queued dungeon has more than ReduceWarningTime seconds left; with nothing
	/// queued it also returns true.
	/// </summary>
	private bool CheckWarning()
	{
		foreach(var dungeon in GameModel.Current.Dungeon.DungeonList)
		{
			var queue = GameModel.Current.Dungeon.GetQueueByDungeonName(dungeon.DungeonName);
			if(queue == null)
			{
				continue;
			}
			
			TimeSpan remainingTime = queue.GetRemainingTime(GameModel.Current.Now);
			var warningTime = new TimeSpan(0,0,0,_reduceTimeMaster.ReduceWarningTime);
			
			if(remainingTime > warningTime)
			{
				// 見つかったら即終了
				return false;
			}
		}
		
		return true;
	}
	
	// 時短制限
	private bool CheckCanUseReduceTime()
	{
		// True as soon as one queued dungeon has more than ReduceLimitTime seconds left; false
		// otherwise, including when nothing is queued.
		foreach(var dungeon in GameModel.Current.Dungeon.DungeonList)
		{
			var queue = GameModel.Current.Dungeon.GetQueueByDungeonName(dungeon.DungeonName);
			if(queue == null)
			{
				continue;
			}
			
			TimeSpan remainingTime = queue.GetRemainingTime(GameModel.Current.Now);
			var reduceLimitTime = new TimeSpan(0,0,0,_reduceTimeMaster.ReduceLimitTime);
			if(remainingTime <= reduceLimitTime)
			{
				continue;
			}
			
			return true;
		}
		
		return false;
	}
	#endregion
	
	/// <summary>
	/// Polls every 0.2 s for as long as the coroutine runs. A report opens only when none is
	/// showing, the report queue is non-empty and no hunt-time panel clone exists in the scene; the
	/// report is only peeked here and is removed by the dialog's next or close handler.
	/// </summary>
	IEnumerator CheckReports()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.2f);
			
                    if (showReport == false
                        && GameModel.Current.Dungeon.ReportQueue.Any()
						&& GameObject.Find("HuntTimeSelectionPanel(Clone)") == null
						)                    {
                        showReport = true;

                        var report = GameModel.Current.Dungeon.ReportQueue.Peek();

						// Goal and normal reports use different prefabs, each instantiated once
						// and reused for later reports.
						if(report.IsGoal)
						{
							if(goalReportObj == null)
							{
								UnityEngine.Object prefab = Resources.Load("Dungeon/Prefabs/GoalReportPanel");
								goalReportObj = GameObject.Instantiate(prefab) as GameObject;
							}
							reportDialog = goalReportObj.GetComponent<UIPanel>();
						}
						else
						{
							if(normalReportObj == null)
							{
								UnityEngine.Object prefab = Resources.Load("Dungeon/Prefabs/NormalReportPanel");
								normalReportObj = GameObject.Instantiate(prefab) as GameObject;
							}
							reportDialog = normalReportObj.GetComponent<UIPanel>();
						}
						
						reportDialog.BringIn();
						var dialog = reportDialog.GetComponent<DungeonReportView>();
						SetReportViewButtonDelegate(dialog);
						dialog.Show(report);
                    }
		}
	}
	
	/// <summary>
	/// Removing before adding keeps a single subscription per handler even though the same view is
	/// reused for every report.
	/// </summary>
	void SetReportViewButtonDelegate(DungeonReportView reportView)
	{
		reportView.onNext -= OnDialogNext;
		reportView.onNext += OnDialogNext;
		reportView.onClose -= OnDialogClose;
		reportView.onClose += OnDialogClose;
	}

	/// <summary>
	/// Reloads the dungeon list at most once per update, when a removed item has OperationKindId
	/// 307, then re-evaluates whether the reduce-time button is enabled.
	/// </summary>
	void OnBattleQueueUpdated(QueueUpdateType type, IEnumerable<QueueBattle> items)
	{
		foreach (var item in items)
		{
			if (item.OperationKindId == 307 && type == QueueUpdateType.Remove)
			{
				LoadData();
				break;
			}
		}
		if(GameModel.Current.Dungeon.AnyDungeonQueue())
		{
			// ダンジョンが設定されていれば有効
			reduceTimeButton.controlIsEnabled = true;
		}
		else
		{
			// 設定されていなければ無効
			reduceTimeButton.controlIsEnabled = false;
		}
	}
	
	// データロードと配置
	void LoadData()
	{
		// The indicator is ended in the callback on success and on error; on error the existing
		// item views are kept.
		GameModel.Current.IndicatorController.BeginIndicator();
		
		GameModel.Current.Dungeon.GetDungeonAsync()
			.OnComplete((Task<GetDungeonResponse> t) =>
			{
				if (t.Error == null)
				{
					DestroyView();
					var res = t.Result;
					
					// When the response carries results, building waits 0.25 s through
					// CreateViewAsync.
					if (res.Results.Any())
					{
						StartCoroutine(CreateViewAsync(res));
					}
					else
					{
						CreateView(res);
					}
				
				}
				
				GameModel.Current.IndicatorController.EndIndicator();
			});
	}
	
	IEnumerator CreateViewAsync(GetDungeonResponse res)
	{
		yield return new WaitForSeconds(0.25f);

		CreateView(res);
	}
	
	/// <summary>
	/// After laying out items, reopens the hunt and troop panels for SortieDungeon if IsSortieView
	/// is set and that dungeon is still listed, then clears the flag so it happens once.
	/// </summary>
	void CreateView(GetDungeonResponse res)
	{
		//View設定
		Init(res.Dungeon, res.Message, res.HuntingUnitNum, res.HuntingUnitMaxNum);
		
		//捕捉用Viewの立ち上げ
		var model = GameModel.Current;
		var dungeon = model.Dungeon;
		if (dungeon.IsSortieView==true
			&& res.Dungeon.Any(e=>e.DungeonId==dungeon.SortieDungeon.DungeonId)
		)
		{
			ShowHuntPanel( dungeon.SortieDungeon );
			ShowTroopPanel( dungeon.SortieDungeon, dungeon.SortieHuntDetail );
			dungeon.IsSortieView=false;
		}
		
	}
	
	void DestroyView()
	{
		for (int i = 0; i < items.Count; i++)
		{
			Destroy(items[i].gameObject);
		}
		items.Clear();
	}
	
	/// <summary>
	/// Instantiates one item per dungeon under dungeonView, records the last dungeon that has a
	/// campaign expiry date and positions items for counts of 1 to 3; other counts keep their
	/// instantiated positions.
	/// </summary>
	void Init(List<Dungeon> list, string message, int unitNum, int unitMax)
	{
		int campaignIndex = -1;
		
		for (int i = 0; i < list.Count; i++)
		{
			GameObject temp = Instantiate(dungeonItemPrefab) as GameObject;
			temp.transform.parent = dungeonView.transform;
			items.Add(temp.GetComponent<DungeonItemView>());
			items[i].SetData(list[i], list.Count);
			
			if(!string.IsNullOrEmpty(list[i].CampaignExpiredDate))
			{
				campaignIndex = i;
			}
		}
		
		if(list.Count > 0)
		{
			// Restarts the tutorial check, anchored at the first item's position.
			StopCoroutine("CheckTutorialDungeonEntry");
			StartCoroutine(CheckTutorialDungeonEntry(items[0].transform.position));
		}

		float z = -1;
		float y = 15.5f;
		float offset = 111f;
		float offset2 = 158f;
		switch (list.Count)
		{
			case 1:
				items[0].transform.position = new Vector3(0, y, z);
				break;
			case 2:
				items[0].transform.position = new Vector3(offset, y, z);
				items[1].transform.position = new Vector3(-offset, y, z);
			break;
			// The campaign item takes the centre; the other items alternate between x = 158 and x
			// = -158, starting with 158.
			case 3:
				for(int i=0; i<list.Count; i++)
				{
					if(campaignIndex == i)
					{
						// キャンペーンダンジョンが中央なので
						items[i].transform.position = new Vector3(0, y, z);
					}
					else
					{
						items[i].transform.position = new Vector3(offset2, y, z);
						offset2 = -offset2;
					}
				}
			break;
		}
		
		// unitNum equal to unitMax means no hunting unit is free, so every item button is
		// disabled.
		if (unitNum == unitMax)
		{
			for (int i = 0; i < list.Count; i++)
			{
				items[i].SetButtonEnable(false);
			}
		}
		
		dungeonView.SetData(message, unitNum, unitMax);
	}
	
	/// <summary>
	/// Updates the unit counts, dismisses the hunt-time panel if one exists, then refreshes the
	/// tutorial pointers.
	/// </summary>
	void OnDispatchCompleted(int huntingUnitNum, int huntingUnitMaxNum)
	{
		if (dungeonView != null)
		{
			dungeonView.SetHuntUnitNum(huntingUnitNum,huntingUnitMaxNum);
		}
		
		if (huntTimePanel != null)
		{
			var panel = huntTimePanel.GetComponent<UIPanel>();
			if(panel)
			{
				panel.Dismiss();
			}	
		}
		// チュートリアル更新
		UpdateTutorial();
	}
	
	void OnBack(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameModel.Current.SceneChanger.Back();
        }
	}
	
	/// <summary>
	/// Formats HuntTime seconds as hh:mm:ss from the TimeSpan's hour, minute and second parts, e.g.
	/// 5400 becomes 01:30:00. The panel is created on first use at z -365; the tutorial update
	/// action is passed only when the hunt-time panel already exists.
	/// </summary>
	public void ShowTroopPanel(Dungeon dungeon, HuntDetail hunt)
	{
        var _huntTimeSpan = TimeSpan.FromSeconds(hunt.HuntTime);
        var _huntTimeString = string.Format("{0:D2}:{1:D2}:{2:D2}",
            _huntTimeSpan.Hours, _huntTimeSpan.Minutes, _huntTimeSpan.Seconds);
		
		if (!unitPanel)
		{
			UnityEngine.Object prefab = Resources.Load(UnitPanelPath);
			unitPanel = GameObject.Instantiate(prefab) as GameObject;
			unitPanel.transform.parent = dungeonView.transform;
			unitPanel.transform.position = new Vector3(0, 0, -365);
		}

		var unitView = unitPanel.GetComponent<DungeonUnitSelectionView>();
		var panel = unitPanel.GetComponent<UIBistateInteractivePanel>();
		panel.BringIn();
		var huntTimeUpdateAction = huntTimePanel != null ? new Action(huntTimePanel.GetComponent<HuntTimeSelectionView>().UpdateTutorial) : null;
		unitView.SetData(dungeon, 
            _huntTimeString,
            hunt,
			huntTimeUpdateAction);
		unitView.Reload();
	}
	
	/// <summary>
	/// Creates the hunt-time panel on first use at z -360 and loads it with the given dungeon on
	/// every call.
	/// </summary>
	public void ShowHuntPanel(Dungeon dungeon)
	{
		if (!huntTimePanel)
		{
			UnityEngine.Object prefab = Resources.Load(HuntTimePanelPath);
			huntTimePanel = GameObject.Instantiate(prefab) as GameObject;
			huntTimePanel.transform.parent = dungeonView.transform;
            huntTimePanel.transform.position = new Vector3(0, 0, -360);
		}
		
		var huntView = huntTimePanel.GetComponent<HuntTimeSelectionView>();
		
		var panel = huntTimePanel.GetComponent<UIPanel>();
		panel.BringIn();
		huntView.SetData(dungeon);
	}

	/// <summary>
	/// Once destroyed, these fields test false through Unity's destroyed-object check, so the Show
	/// methods create the panels again.
	/// </summary>
	void OnDisable()
	{
		if (unitPanel)
		{
			Destroy(unitPanel);
		}
		
		if (huntTimePanel)
		{
			Destroy(huntTimePanel);
		}
	}
	
	/// <summary>
	/// Removes only the shown report, so polling can open the next one.
	/// </summary>
	void OnDialogNext()
    {
        var model = GameModel.Current;
        var dungeon = model.Dungeon;

        dungeon.DequeueDungeonReport();

        reportDialog.Dismiss();

        showReport = false;
        _isShowReportPanel = false;
    }
	
	/// <summary>
	/// Drops every queued report at once rather than stepping through them.
	/// </summary>
	void OnDialogClose()
    {
        var model = GameModel.Current;
        var dungeon = model.Dungeon;

        dungeon.ClearDungeonReports();

        reportDialog.Dismiss();

        showReport = false;
        _isShowReportPanel = false;
    }
	
	#region チュートリアル
	/// <summary>
	/// Acts once per component while the dungeon-entry quest is active: it waits one frame and then
	/// until a handler subscribes before pointing at the button.
	/// </summary>
	IEnumerator CheckTutorialDungeonEntry(Vector3 pos)
	{
		if(isCreated || !GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry))
		{
			yield break;
		}
		isCreated = true;
		yield return null;
		
		while(DungeonEntryTutorialChanged == null)
		{
			yield return null;
		}
		
		ButtonPos = pos;
		UpdateTutorial();
		
		yield break;
	}
	
	/// <summary>
	/// Before any hunt starts it points at the dungeon item, 44 units lower and 0.1 lower in z, and
	/// shows the search balloon; once a queue exists it shows the hunting balloon instead.
	/// </summary>
	public void UpdateTutorial()
	{
		if(GameModel.Current.User.IsActiveKeyQuest(QuestID.DungeonEntry))
		{
			// チュートリアル中
			Vector3 pos = ButtonPos;
			
			if(!IsHunting())
			{
				// ダンジョンを探しに行かせる
				var tutorial = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DungeonSearch);
				//トロフィーボタンのダンジョンの部分を噴き出しで指し示す
				pos.y -= 44;
				pos.z -= 0.1f;
				if(tutorial != null)
				{
					DungeonEntryTutorialChanged(tutorial, pos);
				}
				
				tutorial = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DungeonSearchBalloon);
				if(tutorial != null)
				{
					DungeonEntryTutorialChanged(tutorial, TutorialViewModel.DefaultBalloonPosision(pos.z));
				}
			}
			else
			{
				// ダンジョンを探したら捕捉時間が出ている
				var tutorial = TutorialViewModel.GetCurrentQuestTutorial(TutorialName.DungeonHuntingBalloon);
				if(tutorial != null)
				{
					DungeonEntryTutorialChanged(tutorial, TutorialViewModel.DefaultBalloonPosision(pos.z));
				}
			}
		}
	}

	/// <summary>
	/// Registered as the user's tutorial-completed callback; acts only while the user is in the
	/// tutorial and the key quest is complete.
	/// </summary>
	void UpdateDungeonTutorialCompleted()
	{
		if (GameModel.Current.User.IsTutorial
			&& GameModel.Current.User.KeyQuest.IsComplete)
		{
			StartCoroutine(_UpdateDungeonTutorialCompleted());
		}
	}
	
	/// <summary>
	/// Waits for the report panel flag to clear, then shows the go-to-quest dialog and restores the
	/// default callback.
	/// </summary>
	IEnumerator _UpdateDungeonTutorialCompleted()
	{
		while(_isShowReportPanel)
		{
			yield return null;
		}
		GameModel.Current.User.ShowGotoQuestDialogFromTutorial();
		GameModel.Current.User.DefaultTutorialCompletedCallback();
	}
	
	/// <summary>
	/// True if any listed dungeon has a queue.
	/// </summary>
	bool IsHunting()
	{
		foreach(var dungeon in GameModel.Current.Dungeon.DungeonList)
		{
			var queue = GameModel.Current.Dungeon.GetQueueByDungeonName(dungeon.DungeonName);
			if(queue != null)
			{
				return true;
			}
		}
		
		return false;
	}
	#endregion
}
