/*
 * Drives the dispatch information side panel. It lists battle queue entries in a fixed category
 * order, refreshes their countdowns every second, and manages the side-panel attack button and its
 * alert markers. Each BattleQueue.Updated event re-runs UpdateBattleQueuePanel, which first
 * decides visibility and then rebuilds the list only while this object is active. Rows are reused
 * by position, created when missing and trimmed from the end. The list stops at 25 entries
 * followed by a view-more row. The Countdown coroutine restarts on each rebuild and stops when the
 * object is disabled.
 */
using FennoRo.Infrastructure;
using FennoRo.Models;
using FennoRo.RPC;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleQueueView : GameEventDrivenBehavior
{
    [SerializeField]
	private MapSidePanelController controller;
	[SerializeField]
	private MapSidePanelController sidePanelController;
    [SerializeField]
    private CommonPanelBackground background;

	[SerializeField]
	private GameObject battleQueueList;
	[SerializeField]
	private Transform battleQueueItem;
	[SerializeField]
	private UIPanelManager uiPanelManager;

    [SerializeField]
    private GameObject sidePanelButtons;

    [SerializeField]
    private GameObject attackButtonPrefab;
    [SerializeField]
    private GameObject attackAlertButtonPrefab;

	[SerializeField]
	private GameObject moreButtonPrefab;

	private GameObject attackButton;
	private GameObject attackAlertButton;

    private SimpleSprite leaderCaution;
    private SimpleSprite memberCaution;
    private SimpleSprite selfCaution;

	/// <summary>
	/// Raised once, when the attack button is first instantiated, with that button's UIButton.
	/// </summary>
	public event Action<UIButton> AttackButtonCreated;

	/// <summary>
	/// Row cap; entries beyond it are replaced by a single view-more row.
	/// </summary>
	private int MaxBattleQueueList = 25;

	private UIScrollList scrollList;
	
	void Awake()
	{
	    scrollList = battleQueueList.GetComponent<UIScrollList>();
	}

    /// <summary>
    /// Refreshes right after subscribing so the panel matches the queue's current state, not only
    /// later updates.
    /// </summary>
    protected override void SubscribeModel(GameModel.ChildModels model)
    {
        model.Card.BattleQueue.Updated += OnBattleQueueUpdated;
        UpdateBattleQueuePanel();
    }

    protected override void UnsubscribeModel(GameModel.ChildModels model)
    {
        model.Card.BattleQueue.Updated -= OnBattleQueueUpdated;
    }

	void Start ()
    {
		SetGame(GameModel.Current);
        background.CloseButton.SetInputDelegate(OnCloseButton);
        background.Title = TermDefinition.Instance.Header_DispatchInformation;
    }

	void OnDisable()
    {
        StopCoroutine("Countdown");
    }
	
	private void OnBattleQueueUpdated(QueueUpdateType type, IEnumerable<QueueBattle> items)
	{
		UpdateBattleQueuePanel();
	}

	public void UpdateBattleQueuePanel()
	{
		// Visibility is decided first because it may dismiss the panel when the queue is empty.
		SetVisibleState();
        if (gameObject.active)
        {
            UpdateBattleQueue();
        }
	}

	public IEnumerable<QueueBattle> GetBattleQueueItems(BattleQueue bq)
	{		
		// ①出撃（ユーザー→敵）
		foreach (var x in bq.GetOrderedItems(DispatchTarget.PlayerToEnemy)) yield return x;

		// ②援軍
		foreach (var x in bq.GetOrderedItems(QueueOperationKind.ReInforcement)) yield return x;

		// ③帰還
		foreach (var x in bq.GetOrderedItems(QueueOperationKind.UnitReturn)) yield return x;

		// ④狩り
		foreach (var x in bq.GetOrderedItems(QueueOperationKind.Dungeon)) yield return x;

		// ⑤警戒（敵の出撃）
		foreach (var x in bq.GetOrderedItems(DispatchTarget.EnemyToPlayer)) yield return x;

		// ⑥警戒（リーダーへの出撃）
		foreach (var x in bq.GetOrderedItems(DispatchTarget.EnemyToLeader)) yield return x;
	}
	
	/// <summary>
	/// currentIndex is incremented before the cap check. With 30 entries the loop fills rows 1–25,
	/// breaks at 26, and adds the view-more row as row 26; the trailing loop then removes only rows
	/// beyond 26. With 10 entries currentIndex ends at 10, and any older rows after the tenth are
	/// removed.
	/// </summary>
	public void UpdateBattleQueue()
	{
		var card = GameModel.Current.Card;
		var bq = card.BattleQueue;

		#region 仕様書通り実装

		var qb4sp = GetBattleQueueItems(bq);

		var currentIndex = 0;

		foreach (var queue in qb4sp)
		{
			currentIndex++; 
			if (currentIndex > MaxBattleQueueList) break;

			IUIListObject listItem;
			if(currentIndex > scrollList.Count)
			{
				listItem = CreateListItem();
				var battleQueueListItem = (BattleQueueListItem)((IEZDragDrop)listItem).Data;
				battleQueueListItem.SetQueueItem(queue);
				scrollList.AddItem(listItem);
			}
			else
			{
				listItem = scrollList.GetItem(currentIndex-1);
				var battleQueueListItem = (BattleQueueListItem)((IEZDragDrop)listItem).Data;
				battleQueueListItem.SetQueueItem(queue);
			}
		}

		if (currentIndex > MaxBattleQueueList) 
		{
			AddReadMoreButton ();
		}

		while (scrollList.Count > currentIndex)
		{
			scrollList.RemoveItem (scrollList.Count - 1, true);
		}

		#endregion
		// Started and stopped by name, since Unity's StopCoroutine(string) only stops coroutines
		// that were started with that string.
		StopCoroutine("Countdown");
		StartCoroutine("Countdown");
	}

	void AddReadMoreButton()
	{
		var obj = Instantiate (moreButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		var button = obj.GetComponent<CommonListItemButton> ();
		button.Create (CommonListItemButton.ButtonType.Normal, new Vector2 (250f, 38f), TextAnchor.MiddleCenter);
		var upper = button.GetComponent<UIListItemContainer> ();
		button.NormalButton.Text = TermDefinition.Instance.ViewMore;
		scrollList.AddItem (upper);
		button.NormalButton.SetInputDelegate (delegate(ref POINTER_INFO ptr) {
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			{
				GameModel.Current.SceneChanger.Change("UnitManager");
			}
		});
	}
	
	/// <summary>
	/// Stores the row's BattleQueueListItem as the container's data, which UpdateBattleQueue and
	/// UpdateItemPanelDisplayTime read back through IEZDragDrop.Data.
	/// </summary>
	private UIListItemContainer CreateListItem()
	{
		Transform t = Instantiate(battleQueueItem, Vector3.zero, Quaternion.identity) as Transform;
		BattleQueueListItem b = t.GetComponent<BattleQueueListItem>();
		UIListItemContainer lic = t.GetComponent<UIListItemContainer>();
		lic.data = b;
		return lic;
	}
	
	/// <summary>
	/// When the queue has items, the attack button is created on demand, shown, and given the
	/// user's new-info alert flags. When it is empty, the panel is dismissed through uiPanelManager
	/// if set, otherwise through controller, and the button is hidden.
	/// </summary>
	private void SetVisibleState()
	{
		if(GameModel.Current.Card.BattleQueue.HasItem())
		{
            CreateAttackButton();
			attackButton.SetActiveRecursively(true);
            var alert = GameModel.Current.User.NewInfo;
            SetNewAlert(alert.EnemyLeader, alert.EnemyExecutive, alert.EnemyMe);
		}
		else
		{
			if(uiPanelManager != null)
			{
				uiPanelManager.Dismiss();
			}
			else
			{
				controller.Dismiss();
			}
			if(attackButton != null)
			{
				attackButton.SetActiveRecursively(false);
			}

		}
	}
		
    /// <summary>
    /// Builds the attack button once. The alert button becomes the attack button's first layer, and
    /// both it and the three caution sprites start hidden, with the alert also scaled to zero.
    /// </summary>
    private void CreateAttackButton()
    {
        if (attackButton == null)
        {
            attackButton = Instantiate(attackButtonPrefab) as GameObject;
            attackButton.transform.parent = sidePanelButtons.transform;
			AttackButtonCreated(attackButton.GetComponent<UIButton>());
            leaderCaution = attackButton.transform.FindChild("LeaderCaution").GetComponent<SimpleSprite>();
            memberCaution = attackButton.transform.FindChild("MemberCaution").GetComponent<SimpleSprite>();
            selfCaution = attackButton.transform.FindChild("SelfCaution").GetComponent<SimpleSprite>();
            attackAlertButton = Instantiate(attackAlertButtonPrefab) as GameObject;
            attackAlertButton.transform.parent = attackButton.transform;
			attackAlertButton.transform.localPosition = new Vector3(0,0,-.05f);
            attackButton.GetComponent<UIButton>().layers[0] = attackAlertButton.GetComponent<SpriteRoot>();
            attackAlertButton.GetComponent<UIButton>().Hide(true);
            attackAlertButton.transform.localScale = new Vector3(0f,0f,0f);
            leaderCaution.Hide(true);
            memberCaution.Hide(true);
            selfCaution.Hide(true);
        }
    }

    /// <summary>
    /// Caution sprites change only while the attack button is active. The alert button is shown at
    /// full scale when any flag is set and hidden at zero scale when none is.
    /// </summary>
    public void SetNewAlert(bool leader, bool executive, bool me)
    {
        if (attackButton != null && attackButton.active)
        {
            leaderCaution.Hide(!leader);
            memberCaution.Hide(!executive);
            selfCaution.Hide(!me);
        }
        if (attackAlertButton != null)
        {
            if (!leader && !executive && !me)
            {
                attackAlertButton.GetComponent<UIButton>().Hide(true);
                attackAlertButton.transform.localScale = new Vector3(0f, 0f, 0f);
            }
            else
            {
                attackAlertButton.GetComponent<UIButton>().Hide(false);
                attackAlertButton.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

	private IEnumerator Countdown()
	{ 
		return RepeatBy1Second(delegate
                                    {
			                            UpdateItemPanelDisplayTime();
		                             });
	}

    /// <summary>
    /// Runs the action immediately, then once per second until the coroutine is stopped.
    /// </summary>
    private IEnumerator RepeatBy1Second(Action action)
    {
        while (true)
        {
            action();
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Rows whose data is not a BattleQueueListItem, such as the view-more row, are skipped.
    /// </summary>
    private void UpdateItemPanelDisplayTime()
    {
		for (int i = 0; i < scrollList.Count; i++) 
		{
			var itemContainer = scrollList.GetItem(i);
			var bqlItem = (itemContainer as IEZDragDrop).Data as BattleQueueListItem;
			if(bqlItem == null) continue;
			bqlItem.UpdateRemainingTime();
		}
    }



    /// <summary>
    /// Uses uiPanelManager when set, otherwise sidePanelController, which is a separate field from
    /// the controller used in SetVisibleState.
    /// </summary>
    void OnCloseButton(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
			if(uiPanelManager != null)
			{
				uiPanelManager.Dismiss();
			}
			else
			{
				sidePanelController.Dismiss();
			}
        }
    }

}
