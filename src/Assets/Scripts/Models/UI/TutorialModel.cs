/*
 * Holds a fixed table of tutorial steps for each quest and looks up one step by quest and step
 * name. GetCurrentQuestTutorial takes the user's key quest from the game model and passes it to
 * GetTutorial. GetTutorial picks that quest's list from the table and returns the first entry with
 * the wanted name, or null. The table is static and built once, so every caller receives the same
 * shared Tutorial objects rather than copies. DefaultBalloonPosision supplies a fixed balloon
 * position at whatever depth is asked for.
 */
using System.Collections.Generic;
using FennoRo.RPC;

namespace FennoRo.ViewModels {
	/// <summary>
	///		管理用チュートリアルデータ 
	/// </summary>
	public class TutorialViewModel {
		/// <summary>
		/// Keyed by QuestID, with thirteen quests, each holding an ordered list of steps. The
		/// collection initializer calls Add, so a second entry for a QuestID already present throws
		/// during type initialization and leaves the whole class unusable. Within one list names
		/// should stay distinct, since lookup returns only the first match. Four-argument entries
		/// get Duplicate false and no size or text. The Goddess entries carry a message read from
		/// TermDefinition.Instance once, when this field is initialized, and do not follow later
		/// changes to those terms.
		/// </summary>
		private static readonly Dictionary<QuestID, List<Tutorial>> Tutorials
			= new Dictionary<QuestID, List<Tutorial>>()
		{
			{QuestID.TroopDispatch, new List<Tutorial>() {
				new Tutorial(QuestID.TroopDispatch, TutorialName.LocationIndicator,     TutorialType.Arrow, TutorialLayerName.Default, true, new UnityEngine.Vector2(36f, 36f), null),
				new Tutorial(QuestID.TroopDispatch, TutorialName.SelectionIndicator,    TutorialType.Arrow, TutorialLayerName.GUI, true, null, null),
				new Tutorial(QuestID.TroopDispatch, TutorialName.LocationMessage,       TutorialType.Goddess, TutorialLayerName.GUI, true, null, TermDefinition.Instance.TroopDispatchLocationMessage),
				new Tutorial(QuestID.TroopDispatch, TutorialName.PanelMessage,          TutorialType.Goddess, TutorialLayerName.GUI, true, null, TermDefinition.Instance.TroopDispatchHigherRankMessage),
				new Tutorial(QuestID.TroopDispatch, TutorialName.WarningMessage,        TutorialType.Goddess, TutorialLayerName.GUI, true, null, TermDefinition.Instance.TroopDispatchNonAdjacentMessage),
				new Tutorial(QuestID.TroopDispatch, TutorialName.DecisionIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.TroopDispatch, TutorialName.ConfirmButtonIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				}
			},
			{QuestID.TroopProduction, new List<Tutorial>() {
				new Tutorial(QuestID.TroopProduction, TutorialName.LocationIndicator,   TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.TroopProduction, TutorialName.SelectionIndicator,  TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.TroopProduction, TutorialName.DecisionIndicator,   TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.TroopProduction, TutorialName.ConfirmButtonIndicator,TutorialType.Arrow, TutorialLayerName.GUI ),
				}
			},
			{QuestID.SetupUnit, new List<Tutorial>() {
				new Tutorial(QuestID.SetupUnit, TutorialName.LocationIndicator,         TutorialType.Finger, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.SetupUnit, TutorialName.SetupUnitSelectBalloon,    TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.SetupUnitMessage),
				}
			},
			{QuestID.FieldEstablishing, new List<Tutorial>() {
				new Tutorial(QuestID.FieldEstablishing, TutorialName.LocationIndicator,          TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.FieldEstablishing, TutorialName.PanelMessage,               TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.FieldEstablishingSelectPanelMessage),
				new Tutorial(QuestID.FieldEstablishing, TutorialName.SelectionIndicator,         TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldEstablishing, TutorialName.DecisionIndicator,          TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldEstablishing, TutorialName.ConfirmButtonIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldEstablishing, TutorialName.WaitingQueueMessage,        TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.FieldEstablishingWaitingQueueMessage),
				}
			},
			{QuestID.FieldLevelUpTo2, new List<Tutorial>() {
				new Tutorial(QuestID.FieldLevelUpTo2, TutorialName.LocationIndicator,    TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.FieldLevelUpTo2, TutorialName.PanelMessage,         TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.FieldLevelUpSelectPanelMessage),
				new Tutorial(QuestID.FieldLevelUpTo2, TutorialName.SelectionOutlinePanelIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldLevelUpTo2, TutorialName.DecisionIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldLevelUpTo2, TutorialName.ConfirmButtonIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldLevelUpTo2, TutorialName.WaitingQueueMessage,   TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.FieldLevelUpWaitingQueueMessage),
				}
			},
			{QuestID.FieldLevelUpTo3, new List<Tutorial>() {
				new Tutorial(QuestID.FieldLevelUpTo3, TutorialName.LocationIndicator,    TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.FieldLevelUpTo3, TutorialName.PanelMessage,         TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.FieldLevelUpTo3SelectPanelMessage),
				new Tutorial(QuestID.FieldLevelUpTo3, TutorialName.SelectionOutlinePanelIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldLevelUpTo3, TutorialName.DecisionIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldLevelUpTo3, TutorialName.ConfirmButtonIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldLevelUpTo3, TutorialName.WaitingQueueMessage,   TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.FieldLevelUpTo3WaitingQueueMessage),
				}
			},
			{QuestID.StorehouseEstablishing, new List<Tutorial>() {
				new Tutorial(QuestID.StorehouseEstablishing, TutorialName.LocationIndicator,          TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.StorehouseEstablishing, TutorialName.PanelMessage,               TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.StorehouseEstablishingSelectPanelMessage),
				new Tutorial(QuestID.StorehouseEstablishing, TutorialName.SelectionIndicator,         TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.StorehouseEstablishing, TutorialName.DecisionIndicator,          TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.StorehouseEstablishing, TutorialName.ConfirmButtonIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.StorehouseEstablishing, TutorialName.WaitingQueueMessage,        TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.StorehouseEstablishingWaitingQueueMessage),
				}
			},
			{QuestID.StorehouseLevelUpTo2, new List<Tutorial>() {
				new Tutorial(QuestID.StorehouseLevelUpTo2, TutorialName.LocationIndicator,    TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.StorehouseLevelUpTo2, TutorialName.PanelMessage,         TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.StorehouseLevelUpTo2SelectPanelMessage),
				new Tutorial(QuestID.StorehouseLevelUpTo2, TutorialName.SelectionOutlinePanelIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.StorehouseLevelUpTo2, TutorialName.DecisionIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.StorehouseLevelUpTo2, TutorialName.ConfirmButtonIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.StorehouseLevelUpTo2, TutorialName.WaitingQueueMessage,   TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.StorehouseLevelUpTo2WaitingQueueMessage),
				}
			},
			{QuestID.ManaTreeEstablishing, new List<Tutorial>() {
				new Tutorial(QuestID.ManaTreeEstablishing, TutorialName.LocationIndicator,          TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.ManaTreeEstablishing, TutorialName.PanelMessage,               TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.ManaTreeEstablishingSelectPanelMessage),
				new Tutorial(QuestID.ManaTreeEstablishing, TutorialName.SelectionIndicator,         TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.ManaTreeEstablishing, TutorialName.DecisionIndicator,          TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.ManaTreeEstablishing, TutorialName.ConfirmButtonIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.ManaTreeEstablishing, TutorialName.WaitingQueueMessage,        TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.ManaTreeEstablishingWaitingQueueMessage),
				}
			},
			{QuestID.ManaTreeLevelUpTo2, new List<Tutorial>() {
				new Tutorial(QuestID.ManaTreeLevelUpTo2, TutorialName.LocationIndicator,    TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.ManaTreeLevelUpTo2, TutorialName.PanelMessage,         TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.ManaTreeLevelUpTo2SelectPanelMessage),
				new Tutorial(QuestID.ManaTreeLevelUpTo2, TutorialName.SelectionOutlinePanelIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.ManaTreeLevelUpTo2, TutorialName.DecisionIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.ManaTreeLevelUpTo2, TutorialName.ConfirmButtonIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.ManaTreeLevelUpTo2, TutorialName.WaitingQueueMessage,   TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.ManaTreeLevelUpTo2WaitingQueueMessage),
				}
			},
			{QuestID.CastleLevelUpTo2, new List<Tutorial>() {
				new Tutorial(QuestID.CastleLevelUpTo2, TutorialName.LocationIndicator,    TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.CastleLevelUpTo2, TutorialName.PanelMessage,         TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.CastleLevelUpTo2SelectPanelMessage),
				new Tutorial(QuestID.CastleLevelUpTo2, TutorialName.SelectionOutlinePanelIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.CastleLevelUpTo2, TutorialName.DecisionIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.CastleLevelUpTo2, TutorialName.ConfirmButtonIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.CastleLevelUpTo2, TutorialName.WaitingQueueMessage,   TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.CastleLevelUpTo2WaitingQueueMessage),
				}
			},
			{QuestID.FieldEstablishingOfSecond, new List<Tutorial>() {
				new Tutorial(QuestID.FieldEstablishingOfSecond, TutorialName.LocationIndicator,     TutorialType.Arrow, TutorialLayerName.Default),	// 建設地の指し示し
				new Tutorial(QuestID.FieldEstablishingOfSecond, TutorialName.PanelMessage,          TutorialType.Goddess, TutorialLayerName.GUI, true, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.FieldEstablishingOfSecondSelectPanelMessage),
				new Tutorial(QuestID.FieldEstablishingOfSecond, TutorialName.SelectionIndicator,    TutorialType.Arrow, TutorialLayerName.GUI    ),	// 開く予定以外の建設地（開いている箇所を1種類選択後の選択肢）
				new Tutorial(QuestID.FieldEstablishingOfSecond, TutorialName.DecisionIndicator,     TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldEstablishingOfSecond, TutorialName.ConfirmButtonIndicator,TutorialType.Arrow, TutorialLayerName.GUI    ),
				new Tutorial(QuestID.FieldEstablishingOfSecond, TutorialName.WaitingQueueMessage,   TutorialType.Goddess, TutorialLayerName.GUI, false, new UnityEngine.Vector2(320f,46f), TermDefinition.Instance.FieldEstablishingOfSecondWaitingQueueMessage),
				}
			},
			{QuestID.DungeonEntry, new List<Tutorial>() {
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonSearch,              TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonSearchBalloon,       TutorialType.Goddess, TutorialLayerName.GUI, true, null, TermDefinition.Instance.TutorialDungeonEntrySearchBalloonMessage),	// 女神の説明バブル
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonHuntingBalloon,      TutorialType.Goddess, TutorialLayerName.GUI, false, null, TermDefinition.Instance.TutorialDungeonHuntingBalloonMessage),	// 女神の説明バブル
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonTimeSelect,          TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonTimeSelectBalloon,   TutorialType.Goddess, TutorialLayerName.GUI, true, null, TermDefinition.Instance.TutorialDungeonEntryTimeSelectBalloonMessage),
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonUnitDispatch,        TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonUnitDispatchBalloon, TutorialType.Goddess, TutorialLayerName.GUI, true, null, TermDefinition.Instance.TutorialDungeonEntryUnitDispatchBalloonMessage),
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonUnitEdit,           TutorialType.Arrow, TutorialLayerName.Default),
				new Tutorial(QuestID.DungeonEntry, TutorialName.DungeonUnitEditBalloon,    TutorialType.Goddess, TutorialLayerName.GUI, true, null, TermDefinition.Instance.TutorialDungeonEntryUnitEditBalloonMessage),
				}
			},
		};

		/// <summary>
		/// 座標をセットする。原点は画面中央とする。
		/// </summary>
		/// <param name="z">Balloonの奥行き方向の座標</param>
		public static UnityEngine.Vector3 DefaultBalloonPosision(float z) {
			// The x and y offsets are the same for every call and only depth varies, so z = -1
			// gives (60, 124, -1) measured from the screen centre.
			return new UnityEngine.Vector3(60f, 124f, z);
		}

