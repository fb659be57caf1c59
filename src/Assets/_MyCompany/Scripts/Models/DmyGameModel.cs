/*
 * Holds a player's take-over state. GetTakingWorld fetches the world list, CP, items and card
 * count; the class also keeps the card ids chosen for each sub world and the card characters
 * fetched for each sub world. A cursor, _subWorldIndex, walks the world list over entries that
 * have RegistFlg set and are not the selected world. Setting SelectWorldId clears the chosen cards
 * and moves the cursor to the first such entry; GetSubWorld, IsNextSubWorld, ForwardSubWorld and
 * BackSubWorld then read or move it. GetImportantCardsMessage builds a warning text from the card
 * model's rarity and combat-power checks.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using Solleren.IteratorTasks;
using FennoRo.Models;
using FennoRo.Models.Tasks;
using FennoRo.RPC;
using System.Collections.Generic;

public class TakeOverModel : ModelBase
{
		/// <summary>
		/// Backing field. Assigning through the property also resets the sub-world cursor, while
		/// Init writes the field directly and leaves the cursor as it was.
		/// </summary>
		private int selectWorldId;
		public int SelectWorldId {
				get {
						return selectWorldId;
				}
				set {
						selectWorldId = value;
						InitSubWorldIndex ();
				}
		}
		private List<TakingOverWorldInfo> takingOverWorldInfo = new List<TakingOverWorldInfo> ();
		public List<TakingOverWorldInfo> TakingOverWorldInfo {
				get {
						return takingOverWorldInfo;
				}
		}
		private List<TakingOverSubWorldCards> subWorldCards = new List<TakingOverSubWorldCards> ();
		public List<TakingOverSubWorldCards> SubWorldCards {
				get {
						return subWorldCards;
				}
		}
		/// <summary>
		/// Keyed by sub world id. The methods here add an entry only when the id is absent, so a
		/// later fetch for the same id does not change the cached list.
		/// </summary>
		private Dictionary<int, List<CardCharacter>> subWorldCardCharacterCache = new Dictionary<int, List<CardCharacter>> ();
		public Dictionary<int, List<CardCharacter>> SubWorldCardCharacterCache {
				get {
						return subWorldCardCharacterCache;
				}
		}
		public int Cp { get; set; }

		public List<TakingOverWorldItem> TakingOverItems { get; private set; }
		public int TakingOverCardNum { get; private set; }

		private CardModel Card {
				get {
						return Game.Card;
				}
		}

		
		public TakeOverModel (GameModel game) : base (game)
		{

				
		}
		
		/// <summary>
		/// Resets the fetched state, but keeps the character cache and the cursor position.
		/// </summary>
		public void Init ()
		{

				selectWorldId = 0;
				takingOverWorldInfo.Clear ();
				Cp = 0;
				TakingOverItems = null;
				TakingOverCardNum = 0;
				subWorldCards.Clear ();
		}
		
		public bool IsPlayTakeOverWorldSingle ()
		{

				// True only when exactly one world is registered; zero worlds, or two or more,
				// give false.
				int result = takingOverWorldInfo.Count (x => x.RegistFlg);
				return (result == 1);
		}
		
		public TakingOverWorldInfo GetTakingOverWorldInfo (int worldId)
		{

				return takingOverWorldInfo.Find (x => x.WorldId == worldId);
		}
		

		
		public Task<GetTakingOverWorldResponse> GetTakingWorld (string loginToken, int worldId)
		{
			
				// On success the model keeps the response's world list object itself along with
				// the other three values; on error all four stay as they were.
				Task<GetTakingOverWorldResponse> task = Game.Api.GetTakingOverWorldAsync (loginToken, worldId).OnComplete (t => {
						if (t.Error == null) {
								takingOverWorldInfo = t.Result.TakingOverWorld;
								Cp = t.Result.Cp;
								TakingOverItems = t.Result.TakingOverItems;
								TakingOverCardNum = t.Result.TakingOverCardNum;
						}

				}
				);
			
				// This runs before the fetch and does not skip entries; assigning SelectWorldId
				// afterwards moves the cursor to a valid sub world.
				_subWorldIndex = 0;
				Game.StartTask (task);
				return task;
		}

		/// <summary>
		/// Keeps one entry per id. An existing entry is removed before the new one is appended, so
		/// a replaced entry moves to the end of the list.
		/// </summary>
		public void SetSubWorldCards (int subWorldId, List<int> cardIds)
		{
				var sub = SubWorldCards.Find (x => x.WorldId == subWorldId);
				if (sub != null) {
						SubWorldCards.Remove (sub);
				}
				SubWorldCards.Add (new TakingOverSubWorldCards (subWorldId, cardIds));
		}
		

		public List<int> GetSubWorldCardIds (int subWorldId)
		{
				var subCards = SubWorldCards.Find (x => x.WorldId == subWorldId);
				if (subCards != null) {
						return subCards.CardId;
				}
				// Null means no cards were set for this sub world since the list was last cleared.
				return null;
		}
			

		private int _subWorldIndex;

		/// <summary>
		/// Stops at the first registered world that is not the selected one, or at Count if there
		/// is none. Example: worlds [A selected, B unregistered, C registered] leave the index at
		/// 2.
		/// </summary>
		private void InitSubWorldIndex ()
		{

				SubWorldCards.Clear ();
				_subWorldIndex = 0;
				while (_subWorldIndex < takingOverWorldInfo.Count) {
						var world = TakingOverWorldInfo [_subWorldIndex];
						if (world.WorldId != SelectWorldId && world.RegistFlg) {
								break;
						} else {
								_subWorldIndex++;
						}
				}

		}

		public TakingOverWorldInfo GetSubWorld ()
		{

				// The catch turns an out-of-range cursor into a null result: Count after
				// InitSubWorldIndex or ForwardSubWorld, or -1 after BackSubWorld.
				try {
						var world = TakingOverWorldInfo [_subWorldIndex];
						if (world.WorldId != SelectWorldId && world.RegistFlg) {
								return world;
						}
				} catch {
				}

				return null;
		}

		public bool IsNextSubWorld ()
		{

				// Works on a copy, so the cursor itself does not move; the skip rule is the same
				// as in ForwardSubWorld.
				var next = _subWorldIndex;
				for(;;) {
						next ++;

						if (TakingOverWorldInfo.Count <= next) {
								return false;
						}
						if (!TakingOverWorldInfo [next].RegistFlg || 
								TakingOverWorldInfo [next].WorldId == SelectWorldId) {
								continue;
						}
						return true;
				}
		}

		public bool ForwardSubWorld ()
		{

				// When this returns false, the cursor is left at Count.
				while (true) {
						_subWorldIndex++;
						if (TakingOverWorldInfo.Count <= _subWorldIndex) {
								return false;
						}
						if (!TakingOverWorldInfo [_subWorldIndex].RegistFlg || 
								TakingOverWorldInfo [_subWorldIndex].WorldId == SelectWorldId) {
								continue;
						}
						return true;
				}
		}

		public bool BackSubWorld ()
		{

				// When this returns false, the cursor is left at -1.
				while (true) {
						_subWorldIndex--;
						if (0 > _subWorldIndex) {
								return false;
						}
						if (!TakingOverWorldInfo [_subWorldIndex].RegistFlg || 
								TakingOverWorldInfo [_subWorldIndex].WorldId == SelectWorldId) {
								continue;
						}
						return true;
				}
		}

		public Task<GetSubWorldCardCharacterResponse> getSubWorldCardCharacter (string loginToken, int subWorldId,
				Action<List<CardCharacter>> CompleteFunc)
		{

				// The task is built here but started only on a cache miss. On a hit, CompleteFunc
				// runs at once with the cached list and the returned task is not started. The
				// indicator is ended whether the fetch succeeds or fails, but CompleteFunc runs
				// only on success.
				var task = Game.Api.GetSubWorldCardCharacterAsync (loginToken, subWorldId).OnComplete (t => {
						if (t.Error == null) {
								// The key check keeps Dictionary.Add from throwing when the id is
								// already cached.
								if (!SubWorldCardCharacterCache.Keys.Any (x => x == subWorldId)) {
										SubWorldCardCharacterCache.Add (subWorldId, t.Result.Card);
								}
								Game.Card.Cards.Init (t.Result.Card);
								CompleteFunc (t.Result.Card);
						}
						
						GameModel.Current.IndicatorController.EndIndicator ();
				}
				);

				List<CardCharacter> cards = null;
				bool resultFlg = SubWorldCardCharacterCache.TryGetValue (subWorldId, out cards);
				if (resultFlg) {
						Game.Card.Cards.Init (cards);
						CompleteFunc (cards);

				} else {
						GameModel.Current.IndicatorController.BeginIndicator ();
						Game.StartTask (task);
				}
				return task;
		}
		
		
		/// <summary>
		/// The threshold is exclusive: a card with exactly 10000 does not count.
		/// </summary>
		private static int HighCombatPower = 10000;

		public string GetImportantCardsMessage (IEnumerable<int> cardIds, List<CardCharacter> subWorldCardCharacter)
		{
				var result = string.Empty;
				var srOverCardIdList = new List<int>();
				// 入手できるカードのみでチェック
				foreach (var card in subWorldCardCharacter) {
					if (cardIds.Any (x => x == card.CardId)) {
						continue;
					}
					srOverCardIdList.Add(card.CardId);
				}
				// The rarity text, when it applies, always comes first.
				if (Card.CheckRarity(srOverCardIdList, RarityLevel.SuperRare)) {
						result +=
								TermDefinition.Instance.TakeOverImportantCardsOfSR;
				} 
				foreach (var cardId in srOverCardIdList) {
						// Only the first card over the threshold adds text. The And separator is
						// added only when the rarity text is already present.
						if (Card.GetCombatPower (cardId, true) > HighCombatPower) {
								result += result != string.Empty ? TermDefinition.Instance.And : string.Empty;
								result +=
										string.Format (TermDefinition.Instance.TakeOverImportantCardsOfCombatPower, HighCombatPower); 
								break;
						}
				}
				// Example: if CheckRarity passes and one remaining card has power 12000, the
				// result is the SR text, And, the combat-power text, Of, then Card. If neither
				// check adds text, the empty string is returned.
				return result == string.Empty ? result : result + TermDefinition.Instance.Of + TermDefinition.Instance.Card;
		}
				
}
