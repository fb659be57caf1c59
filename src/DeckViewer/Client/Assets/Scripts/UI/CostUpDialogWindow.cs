/*
 * A dialog with one row per cost-up option, each row having a short button, a long button, a slot
 * name and a limit date. SetDialogData activates the panel, stores the close callback, sets the
 * fixed texts and then calls UpdateCostUpDialog. UpdateCostUpDialog destroys the old rows, refills
 * the cost and CP texts, and builds new rows stacked downward. A tap on a row button goes through
 * OnInput, which calls the ButtonStruct's Func with its Data. The close button dismisses the panel
 * through the panel manager and then calls the stored callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FennoRo.Models;

/// <summary> カコミ費用アップダイログクラス </summary>
public class CostUpDialogWindow : MonoBehaviour {
	[SerializeField] private CommonPanelBackground background;			// 背景
	[SerializeField] private GameObject costComponentPrefab;			// コスト表示コンポーネント

	/// <summary>
	/// Set in Awake by looking up the object named "UIPanelManager", so that object must exist when
	/// the dialog wakes.
	/// </summary>
	private UIPanelManager panelManager;								// パネル管理

	/// <summary>
	/// Null until the first UpdateCostUpDialog call. Its indices follow the order of costList,
	/// which is what the index-based button setters rely on.
	/// </summary>
	private List<GameObject> _componentList;							// コスト表示コンポーネントのリスト
	private Action _closeFunc;											// 閉じるメソッドを渡す

	[SerializeField] private SpriteText CpText;							// 所持CP
	[SerializeField] private SpriteText DeckCostText;					// 現在のデッキコスト
	[SerializeField] private SpriteText Head01Text;						// ヘッダー01
	[SerializeField] private SpriteText Head02Text;						// ヘッダー02
	[SerializeField] private SpriteText Head03Text;						// ヘッダー03
	[SerializeField] private SpriteText WarningMessageText;				// 警告メッセージ

	/// <summary>
	/// Rows start at local y 72 and each one drops by offsetY: 72, 30, -12, -54 and so on.
	/// </summary>
	private const float	startPosY = 72;									// コスト表示コンポーネントの生成位置
	private const float	offsetY = 42;									// 次ごとに下げるオフセット値

	/// <summary> コスト表示コンポーネント表示用データ </summary>
	public class CostUpStruct{
		public string slotName;
		public string LimitDate;
		/// <summary>
		/// Each ButtonStruct is stored as the data of its row button, and OnInput casts it back.
		/// </summary>
		public CommonDialogWindow.ButtonStruct costShort;
		public CommonDialogWindow.ButtonStruct costLong;

		/// <summary> CostUpStructコンストラクタ </summary>
		public CostUpStruct(string slotName, string LimitDate, CommonDialogWindow.ButtonStruct costShort, CommonDialogWindow.ButtonStruct costLong) {
			this.slotName = slotName;
			this.LimitDate = LimitDate;
			this.costShort = costShort;
			this.costLong = costLong;
		}
	}

	/// <summary> Awakeメソッド </summary>
	private void Awake() {
		panelManager = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
	}

	// 最初期化処理
	private void Initialize() {
		Head01Text.Text = "[#24162A]" + TermDefinition.Instance.CostUpDialogHead01;
		Head02Text.Text = "[#24162A]" + TermDefinition.Instance.CostUpDialogHead02;
		Head03Text.Text = "[#24162A]" + TermDefinition.Instance.CostUpDialogHead03;
		WarningMessageText.Text = "[#FF3C3C]" + TermDefinition.Instance.CostUpDialogWarningText;
		DeckCostText.Text = string.Empty;
		CpText.Text = string.Empty;
	}

	/// <summary> コスト表示コンポーネントを破棄 </summary>
	private void DestroyCostComponent() {
		if (_componentList != null) {
			foreach (var component in _componentList) {
				Destroy(component);
			}
		}
		_componentList = null;
	}
	
	/// <summary> 指定のインデックスへコスト表示コンポーネントを取得 </summary>
	/// <param name="index">指定のインデックス</param>
	private GameObject GetComponent(int index) {
		// An index past the end gives null. A negative index reaches the list indexer, which
		// throws. SetButtuonEnable uses the result without checking, so callers must pass a valid
		// row index.
		if (index >= _componentList.Count) {
			return null;
		}
		
		return _componentList[index];
	}
					
	/// <summary> カコミ費用アップ画面のデータをセット </summary>
	/// <param name="deckCost">現状のデッキコスト</param>
	/// <param name="costList">コスト表示コンポーネント表示用データリスト</param>
	/// <param name="back">戻るボタン</param>
	/// <param name="closeFunc">閉じるメソッド</param>
	public void SetDialogData(int deckCost, List<CostUpStruct> costList, CommonDialogWindow.ButtonStruct back, Action closeFunc) {
		// This calls Unity's generic GetComponent, not the private int overload below.
		UIBistateInteractivePanel obj = GetComponent<UIBistateInteractivePanel>();
		obj.gameObject.SetActiveRecursively(true);

		_closeFunc = closeFunc;
		// Initialize blanks the deck-cost and CP texts, and UpdateCostUpDialog fills them right
		// after.
		Initialize();
		UpdateCostUpDialog(deckCost, costList);
	}
	
	/// <summary> 入力処理 </summary>
	private void OnInput(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			// Only taps act. The cast holds because every button wired to OnInput had a
			// ButtonStruct stored as its data in UpdateCostUpDialog.
			var data = (CommonDialogWindow.ButtonStruct)ptr.targetObj.gameObject.GetComponent<UIButton>().data;
			data.Func(data.Data);
		}
	}
	
	/// <summary> カコミ費用アップ画面のデータを更新 </summary>
	/// <param name="deckCost">現状のデッキコスト</param>
	/// <param name="costList">コスト表示コンポーネント表示用データリスト</param>
	public void UpdateCostUpDialog(int deckCost, List<CostUpStruct> costList) {
		DestroyCostComponent();

		// 背景
		background.Title = TermDefinition.Instance.CostUpMessage;

		// 費用
		int overDeckCost = GameModel.Current.User.GetUpDeckCost();					// 上限オーバーしているデッキコスト
		// The color code is added only when the user is over the limit.
		string colorCode = overDeckCost > 0 ? "[#FF3C3C]": string.Empty;			// 文字色
		// Example: deckCost 30 with 5 over passes 25, the red code and 5 into the format string.
		DeckCostText.Text = "[#24162A]" + string.Format(TermDefinition.Instance.CostUpDialogDeckCostText,(deckCost - overDeckCost), colorCode, overDeckCost);
		CpText.Text = string.Format("{0:s} : {1:d}", TermDefinition.Instance.CurrentCP, GameModel.Current.User.UserPoint.Cp);

		// コスト表示コンポーネント
		_componentList = new List<GameObject>();
		float posY = startPosY;
		foreach (var c in costList) {
			var newObj = Instantiate(costComponentPrefab) as GameObject;
			_componentList.Add(newObj);
			newObj.transform.parent = transform;
			newObj.transform.localPosition = new Vector3(0, posY, -0.1f);		// 位置調整
			// Moves the next row down, so rows appear in costList order from the top.
			posY -= offsetY;
			
			var button = newObj.transform.FindChild("CostShortButton").GetComponent<UIButton>();
			button.SetInputDelegate(OnInput);
			button.Text = c.costShort.Text;
			button.data = c.costShort;
			var button2 = newObj.transform.FindChild("CostLongButton").GetComponent<UIButton>();
			button2.SetInputDelegate(OnInput);
			button2.Text = c.costLong.Text;
			button2.data = c.costLong;

			var text = newObj.transform.FindChild("CostText").GetComponent<SpriteText>();
			text.Text = c.slotName;

			var text2 = newObj.transform.FindChild("CostDateText").GetComponent<SpriteText>();
			text2.Text = c.LimitDate;
		}
		
		// Registered again on every update.
		background.CloseButton.SetInputDelegate(CloseCostUpDialog);
	}

	/// <summary> カコミ費用アップ画面を閉じる </summary>
	/// <param name="ptr">ポインター情報</param>
	private void CloseCostUpDialog(ref POINTER_INFO ptr) {
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) {
			return;
		}
		
		// The panel is dismissed before the callback runs, and a null callback is simply skipped.
		panelManager.Dismiss();
		
		if (_closeFunc != null) {
			_closeFunc();
		}
	}
	
	
	/// <summary> シット1ボタンを有効にするかのセット </summary>
	/// <param name="index">対象インデックス</param>
	/// <param name="state">有効状態</param>
	public void SetCostShortButtonEnable(int index, bool state) {
		SetButtuonEnable(index, "CostShortButton", state);
	}

	/// <summary> シット2ボタンを有効にするかのセット </summary>
	/// <param name="index">対象インデックス</param>
	/// <param name="state">有効状態</param>
	public void SetCostLongButtuonEnable(int index, bool state) {
		SetButtuonEnable(index, "CostLongButton", state);
	}

	/// <summary> 指定されたインデックスのコストボタンを有効にするかのセット </summary>
	/// <param name="index">対象インデックス</param>
	/// <param name="name">コンポーネント名</param>
	/// <param name="state">有効状態</param>
	private void SetButtuonEnable(int index, string name, bool state) {
		var component = GetComponent(index);
		var button = component.transform.FindChild(name).GetComponent<UIButton>();
		// Disabling a button this way stops OnInput from being reached for that row's button.
		button.controlIsEnabled = state;
	}
}