#region Public Methods

		/// <summary>
		///		指定したチュートリアルの取得 
		/// </summary>
		/// <param name="quest">クエスト情報</param>
		/// <param name="tutorialName">取得するチュートリアルの名前</param>
		private static Tutorial GetTutorial(Quest quest, TutorialName tutorialName)
		{
			// Stays null unless every step below succeeds, so a null quest, an unknown quest ID
			// and an absent step name all give the same null result, and callers must check for
			// it.
			Tutorial result = null;
			// A null quest skips the lookup entirely instead of reading QuestId.
			if (quest != null) {
				List<Tutorial> list = null;
				// The quest's numeric ID is cast to QuestID; a value with no table entry leaves
				// list null rather than throwing, as the indexer would.
				Tutorials.TryGetValue((QuestID)quest.QuestId, out list);
				if (list != null) {
					// List.Find scans in table order and returns the first step whose Name
					// matches, or null if none does. For example, a FieldLevelUpTo2 quest with
					// PanelMessage yields the Goddess step on the GUI layer with Duplicate true,
					// size 320 by 46 and the FieldLevelUpSelectPanelMessage text.
					result = list.Find((Tutorial t) => t.Name == tutorialName);
				}
			}
			// The result is the table's own object, not a copy, so setting its Text changes what
			// every later lookup of that step sees.
			return result;
		}


		/// <summary>
		///		現在のクエストのチュートリアルの取得 
		/// </summary>
		/// <param name="tutorialName">取得するチュートリアルの名前</param>
		public static Tutorial GetCurrentQuestTutorial(TutorialName tutorialName) {
			// Reads the key quest on every call, so the result follows whichever quest the user
			// currently has; this is the only public method that reaches the private lookup.
			return GetTutorial(Models.GameModel.Current.User.KeyQuest, tutorialName);
		}

#endregion

#region Private Methods
#endregion

	}	// class TutorialViewModel
}
