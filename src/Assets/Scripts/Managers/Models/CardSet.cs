/*
 * Keeps the player's cards in an entity set filled from the card-character API, and pairs each
 * card with master data looked up by card number. HP and morale are worked out when read: NowRate
 * turns the stored last and full recovery times into the fraction of recovery that has elapsed,
 * and TouchNowHpAndMorale writes that value back with a fresh timestamp. The enhance, sell, skill
 * and protect calls each show the indicator, run the API task through the game, and on success
 * update the local cache, the user's points and the city resources from the response. Two static
 * comparers order cards, one by similarity to a base card and one for general listing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.Models.Tasks;
using FennoRo.RPC;

namespace FennoRo.Models
{
	public class CardSet : EntitySet<CardCharacter>
	{
		private GameModel _game;
        /// <summary>
        /// Maps card number to master entry. GetMaster builds it lazily from the game's master card
        /// data and keeps it for the life of the set.
        /// </summary>
        private Dictionary<int, CardCharacterMaster> _masters;

        public CardSet(GameModel game)
        {
            _game = game;
        }

        /// <summary>
        /// Requests cards with an empty ID list and a null second argument. On success it passes
        /// the response's Card list to the base class callback. On error it calls the error
        /// callback so the base class can clear its loading flag.
        /// </summary>
        protected override IEnumerator Load(Action<IList<CardCharacter>> Loaded, Action OnError)
        {
            return _game.Api.GetCardCharacterAsync(new List<int?>() , null).OnComplete(t =>
            {
                if (t.Error == null)
                {
                    Loaded(t.Result.Card);
                }
                else
                {
                    OnError();
                }
            });

        }

        /// <summary>
        /// IDからマスタの組を取得します
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public CardMasterPair GetCardAndMaster(int cardId)
        {
            // Returns null when the ID is not in the cache. The Master in the pair can still be
            // null if GetMaster finds no entry.
            var card = GetById(cardId);
            if (card == null)
            {
                return null;
            }
            var master = GetMaster(card);
            return new CardMasterPair(card, master);
        }

        /// <summary>
        /// Builds the lookup inside the AwaitCards completion callback. If that callback has not
        /// run by the time the call returns, the dictionary stays null and this returns null; the
        /// next call starts AwaitCards again.
        /// </summary>
        public CardCharacterMaster GetMaster(CardCharacter character)
        {
            if(_masters == null)
            {
                _game.Master.AwaitCards().OnComplete(_ =>
                {
                    var cards = _game.Master.Cards.Data;
                    // ToDictionary throws if two master entries share a CardNumber.
                    _masters = cards.ToDictionary(x => x.CardNumber);
                });
                if(_masters == null)
                {
                    return null;
                }
            }
            CardCharacterMaster master;
            // An unknown CardNumber leaves master null rather than throwing.
            _masters.TryGetValue(character.CardNumber, out master);
            return master;
        }

		public int GetNowHp(int cardId)
		{
			return GetNowHp(cardId, false);
		}

		/// <summary>
		/// Adds back the recovered share of the missing HP: with Hp 40, MaxHp 100 and rate 0.5 the
		/// result is 40 + (60 × 0.5) = 70. The cast truncates, and HP already at or above MaxHp is
		/// returned unchanged.
		/// </summary>
		public int GetNowHp(int cardId, bool isForceCalc)
		{
			var pair = GetCardAndMaster(cardId);
			var maxHp = pair.Card.MaxHp;
			var rate = NowRate(cardId, pair.Card.LastRecoveryHpDate, pair.Card.FullRecoveryHpDate, isForceCalc);

			var hp = pair.Card.Hp;
			if (hp < maxHp)
			{
				hp += (int)((maxHp - pair.Card.Hp) * rate);
			}

			return hp;
		}

		public int GetMaxHp(int cardId)
		{
			var pair = GetCardAndMaster(cardId);
			return pair.Card.MaxHp;
		}

		public int GetNowMorale(int cardId)
		{
			return GetNowMorale(cardId, false);
		}

		/// <summary>
		/// Uses the same recovery as HP, with a fixed ceiling of 100: Morale 60 at rate 0.25
		/// becomes 60 + 10 = 70.
		/// </summary>
		public int GetNowMorale(int cardId, bool isForceCalc)
		{
			int morale;
			var card = GetById(cardId);
			var rate = NowRate(cardId, card.LastRecoveryMoraleDate, card.FullRecoveryMoraleDate, isForceCalc);

			morale = card.Morale;
			if (morale < 100)
			{
				morale += (int)((100 - card.Morale) * rate);
			}

			return morale;
		}

        /// <summary>
        /// Looks up all three cards in the current game's card set before comparing; IDs not in the
        /// cache yield null cards.
        /// </summary>
        public static int CompareSimilarity(int baseCardId, int id1, int id2)
        {
            var baseCard = GameModel.Current.Card.Cards.GetById(baseCardId);
            var card1 = GameModel.Current.Card.Cards.GetById(id1);
            var card2 = GameModel.Current.Card.Cards.GetById(id2);
            return CompareSimilarity(baseCard, card1, card2);
        }

        /// <summary>
        /// Every tier is inverted, returning 1 when a has the smaller value. An ascending sort
        /// therefore puts the card with the larger skill difference, first skill ID, union count,
        /// troop count, rarity, cost, card number and ID first. Cards whose master Element differs
        /// from the base card's sort before those that match it.
        /// </summary>
        public static int CompareSimilarity(CardCharacter baseCard, CardCharacter a, CardCharacter b)
		{
            int diffA = baseCard.GetDifferenceBySkill(a);
			int diffB = baseCard.GetDifferenceBySkill(b);
			if (diffA < diffB)
			{
				return 1;
			}
			else if (diffA > diffB)
			{
				return -1;
			}

			// Only the first skill of each card is compared, so both cards need at least one
			// skill; First throws on an empty list.
			int id1 = a.Skill.First().SkillId;
			int id2 = b.Skill.First().SkillId;
			if (id1 < id2)
			{
				return 1;
			}
			else if (id1 > id2)
			{
				return -1;
			}
            if (a.UnionCount < b.UnionCount)
            {
                return 1;
            }
            if (a.UnionCount > b.UnionCount)
            {
                return -1;
            }
            if (a.TroopCount < b.TroopCount)
            {
                return 1;
            }
            if (a.TroopCount > b.TroopCount)
            {
                return -1;
            }

			var mstA = GameModel.Current.Card.Cards.GetMaster(a);
            var mstB = GameModel.Current.Card.Cards.GetMaster(b);

			if(mstA.Rarity < mstB.Rarity)
			{
				return 1;
			}
			if(mstA.Rarity > mstB.Rarity)
			{
				return -1;
			}

            
            var baMaster = GameModel.Current.Card.Cards.GetMaster(baseCard);
            bool isSameKindA = baMaster.Element == mstA.Element;
            bool isSameKindB = baMaster.Element == mstB.Element;
            if (isSameKindA && !isSameKindB)
            {
                return 1;
            }
            if (!isSameKindA && isSameKindB)
            {
                return -1;
            }
            if(mstA.Cost < mstB.Cost)
			{
				return 1;
			}
			if(mstA.Cost > mstB.Cost)
			{
				return -1;
			}

			if(mstA.CardNumber < mstB.CardNumber)
			{
				return 1;
			}
			if(mstA.CardNumber > mstB.CardNumber)
			{
				return -1;
			}

			if(a.CardId < b.CardId)
			{
				return 1;
			}
			if(a.CardId > b.CardId )
			{
				return -1;
			}

			return 0;
		}

		public static int CompareSimilarity(int id1, int id2)
		{
			var card1 = GameModel.Current.Card.Cards.GetById(id1);
			var card2 = GameModel.Current.Card.Cards.GetById(id2);
			return CompareSimilarity(card1, card2);
		}

		/// <summary>
		/// Sorts in plain ascending order by troop count, then union count, rarity, element, cost,
		/// card number and card ID. Two different card IDs therefore never compare as 0.
		/// </summary>
		public static int CompareSimilarity(CardCharacter a, CardCharacter b)
		{
			if(a.TroopCount < b.TroopCount)
			{
				return -1;
			}
			if(a.TroopCount > b.TroopCount)
			{
				return 1;
			}

			if(a.UnionCount < b.UnionCount)
			{
				return -1;
			}
			if(a.UnionCount > b.UnionCount)
			{
				return 1;
			}

			var mstA = GameModel.Current.Card.Cards.GetMaster(a);
            var mstB = GameModel.Current.Card.Cards.GetMaster(b);

			if(mstA.Rarity < mstB.Rarity)
			{
				return -1;
			}
			if(mstA.Rarity > mstB.Rarity)
			{
				return 1;
			}

			if(mstA.Element < mstB.Element)
			{
				return -1;
			}
			if(mstA.Element > mstB.Element)
			{
				return 1;
			}

			if(mstA.Cost < mstB.Cost)
			{
				return -1;
			}
			if(mstA.Cost > mstB.Cost)
			{
				return 1;
			}

			if(mstA.CardNumber < mstB.CardNumber)
			{
				return -1;
			}
			if(mstA.CardNumber > mstB.CardNumber)
			{
				return 1;
			}

			if(a.CardId < b.CardId)
			{
				return -1;
			}
			if(a.CardId > b.CardId )
			{
				return 1;
			}

			return 0;
		}

        #region ゲージの動き

        public enum UnionResultType
        {
            Failure = 0,		//失敗
			Success = 1,		//成功
			GreatSuccess = 2,	//大成功
		}

		/// <summary>
		/// Returns the fraction of the recovery window that has elapsed, clamped to 0..1. It is
		/// computed only when the card has no unit, the unit's MoveType is 0 or 305, or the caller
		/// forces it; otherwise it is 0. An empty full-recovery date, or a last date at or after
		/// it, also gives 0. Example: last 10:00, full 12:00 and now 11:00 give 3600 / 7200 = 0.5.
		/// </summary>
		private double NowRate(int cardId, string lastDateStr, string fullDateStr, bool isForceCalc)
		{
			var rate = 0.0;

			var unit = GameModel.Current.Card.Units.GetByCardId(cardId);

			if (unit == null || unit.MoveType == 0 || unit.MoveType == 305 || isForceCalc)
			{
				if (!string.IsNullOrEmpty(fullDateStr))
				{
					// Both strings are parsed with the current culture, and a malformed value
					// throws FormatException.
					var fullDate = DateTime.Parse(fullDateStr);
					var lastDate = DateTime.Parse(lastDateStr);
					var now = GameModel.Current.Now;

					if (lastDate >= fullDate)
					{
						rate = 0;
					}
					else
					{
						var total = fullDate - lastDate;
						rate = (now - lastDate).TotalSeconds / total.TotalSeconds;
						if (rate > 1.0)
						{
							rate = 1.0;
						}
						// Clamping to 0 covers a current time earlier than the last recovery time.
						if (rate < 0)
						{
							rate = 0;
						}
					}
				}
			}

			return rate;
		}

		/// <summary>
		/// Each value is computed before its timestamp is overwritten, because GetNowHp and
		/// GetNowMorale read the old last-recovery date. Reversing the order would give a rate near
		/// zero and lose the recovered amount. Forcing the calculation applies recovery even to
		/// cards whose unit would otherwise get rate 0.
		/// </summary>
		public void TouchNowHpAndMorale(int cardId)
		{
			var card = GetById(cardId);
			var now = _game.Now.ToString();
			card.Hp = GetNowHp(cardId, true);
			card.LastRecoveryHpDate = now;
			card.Morale = GetNowMorale(cardId, true);
			card.LastRecoveryMoraleDate = now;
		}

		#endregion

		/// <summary>
		/// Sums master cost and troop count over the IDs, skipping null IDs and IDs with no cached
		/// card. Troops waiting in the troop queue for a card also count, and both outputs are 0
		/// for an empty sequence.
		/// </summary>
		public void GetTotalCost(IEnumerable<int?> ids, out double cost, out int troopCount)
		{
			cost = 0;
			troopCount = 0;
			foreach (var cardId in ids)
			{
                if (cardId == null) continue;
                var pair = GetCardAndMaster(cardId.Value);
				if (pair == null) continue;
				cost += pair.Master.Cost;
				troopCount += pair.Card.TroopCount;

				var queue = _game.Card.TroopQueue.GetByCardID(cardId.Value);
				if (queue != null)
				{
					troopCount += queue.TroopCount;
				}
			}
		}

		/// <summary>
		/// Returns twice the card's master cost; for example, cost 4 gives 8.
		/// </summary>
		public double GetTroopProductCost(int cardId)
		{
			var pair = GetCardAndMaster(cardId);
			return pair.Master.Cost * 2;
		}

		/// <summary>
		/// Does a linear search of the master skill list. Returns null both when the list is not
		/// loaded and when no skill has the ID.
		/// </summary>
		public SkillMaster GetSkillMaster(int skillId)
		{
			if (_game.Master.Skills.Data == null)
			{
				return null;
			}
			return _game.Master.Skills.Data.FirstOrDefault(x => x.SkillId == skillId);
		}

		//スキル削除
		public void DeleteSkill(int skillId, int cardId, bool chargeFlg, Action callback)
		{
			// The indicator is ended before the error check, so it closes on failure too. The
			// callback runs only on success, after SP is reduced by the user's delete cost and the
			// skill is removed from the cached card.
			GameModel.Current.IndicatorController.BeginIndicator();
			_game.StartTask(_game.Api.DeleteSkillAsync(skillId, cardId, chargeFlg).OnComplete(t =>
			{
				GameModel.Current.IndicatorController.EndIndicator();
				if (t.Error == null)
				{
					_game.User.UserPoint.Sp -= _game.User.DeleteSkillCost;

					var cardPair = GetCardAndMaster(cardId);
					// The skill must still be on the cached card; FindIndex returns -1 otherwise,
					// and RemoveAt(-1) throws.
					var skillIndex = cardPair.Card.Skill.FindIndex(x => x.SkillId == skillId);
					cardPair.Card.Skill.RemoveAt(skillIndex);

					callback();
				}
			}));
		}

		/// <summary>
		/// 指定したカードのコス上限を上げるのに必要な計略を取得
		/// </summary>
		/// <param name="cardId"></param>
		/// <returns></returns>
		public int GetUnionLevelUpCost(int cardId)
		{
			// Walks the union cost table in order, keeping each entry's Cost until the first entry
			// whose Count exceeds the card's UnionCount. With entries (1, 10), (2, 20), (3, 30)
			// and UnionCount 1 the result is 20. Past the last entry it keeps the last Cost, and
			// an empty table gives 0.
			int cost = 0;

			var card = GetById(cardId);
			foreach (var union in _game.Master.UnionCosts)
			{
				cost = union.Cost;
				if(union.Count > card.UnionCount)
				{
					break;
				}
			}
			return cost;
		}

		/// <summary>
		/// スキル説明で置き換えたテキストを取得
		/// </summary>
		/// <param name="cardId"></param>
		/// <returns></returns>
		public string GetSkillDetailText(int cardId,int skillIndex)
		{
			// skillIndex indexes the card's own skill list, and the level stored on that skill
			// selects the parameters.
			var card = GetById(cardId);
			var skill = card.Skill[skillIndex];
			var master = GetSkillMaster(skill.SkillId);
			return GetSkillDetailText(master, skill.SkillLevel);
		}

		//素材カード登録可否判定
		public bool IsMaterialExclusiveCard(int cardId)
		{
            // A null IsMaterial on the master reads as false, as does a missing card or master.
            var cardPair = GetCardAndMaster(cardId);
            if (cardPair != null && cardPair.Master != null)
            {
                if (cardPair.Master.IsMaterial != null)
                {
                    return (bool)cardPair.Master.IsMaterial;
                }
            }
			return false;
		}

		//スキル説明で置き換えたテキストを取得
		public string GetSkillDetailText(SkillMaster master, int skillLevel)
		{
			// Skill levels start at 1 while ParametersByLevel starts at 0, so level 1 reads index
			// 0. Only the first coefficient of each expression fills the placeholders, in
			// expression order.
			var level = skillLevel - 1;
			var list = new List<double>();
			foreach (var express in master.Expression)
			{
				list.Add(express.ParametersByLevel[level].Coefficients[0]);
			}

			return Format(master.SkillComment, list);
		}

		private string Format(string format, List<double> args)
		{
			var length = args.Count;
			// Calls string.Format with up to four values. With none, or more than four, the text
			// is returned unformatted with its placeholders intact.
			switch (length)
			{
				case 0:
					return format;
				case 1:
					return string.Format(format, args[0]);
				case 2:
					return string.Format(format, args[0], args[1]);
				case 3:
					return string.Format(format, args[0], args[1], args[2]);
				case 4:
					return string.Format(format, args[0], args[1], args[2], args[3]);
				default:
					return format;
			}
		}


		/// <summary>
		/// コス上限上昇素材の入手計略を取得
		/// </summary>
		/// <param name="cardId">素材追加対象の武将ID</param>
		/// <returns>入手計略</returns>
		public int GetUnionCost(int cardId)
		{
			// Does the same table walk as GetUnionLevelUpCost, so the two return the same value
			// for a card.
			int cost = 0;
			var card = GetById(cardId);
			foreach (var union in _game.Master.UnionCosts)
			{
				cost = union.Cost;
				if (union.Count > card.UnionCount)
				{
					break;
				}
			}

			return cost;
		}

		/// <summary>
		/// 指定したカードを出撃(出陣登録/登録解除)
		/// </summary>
		/// <param name="duelCards">登録対象のカード情報　このカード情報のUuidを使用します</param>
		/// <param name="isRegister">true:出撃登録 false:登録解除</param>
		public void SetDuelRegister(IEnumerable<int?> duelCards, bool isRegister)
		{
			foreach (var cardId in duelCards)
			{
				// Skips null IDs. Only the cached flag changes; no API call is made.
				if (cardId == null) continue;
				var card = GetById(cardId.Value);
				card.RegistDuel = isRegister;
			}
		}

		/// <summary>
		/// コス上限UP
		/// </summary>
		/// <param name="baseId">コス上限をアップするカード</param>
		/// <param name="materialIds">消費する素材カード</param>
		/// <param name="isCharge">setresourcecoin利用</param>
		public Task<UnionLevelUpResponse> UnionLevelUp(int baseId, IEnumerable<int> materialIds, bool isCharge)
		{
			GameModel.Current.IndicatorController.BeginIndicator();
			// The cost is read before the request, while the cached card still has its pre-upgrade
			// UnionCount, because Replace swaps in the response card inside the callback. On
			// success SP drops by that cost once per material card, and material cards leave both
			// the units and this set. The indicator ends on success and failure, and the returned
			// task is the same one started on the game.
			var cost = GetUnionLevelUpCost(baseId);
			var task = _game.Api.UnionLevelUpAsync(baseId, new List<int>(materialIds), isCharge).OnComplete(t =>
			{
                if (t.Error == null)
				{
					var res = t.Result;
					Replace(res.Card);

					int count = 0;
					//素材の削除処理
					foreach (var cardId in materialIds)
					{
						_game.Card.Units.RemoveCard(cardId);
                        count++;
					}
					RemoveByIds(materialIds);
					_game.User.UserPoint.Sp -= cost * count;
					_game.City.ResourceStatus.CurrentResource = t.Result.Resource;
				}
				GameModel.Current.IndicatorController.EndIndicator();
			});
			_game.StartTask(task);
			return task;
		}

		/// <summary>
		/// カードにスキルを追加します
		/// </summary>
		/// <param name="baseId"></param>
		/// <param name="materialId"></param>
		/// <param name="skillId"></param>
		/// <param name="isCharge"></param>
		/// <param name="successFunc"></param>
		public void UnionAddSkill(int baseId, int materialId, int skillId, bool isCharge, Action<UnionAddSkillResponse> successFunc)
		{
			GameModel.Current.IndicatorController.BeginIndicator();

			_game.StartTask(_game.Api.UnionAddSkillAsync(skillId, baseId, materialId, isCharge).OnComplete(t =>
			{
				if (t.Error == null)
				{
					var res = t.Result;
					var chargeMst = GameModel.Current.Master.GetChargeMaster(ChargeItemMaster.ItemId.CODE_CHARGE_ITEM_LEARN_SKILL);
					// Payment depends on isCharge: without it SP drops by the user's union skill
					// cost, and with it CP drops by the learn-skill charge item's price. The
					// charge master is fetched in both cases.
					if (!isCharge)
					{//sp needed
                        _game.User.UserPoint.Sp -= _game.User.UnionSkillCost;
					}
					else
					{
                        _game.User.UserPoint.Cp -= chargeMst.Price;
					}

					Replace(res.Card);
					_game.Card.Units.RemoveCard(materialId);
					RemoveById(materialId);

					//获得资源量的变化
					_game.City.ResourceStatus.CurrentResource = t.Result.Resource;
					successFunc(res);
				}
				GameModel.Current.IndicatorController.EndIndicator();
			}));
		}



        //武将合成成功確率を取得
        public void GetOddsAddSkill(int baseId, int materialId, Action<GetOddsAddSkillResponse> successFunc)
        {
            GameModel.Current.IndicatorController.BeginIndicator();
            // Only fetches the odds; nothing cached changes, and successFunc is skipped on error.
            _game.StartTask(_game.Api.GetOddsAddSkillAsync(baseId, materialId).OnComplete(t =>
            {
                if (t.Error == null)
                {
                    successFunc(t.Result);
                }
                GameModel.Current.IndicatorController.EndIndicator();
            }));
        }

        /// <summary>
        /// カードを売却します
        /// </summary>
        /// <param name="cardIds"></param>
        /// <param name="successFunc"></param>
        public void SellCardCharacter(IEnumerable<int> cardIds, Action<SellCardCharacterResponse> successFunc)
		{
			GameModel.Current.IndicatorController.BeginIndicator();
			_game.StartTask(_game.Api.SellCardCharacterAsync(new List<int>(cardIds)).OnComplete(t =>
			{
                if (t.Error == null)
				{
					// Removes sold cards from the units and from this set. UserPoint is then
					// replaced by the server's value rather than adjusted locally.
					foreach (var item in cardIds)
					{
						_game.Card.Units.RemoveCard(item);
						RemoveById(item);
					}

					_game.User.UserPoint = t.Result.UserPoint;//記録更新
					_game.City.ResourceStatus.CurrentResource = t.Result.Resource;
					successFunc(t.Result);
				}
				GameModel.Current.IndicatorController.EndIndicator();
			}));
		}

		/// <summary>
		/// 武将の保護状態を更新する
		/// </summary>
		/// <param name="cardIds">保護状態を更新する武将ID</param>
		/// <param name="protectFlg">保護状態を設定するフラグ</param>
		public Task<ProtectCardCharacterResponse> ProtectCardCharacter(IEnumerable<int> cardIds, bool protectFlg)
		{
			GameModel.Current.IndicatorController.BeginIndicator();
			var task = _game.Api.ProtectCardCharacterAsync(new List<int>(cardIds), protectFlg).OnComplete(t =>
			{
                // Changes the cached flags only after the server accepts the request, and expects
                // every ID to be cached.
                if (t.Error == null)
				{
					foreach (var item in cardIds)
					{
						CardCharacter card = this._game.Card.Cards.GetById(item);
						card.ProtectFlg = protectFlg;
					}
				}
				GameModel.Current.IndicatorController.EndIndicator();
			});
			_game.StartTask(task);
			return task;
		}
	}
}
