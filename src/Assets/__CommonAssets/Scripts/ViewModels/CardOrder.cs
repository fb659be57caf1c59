/*
 * Holds a fixed table that maps each CardOrderType to display names for its two directions, a
 * comparison delegate and an optional filter, and builds CardOrder objects that sort CardViewModel
 * lists by one entry. Get picks a table entry and stores the base card and direction. Sort passes
 * them to the entry, which filters the list, sorts a copy with CardComparer and reverses it when
 * descending is false. CardComparer looks up the master record of each card and of the base card,
 * calls the entry's delegate, and breaks ties by card number and then card id. The static helpers
 * fill names into OrderSetting objects and list an ascending setting for every entry, plus a
 * descending one where a down name is set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using FennoRo.RPC;
using FennoRo.Models;


namespace FennoRo.ViewModels
{
	/// <summary>
	/// カード並び替えの種類
	/// </summary>
	public class CardOrder
	{
		//-------------------------------
		// 定義情報
		#region 定義情報

		// 説明情報
		private static readonly Dictionary<CardOrderType, CardOrderDescription> _desc = new Dictionary<CardOrderType, CardOrderDescription>()
		{
			{
				CardOrderType.Rarity,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderRarityTextUp,
					DownName = TermDefinition.Instance.SortOrderRarityTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						return mx.Rarity.CompareTo(my.Rarity);
					}
				}
			},
			{
				CardOrderType.Acquisition,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderAcquisitionText,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						// Acquisition compares card ids and sets no down name, so OrderSettings
						// lists it only with Descending false.
						return x.CardId.CompareTo(y.CardId);
					}
				}
			},
			{
				CardOrderType.UnionCount,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderUnionCountTextUp,
					DownName = TermDefinition.Instance.SortOrderUnionCountTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						return x.UnionCount.CompareTo(y.UnionCount);
					}
				}
			},
			{
				CardOrderType.Cost,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderCostTextUp,
					DownName = TermDefinition.Instance.SortOrderCostTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						return mx.Cost.CompareTo(my.Cost);
					}
				}
			},
			{
				CardOrderType.Element,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderElementText,
					DownName = TermDefinition.Instance.SortOrderElementText,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						// Element decides first and rarity breaks ties between cards of the same
						// element; both directions share one name.
						int diff = mx.Element.CompareTo(my.Element);
						if (diff != 0)
						{
							return diff;
						}
						diff = mx.Rarity.CompareTo(my.Rarity);
						return diff;
					}
				}
			},
			{
				CardOrderType.TroopCount,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderTroopCountTextUp,
					DownName = TermDefinition.Instance.SortOrderTroopCountTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						return x.TroopCount.CompareTo(y.TroopCount);
					}
				}
			},
			{
				CardOrderType.CombatPower,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderCombatPowerTextUp,
					DownName = TermDefinition.Instance.SortOrderCombatPowerTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						// Combat power is fetched through the game model inside every comparison,
						// so one sort makes this call many times; the OfOriginal entries below
						// pass false in place of true.
						int vx = GameModel.Current.Card.GetCombatPower(x.CardId, true);
						int vy = GameModel.Current.Card.GetCombatPower(y.CardId, true);
						return vx.CompareTo(vy);
					}
				}
			},
			{
				CardOrderType.Attack,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderAttackTextUp,
					DownName = TermDefinition.Instance.SortOrderAttackTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						double vx = GameModel.Current.Card.GetCardParameter(x.CardId, CardCharacterMaster.CardParameter.ATTACK, true);
						double vy = GameModel.Current.Card.GetCardParameter(y.CardId, CardCharacterMaster.CardParameter.ATTACK, true);
						return vx.CompareTo(vy);
					}
				}
			},
			{
				CardOrderType.Move,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderMoveTextUp,
					DownName = TermDefinition.Instance.SortOrderMoveTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						return x.Move.CompareTo(y.Move);
					}
				}
			},
			{
				CardOrderType.Destroy,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderDestroyUp,
					DownName = TermDefinition.Instance.SortOrderDestroyDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						double vx = GameModel.Current.Card.GetCardParameter(x.CardId, CardCharacterMaster.CardParameter.DESTROY, true);
						double vy = GameModel.Current.Card.GetCardParameter(y.CardId, CardCharacterMaster.CardParameter.DESTROY, true);
						return vx.CompareTo(vy);
					}
				}
			},
			{
				CardOrderType.Morale,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderMoraleUp,
					DownName = TermDefinition.Instance.SortOrderMoraleDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						return x.Morale.CompareTo(y.Morale);
					}
				}
			},
			{
				CardOrderType.Recommend,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderRecommendText,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						// With a base card the keys are protect flag, troop count, skill
						// difference against the base, matching the base element, element, rarity
						// and first skill id. Without one they are protect flag, rarity, skill
						// count, skill level total, union count, troop count and element. Both
						// chains end with cost.
						int diff;
						if (b != null)
						{
							// y is compared with x, so the larger flag, and on the next key the
							// larger troop count, comes first in comparer order.
							diff = y.ProtectFlg.CompareTo(x.ProtectFlg);
							if (diff != 0)
							{
								return diff;
							}
							diff = y.TroopCount.CompareTo(x.TroopCount);
							if (diff != 0)
							{
								return diff;
							}
							int bx = b.GetDifferenceBySkill(x);
							int by = b.GetDifferenceBySkill(y);
							// Negation puts the card with the larger skill difference against the
							// base first in comparer order.
							diff = -bx.CompareTo(by);
							if (diff != 0)
							{
								return diff;
							}
							// A card whose element equals the base card's gets -1. Example: x
							// matches and y does not, so xx is -1, yy is 0 and diff is 1, which
							// places x after y in comparer order.
							int xx = mb.Element.CompareTo(mx.Element) == 0 ? -1 : 0;
							int yy = mb.Element.CompareTo(my.Element) == 0 ? -1 : 0;
							diff = yy - xx;
							if (diff != 0)
							{
								return diff;
							}
							diff = mx.Element.CompareTo(my.Element);
							if (diff != 0)
							{
								return diff;
							}
							// Rarity is compared y with x, so higher rarity comes first in
							// comparer order.
							diff = my.Rarity.CompareTo(mx.Rarity);
							if (diff != 0)
							{
								return diff;
							}
							// First throws on an empty skill list, so both cards need at least one
							// skill to reach this key.
							diff = x.Skill.First().SkillId.CompareTo(y.Skill.First().SkillId);
							if (diff != 0)
							{
								return diff;
							}
						}
						else
						{
							diff = x.ProtectFlg.CompareTo(y.ProtectFlg);
							if (diff != 0)
							{
								return diff;
							}
							diff = mx.Rarity.CompareTo(my.Rarity);
							if (diff != 0)
							{
								return diff;
							}
							diff = x.Skill.Count.CompareTo(y.Skill.Count);
							if (diff != 0)
							{
								return diff;
							}
							// Skill levels are summed, skipping null entries. A total of exactly
							// 30 is counted as 0, so levels 10, 10 and 10 rank with a card whose
							// total is 0.
							int xx = 0;
							foreach (var s in x.Skill)
							{
								if (s != null)
								{
									xx += s.SkillLevel;
								}
							}
							if (xx == 30)
							{
								xx = 0;
							}
							int yy = 0;
							foreach (var s in y.Skill)
							{
								if (s != null)
								{
									yy += s.SkillLevel;
								}
							}
							if (yy == 30)
							{
								yy = 0;
							}
							diff = xx.CompareTo(yy);
							if (diff != 0)
							{
								return diff;
							}
							diff = x.UnionCount.CompareTo(y.UnionCount);
							if (diff != 0)
							{
								return diff;
							}
							diff = x.TroopCount.CompareTo(y.TroopCount);
							if (diff != 0)
							{
								return diff;
							}
							diff = mx.Element.CompareTo(my.Element);
							if (diff != 0)
							{
								return diff;
							}
						}
						// Cost is the last key of both chains; CardComparer adds card number and
						// id after it.
						diff = mx.Cost.CompareTo(my.Cost);
						return diff;
					}
				}
			},
			{
				CardOrderType.SkillId,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderSkillIdUp,
					DownName = TermDefinition.Instance.SortOrderSkillIdDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						// Cards sharing the base card's master skill id sort ahead of the rest.
						// Without a base card both flags are false and only skill ids decide.
						bool xs = b != null && mx.SkillId == Master(b).SkillId;
						bool ys = b != null && my.SkillId == Master(b).SkillId;
						if (xs != ys)
						{
							return xs ? -1 : 1;
						}
						return mx.SkillId.CompareTo(my.SkillId);
					},
					Selector = (x, baseCard) => 
					{
						// Without a base card nothing is filtered out.
						if (baseCard == null)
						{
							return true;
						}
						// A card is kept when at least one of its skill ids also occurs among the
						// base card's skill ids; a card with no skills is dropped.
						IEnumerable<int> a = baseCard.Skill.Select(s => s.SkillId);
						IEnumerable<int> b = x.Skill.Select(s => s.SkillId);
						return a.Intersect(b).Any();
					}
				}
			},
			{
				CardOrderType.CombatPowerOfOriginal,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderCombatPowerOfOriginalTextUp,
					DownName = TermDefinition.Instance.SortOrderCombatPowerOfOriginalTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						int vx = GameModel.Current.Card.GetCombatPower(x.CardId, false);
						int vy = GameModel.Current.Card.GetCombatPower(y.CardId, false);
						return vx.CompareTo(vy);
					}
				}
			},
			{
				CardOrderType.AttackOfOriginal,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderAttackOfOriginalTextUp,
					DownName = TermDefinition.Instance.SortOrderAttackOfOriginalTextDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						double vx = GameModel.Current.Card.GetCardParameter(x.CardId, CardCharacterMaster.CardParameter.ATTACK, false);
						double vy = GameModel.Current.Card.GetCardParameter(y.CardId, CardCharacterMaster.CardParameter.ATTACK, false);
						return vx.CompareTo(vy);
					}
				}
			},
			{
				CardOrderType.DestroyOfOriginal,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderDestroyOfOriginalUp,
					DownName = TermDefinition.Instance.SortOrderDestroyOfOriginalDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						double vx = GameModel.Current.Card.GetCardParameter(x.CardId, CardCharacterMaster.CardParameter.DESTROY, false);
						double vy = GameModel.Current.Card.GetCardParameter(y.CardId, CardCharacterMaster.CardParameter.DESTROY, false);
						return vx.CompareTo(vy);
					}
				}
			},
			{
				CardOrderType.AbilityRank,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderAbilityRankUp,
					DownName = TermDefinition.Instance.SortOrderAbilityRankDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						int diff;
						// The ability master is looked up in every comparison. Ties on rank fall
						// to ability id and then card number, and the last check returns diff
						// either way.
						CardAbilityMaster xa = GameModel.Current.Master.GetAbilityMaster(x.AbilityId);
						CardAbilityMaster ya = GameModel.Current.Master.GetAbilityMaster(y.AbilityId);
						diff = xa.AbilityRank.CompareTo(ya.AbilityRank);
						if (diff != 0)
						{
							return diff;
						}
						diff = xa.AbilityId.CompareTo(ya.AbilityId);
						if (diff != 0)
						{
							return diff;
						}
						diff = mx.CardNumber.CompareTo(my.CardNumber);
						if (diff != 0)
						{
							return diff;
						}
						return diff;
					}
				}
			},
			{
				CardOrderType.ElementResistance,
				new CardOrderDescription
				{
					UpName = TermDefinition.Instance.SortOrderElementResistanceUp,
					DownName = TermDefinition.Instance.SortOrderElementResistanceDown,
					Comparer = (x, mx, y, my, b, mb) =>
					{
						int diff;
						// Each card is reduced to its highest element resistance, capped at 100,
						// and that element's position. Ties fall to position, ability id and card
						// number.
						MaxIndex xm = GetMaxElementResistance(x, mx);
						MaxIndex ym = GetMaxElementResistance(y, my);
						diff = xm.Max.CompareTo(ym.Max);
						if (diff != 0)
						{
							return diff;
						}
						diff = xm.Index.CompareTo(ym.Index);
						if (diff != 0)
						{
							return diff;
						}
						diff = x.AbilityId.CompareTo(y.AbilityId);
						if (diff != 0)
						{
							return diff;
						}
						diff = mx.CardNumber.CompareTo(my.CardNumber);
						if (diff != 0)
						{
							return diff;
						}
						return diff;
					}
				}
			},
		};

		#endregion

		
		//---------------------------
		// データ型定義
		#region データ型定義

		// 比較関数インターフェース
		delegate int Comparer(CardCharacter x, CardCharacterMaster mx, CardCharacter y, CardCharacterMaster my, CardCharacter baseCard, CardCharacterMaster mb);

		// 選択関数インターフェース
		delegate bool Selector(CardCharacter x, CardCharacter baseCard);

		// 並び替えの説明情報クラス
		class CardOrderDescription
		{
			/// <summary>
			/// UpName is shown for Descending false and DownName for true. A null DownName keeps
			/// the type out of the descending entries of OrderSettings.
			/// </summary>
			public string UpName { get; set; }
			public string DownName { get; set; }
			/// <summary>
			/// Optional filter; when null, every item is kept.
			/// </summary>
			public Selector Selector { get; set; }
			public Comparer Comparer { get; set; }
			public IEnumerable<CardViewModel> Sort(
				IEnumerable<CardViewModel> list,
				CardCharacter baseCard,
				bool descending
				)
			{
				// A fresh comparer for each call carries the base card and this entry's delegate.
				CardComparer comparer = new CardComparer
				{
					BaseCard = baseCard,
					Comparer = Comparer
				};

				if (Selector != null)
				{
					// Where is lazy, so the filter runs only when ToList below enumerates the
					// list.
					list = list.Where(x => Selector(x.Card, baseCard));
				}

				// Sorting a new list leaves the caller's sequence untouched. List.Sort is not
				// stable, so the card number and id tie-breaks in CardComparer are what keep equal
				// keys in a fixed order.
				List<CardViewModel> result = list.ToList();
				result.Sort(comparer);
				// The sort leaves the smallest key first; with descending false the list is
				// reversed so the largest comes first.
				if (!descending)
				{
					result.Reverse();
				}
				return result;
			}
		}

		// 比較関数クラス
		class CardComparer : IComparer<CardViewModel>
		{
			public CardCharacter BaseCard { get; set; }
			public Comparer Comparer { get; set; }
			/// <summary>
			/// Master records are looked up again for every comparison. mb stays null without a
			/// base card, and the Recommend and SkillId delegates check for that through their
			/// base-card argument.
			/// </summary>
			public int Compare(CardViewModel vmx, CardViewModel vmy)
			{
				CardCharacter x = vmx.Card;
				CardCharacter y = vmy.Card;
				CardCharacterMaster mx = Master(x);
				CardCharacterMaster my = Master(y);
				CardCharacterMaster mb = (BaseCard != null) ? Master(BaseCard) : null;
				int diff = Comparer(x, mx, y, my, BaseCard, mb);
				if (diff != 0)
				{
					return diff;
				}

				// Ties on the entry's keys fall to card number and then card id, which gives a
				// total order for distinct cards.
				diff = mx.CardNumber.CompareTo(my.CardNumber);
				if (diff != 0)
				{
					return diff;
				}

				return x.CardId.CompareTo(y.CardId);
			}
		}

		/// <summary>
		/// Result of GetMaxElementResistance: the capped highest value and the index of the element
		/// holding it.
		/// </summary>
		struct MaxIndex
		{
			public int Max { get; set; }
			public int Index { get; set; }
		}


		#endregion



		//-------------------------
		// オブジェクト状態
		#region インスタンス

		private CardCharacter BaseCard { get; set; }
		private bool Descending { get; set; }
		/// <summary>
		/// Set once in Get; Sort and Name both read through it.
		/// </summary>
		private CardOrderDescription Description { get; set; }

		public IEnumerable<CardViewModel> Sort(IEnumerable<CardViewModel> list)
		{
			return Description.Sort(list, BaseCard, Descending);
		}

		/// <summary>
		/// Returns null when Descending is true and the entry has no down name, as for Acquisition
		/// and Recommend.
		/// </summary>
		public string Name
		{
			get
			{
				if (Descending)
				{
					return Description.DownName;
				}
				else
				{
					return Description.UpName;
				}
			}
		}

		#endregion




		//-----------------------------------------
		// 静的メソッド
		#region 静的メソッド


		/// <summary>
		/// 指定のタイプの並び替え情報を取得する。
		/// </summary>
		public static CardOrder Get(CardOrderType type, CardCharacter baseCard, bool descending)
		{
			// The indexer throws KeyNotFoundException for a type missing from the table. The base
			// card and direction are stored as given, without checks.
			CardOrderDescription desc = _desc[type];
			return new CardOrder
			{
				Description = desc,
				BaseCard = baseCard,
				Descending = descending
			};
		}

		/// <summary>
		/// カード情報からカードマスターを取得する。
		/// </summary>
		static CardCharacterMaster Master(CardCharacter c)
		{
			return	GameModel.Current.Card.Cards.GetMaster(c);
		}
		

		/// <summary>
		/// 設定情報に名前を入力する。
		/// </summary>
		public static void FillSettingName(OrderSetting s)
		{
			// Uses the same table lookup as Get, so an unknown type throws here too.
			CardOrderDescription desc = _desc[s.Type];
			if (s.Descending)
			{
				s.Name = desc.DownName;
			}
			else
			{
				s.Name = desc.UpName;
			}
		}

		/// <summary>
		/// 設定情報に名前を入力する。
		/// </summary>
		public static void FillSettingName(IEnumerable<OrderSetting> settings)
		{
			foreach (OrderSetting s in settings)
			{
				FillSettingName(s);
			}
		}


		/// <summary>
		/// Each enumeration builds new OrderSetting objects in the dictionary's enumeration order:
		/// an ascending entry for every type, then a descending one where DownName is set.
		/// </summary>
		public static IEnumerable<OrderSetting> OrderSettings
		{
			get
			{
				foreach (var desc in _desc)
				{
					var vm = new OrderSetting();
					vm.Name = desc.Value.UpName;
					vm.Type = desc.Key;
					vm.Descending = false;
					yield return vm;

					if (desc.Value.DownName != null)
					{
						vm = new OrderSetting();
						vm.Name = desc.Value.DownName;
						vm.Type = desc.Key;
						vm.Descending = true;
						yield return vm;
					}
				}
			}
		}

		/// <summary>
		/// Sums the master's base resistances with the card's own values element by element,
		/// treating null as 0. Returns the first largest value, capped at 100, together with its
		/// index.
		/// </summary>
		static MaxIndex GetMaxElementResistance(CardCharacter card, CardCharacterMaster cardMaster )
		{
			IEnumerable<int> r = null;
			// Without card values, only the master's base values are used.
			if (ReferenceEquals(card.ElementResistance, null))
			{
				r = cardMaster.BaseElementResistance.Select(x => (x == null) ? 0 : x.Value);
			}
			else
			{
				// Zip stops at the shorter sequence. Example: base values 10, 30, null and card
				// values 5, 80, 0 give 15, 110, 0.
				r = cardMaster.BaseElementResistance.Zip(card.ElementResistance, (x1, y1) => ((x1 == null) ? 0 : x1.Value) + ((y1 == null) ? 0 : y1.Value));
			}

			// max starts at 0, so if no value is positive the result is Max 0, Index 0, and the
			// strict less-than keeps the earlier index on ties. For 15, 110, 0 the loop settles on
			// 110 at index 1, and the result is Max 100, Index 1.
			int max = 0;
			int maxIndex = 0;
			int index = 0;
			foreach (var v in r)
			{
				if (max < v)
				{
					max = v;
					maxIndex = index;
				}
				index++;
			}

			return new MaxIndex
			{
				Max = Math.Min(max, 100),
				Index = maxIndex
			};
		}

		#endregion




	}
}
