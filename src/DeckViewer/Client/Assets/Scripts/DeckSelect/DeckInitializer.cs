/*
 * Loads card data if it is not valid yet, then runs StartScene, which shows the deck view. Before
 * showing it, StartScene checks the user's cost-up entries. If any entry's ValidDate has already
 * passed, it first synchronizes with GameModel and shows the view once that task completes.
 * Otherwise it shows the view at once. Showing the view means sending "Begin" to the deck view
 * object and then fading the scene in.
 */
using Solleren.IteratorTasks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FennoRo.Models;
using FennoRo.RPC;

/// <summary> デッキ選択の初期化クラス </summary>
[AddComponentMenu("DeckSelect/DeckInitializer")]
public class DeckInitializer : MonoBehaviour
{
	[SerializeField] private GameObject deckView;					// デッキビュー

	/// <summary> Startメソッド </summary>
	private void Start()
	{
		GameModel.Current.SceneChanger.AdjustScreen();
		GameModel.Current.StartTask(
			new Task(GameModel.Current.Card.Cards.LoadIfInvalid())
			.ContinueWith(StartScene));
	}

	/// <summary> デッキビューを表示 </summary>
	private void StartDeckView() {
		deckView.SendMessage("Begin");							// デッキビューを使用可能にする
		GameModel.Current.SceneChanger.FadeIn();				// 遷移
	}

	/// <summary> 開始処理 </summary>
	/// <returns>IEnumerator</returns>
	private IEnumerator StartScene() {
		var isSynchronize = false;								// 同期フラグ
		foreach (ChargeStatus c in GameModel.Current.User.UpDeckCostStatus) {
			if (c == null) {
				continue;
			}
			
			// Null entries are skipped. One expired entry is enough, so the loop stops at the
			// first one. DateTime.Parse throws a FormatException if ValidDate is not a parseable
			// date.
			if (GameModel.Current.Now >= DateTime.Parse(c.ValidDate)) {
				isSynchronize = true;
				break;
			}
		}
		
		// カコミ費用アップ情報について、効果時間が切れている物があったら同期処理する
		if (isSynchronize) {
			GameModel.Current.StartTask(
				GameModel.Current.SynchronizeAsync()
				.OnComplete((Task res) => {
					StartDeckView();
					return;
			}));			
		}
		else {
			StartDeckView();
		}
		
		yield return null;
	}
}
