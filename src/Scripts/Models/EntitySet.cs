/*
 * Caches entities that have integer IDs, filled either by Init or by a subclass's Load that
 * reports through success and error callbacks. A loading flag keeps a second Load from starting
 * while one runs, and Invalidate defers a reload to the next LoadIfInvalid. Edits change the list
 * in place and raise Updated, while Init and a successful Load raise Loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using FennoRo.RPC;

namespace FennoRo.Models
{
	public abstract class EntitySet<T> : IEnumerable<T> where T : IEntityItem
	{


        protected IList<T> _cache;
		private bool _isLoading;

		protected EntitySet()
		{
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public event Action<IEnumerable<T>> Loaded;

		public IEnumerable<T> Cache
		{
			get
			{
				return _cache;
			}
		}

		public void Init(IEnumerable<T> items)
		{
			_cache = new List<T>(items);
			var handler = Loaded;
			if (handler != null)
			{
				handler(_cache);
			}
		}

		public void Clear()
		{
			if (_cache != null)
			{
				_cache.Clear();
			}
		}

		public enum EntitySetUpdateType
		{
			Add,
			Remove,
			Replace
		}

		public event Action<EntitySetUpdateType, IEnumerable<T>> Updated;

		protected abstract IEnumerator Load(Action<IList<T>> Loaded, Action OnError);

		public IEnumerator Load()
		{
			// Returns an empty routine while a load is running. The flag clears on success or
			// error, and an error leaves the previous cache in place.
			if (_isLoading)
			{
				return Util.EmptyRoutine();
			}
			_isLoading = true;
			return Load(x =>
			{
				_cache = x;
				var handler = Loaded;
				if (handler != null)
				{
					handler(x);
				}
				_isLoading = false;
			}, () =>
			{
				_isLoading = false;
			});
		}

		public void Add(T item)
		{
			_cache.Add(item);
			RaiseUpdated(EntitySetUpdateType.Add, new[] { item });
		}

		public void Replace(T item)
		{
			var index = 0;
			foreach (var x in _cache)
			{
				if (x.EntityId == item.EntityId)
				{
					break;
				}
				index++;
			}
			// When no item matches the EntityId, index ends equal to Count, so the item is
			// appended and reported as Add, not Replace.
			if (index == _cache.Count)
			{
				Add(item);
			}
			else
			{
				_cache[index] = item;
				RaiseUpdated(EntitySetUpdateType.Replace, new[] { item });
			}
		}

        public void Remove(T item)
		{
			_cache.Remove(item);
			RaiseUpdated(EntitySetUpdateType.Remove, new[] { item });
		}

		//新しくリスト作成してリストを入れ替えるのではなく
		//すでにあるリストから削除する。
		//多い場合に時間がかかるので
        public void RemoveRange(IEnumerable<T> items)
        {
            foreach (var item in items) {
                _cache.Remove(item);
            }

			RaiseUpdated(EntitySetUpdateType.Remove, items);
		}

		public void RemoveById(int id)
		{
			var item = GetById(id);
			if (item != null)
			{
				Remove(item);
			}
		}

		public void RemoveByIds(IEnumerable<int> ids)
		{
			// IDs not in the cache yield default(T) from Find and are passed to RemoveRange with
			// the rest.
			var items = Find(ids).ToList();
			if (items.Count() > 0)
			{
				RemoveRange(items);
			}
		}

		IEnumerable<T> Find(IEnumerable<int> ids)
		{
			foreach (var id in ids)
			{
				yield return GetById(id);
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			// Before any load the set enumerates as empty, so GetById returns default(T).
			if (Cache == null) return ((IEnumerable<T>)new T[0]).GetEnumerator();
			return Cache.GetEnumerator();
		}

		public int Count()
		{
			if (_cache == null)
			{
				return 0;
			}
			return _cache.Count;
		}

		public T First()
		{
			if (_cache == null || _cache.Count == 0)
			{
				return default(T);
			}
			return _cache[0];
		}

		private bool isInvalid;

		/// <summary>
		/// 無効状態にする。次のLoadIfInvalidの呼び出しで更新される。
		/// </summary>
		public void Invalidate()
		{
			isInvalid = true;
		}

		public IEnumerator LoadIfInvalid()
		{
			if (isInvalid)
			{
				// Clears the flag before loading. If a load is already running, this gets the
				// empty routine and the invalidation is dropped.
				isInvalid = false;
				return Load();
			}
			return Util.EmptyRoutine();
		}

		#region 個々の取得

		/// <summary>
		/// 特定のIDからインスタンスを新規に取得します
		/// </summary>
		public T GetById(int id)
		{
			foreach (var x in this)
			{
				if (x.EntityId == id)
				{
					return x;
				}
			}
			return default(T);
		}

		#endregion

		private void RaiseUpdated(EntitySetUpdateType type, IEnumerable<T> items)
		{
			var handler = Updated;
			if (handler != null)
			{
				handler(type, items);
			}
		}
	}
}
