/*
 * Orders a list of cards and splits it into pages for display. CardListViewModel wraps each source
 * card in a CardViewModel. It sorts the wrappers with the CardOrder picked by the current
 * OrderSetting and base card, and hands out the current page as a PageItems window over the sorted
 * list. Setting Source rebuilds and re-sorts the wrappers, keeping deck flags by card id. Setting
 * OrderSetting or BaseCard re-sorts and raises OrderChanged, and each page move raises
 * PageIndexChanged.
 */
namespace FennoRo.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using FennoRo.RPC;
	using UnityEngine;
	
	#region Page items information
	/// <summary>
	/// Item for current page
	/// </summary>
	public class PageItems
	{
		private int _top;
		private IList<CardViewModel> _cards;
		private int _cardsPerPage;

		internal PageItems(IList<CardViewModel> cards, int top, int cardsPerPage)
		{
			_cards = cards;
			_top = top;
			_cardsPerPage = cardsPerPage;
		}

		public CardViewModel this[int i]
		{
			// The index is relative to the page top, so callers keep it below Count.
			get { return _cards[_top + i]; }
		}

		public int Count
		{
			get
			{
				// With 23 cards and 10 per page, top 20 gives 3, top 10 gives 13 capped to 10, and
				// top 30 gives -7 clamped to 0.
				int count = _cards.Count - _top;
				if (count < 0)
				{
					return 0;
				}
				else if (count > _cardsPerPage)
				{
					return _cardsPerPage;
				}
				else
				{
					return count;
				}
			}
		}
	}

	public class CardViewModel
	{
		private bool _isIncludeTroopBonus = true;
		
		public CardCharacter Card { get; set; }

			
		public bool IsDeckSet { get; set; }

		
		public bool IsIncludeTroopBonus
		{
			get
			{
				return _isIncludeTroopBonus;
			}
			set
			{
				_isIncludeTroopBonus = value;
			}
		}
	}
	#endregion
	
	public class CardListViewModel
	{
		private IList<CardViewModel> _ordered;
		private int _count;
		private int _cardsPerPage;
		private List<CardViewModel> _original;
		private CardCharacter _baseCard;
		private bool wasFirstPageReset;
		private OrderSetting _setting;
		private IEnumerable<CardCharacter> _source;
		private int _pageIndex;

		public event Action OrderChanged;
		public event Action ItemsUpdated;
		public event Action PageIndexChanged;
		
		public CardListViewModel(int cardsPerPage)
		{
			_cardsPerPage = cardsPerPage;
			_setting = new OrderSetting()
			{
				Type = CardOrderType.Acquisition,
			};
			CardOrder.FillSettingName(this.OrderSetting);
			// Source is still null here, so this only sets _ordered to an empty list, which lets
			// CurrentPageItems be read before any source is set.
			OnSourceUpdated();
		}
		
		private int IndexOfPageTop
		{
			get { return _cardsPerPage * PageIndex; }
		}
		
		
		private void OnOrderChanged()
		{
			// Until a non-null Source is set, a new order or base card is only stored, and the
			// sort happens in OnSourceUpdated.
			if (_original == null)
			{
				return;
			}
			var order = this.Order;
			_ordered = order.Sort(_original).ToList();
			
			var handler = this.OrderChanged;
			if (handler != null)
			{
				handler();
			}
		}

		public void SetIsDeckSet(int id,bool isDeckSet)
		{
			// Matches on CardId, and an id that is not in the list is ignored.
			var cvm = _original.FirstOrDefault(x => x.Card.CardId == id);
			if (cvm != null)
			{
				cvm.IsDeckSet = isDeckSet;
			}
		}

		public void SetIsIncludeTroopBonus(bool isIncludeTroopBonus)
		{
			foreach (var i in _ordered)
			{
				i.IsIncludeTroopBonus = isIncludeTroopBonus;
			}
		}
		
		/// <summary>
		/// Builds fresh wrappers and copies IsDeckSet from the old wrapper with the same CardId.
		/// Cards with no match start false, and IsIncludeTroopBonus is not copied, so it starts
		/// true again.
		/// </summary>
		private static List<CardViewModel> ToViewModel(IEnumerable<CardCharacter> list, IEnumerable<CardViewModel> oldList)
		{
			var vmList = list.Select(x => new CardViewModel()
			{
				Card = x,
			}).ToList();
			if (oldList != null)
			{
				foreach (var i in vmList)
				{
					var id = i.Card.CardId;
					var old = oldList.FirstOrDefault(x => x.Card.CardId == id);
					i.IsDeckSet = old != null && old.IsDeckSet;
				}
			}
			return vmList;
		}

		public CardCharacter BaseCard
		{
			get
			{
				return _baseCard;
			}
			set
			{
				_baseCard = value;
				OnOrderChanged();
			}
		}

		public int? BaseCardId
		{
			get { return BaseCard == null ? (int?)null : BaseCard.CardId; }
		}
		
		public OrderSetting OrderSetting
		{
			get { return _setting; }
			set
			{
				// Only the first assignment resets the page to zero, and later ones keep the
				// current page.
				if (!wasFirstPageReset)
				{
					wasFirstPageReset = true;
					PageIndex = 0;
				}
				_setting = value;
				OnOrderChanged();
			}
		}
		
		public CardOrder Order
		{
			get { return CardOrder.Get(this.OrderSetting.Type, this.BaseCard, this.OrderSetting.Descending); }
		}

		private void RaiseItemsUpdated()
		{
			var handler = this.ItemsUpdated;
			if (handler != null)
			{
				handler();
			}
		}

		public IEnumerable<CardCharacter> Source
		{
			get { return _source; }
			set
			{
				_source = value;
				OnSourceUpdated();
			}
		}

		private void OnSourceUpdated()
		{
			if (Source == null)
			{
				_ordered = new List<CardViewModel>();
				return;
			}
			// Stored for PageNum, which uses the source count rather than the list length.
			_count = Source.Count();
			_original = ToViewModel(Source, _original);
			var order = this.Order;
			_ordered = order.Sort(_original).ToList();
		}

		private void RaisePageIndexChanged()
		{
			var handler = this.PageIndexChanged;
			if (handler != null)
			{
				handler();
			}
		}

		public int PageIndex
		{
			get { return _pageIndex; }
			private set
			{
				_pageIndex = value;
				RaisePageIndexChanged();
			}
		}
		
		public void PageReset()
		{
			PageIndex = 0;
		}
		
		public bool CanPageLeft
		{
			get { return PageIndex > 0; }
		}

        public int PageNum
		{
		  get
		  {
		      // Rounds up: 23 cards at 10 per page gives 22/10+1 = 3. With zero cards, -1/10
		      // truncates to 0, so the result is 1 page.
		      return (_count - 1)/_cardsPerPage + 1;
		  }
		}

		public PageItems CurrentPageItems
		{
			get
			{
				// Builds a new window on each read, starting at cardsPerPage times PageIndex in
				// the sorted list.
				return new PageItems(_ordered, IndexOfPageTop, _cardsPerPage);
			}
		}

		public void PageLeft()
		{
			if (!this.CanPageLeft)
			{
				return;
			}
			PageIndex--;
		}

		public void PageTop()
		{
			// Returns early on the first page, so no PageIndexChanged is raised for a move that
			// changes nothing.
			if (!this.CanPageLeft)
			{
				return;
			}
			PageIndex = 0;
		}
		
		public bool CanPageRight
		{
			// Pages run from 0 to PageNum-1, so with 3 pages a move right is allowed only from
			// pages 0 and 1.
			get { return PageIndex < PageNum - 1; }
		}

		public void PageRight()
		{
			if (!this.CanPageRight)
			{
				return;
			}
			PageIndex++;
		}

		public void PageEnd()
		{
			if (!this.CanPageRight)
			{
				return;
			}
			PageIndex = PageNum - 1;
		}
	}

	#region Order setting
	public class OrderSetting
	{
		public string Name { get; set; }

		public bool Descending { get; set; }

		public CardOrderType Type { get; set; }
	}
	#endregion
	
}
