/*
 * Collects IDisposable items, or actions wrapped in ActionDisposer, and disposes them together in
 * insertion order. Dispose then empties the list, so a second call does nothing and the Disposer
 * can be refilled. Add drops null items, while a null action makes ActionDisposer throw
 * ArgumentNullException.
 */
using System;
using System.Collections.Generic;

namespace FennoRo.Infrastructure
{
    public class Disposer : IDisposable, IEnumerable<IDisposable>
    {
        public Disposer()
        {
        }

        public Disposer(IDisposable item)
        {
            this.Add(item);
        }

        public Disposer(Action onDispose)
            : this(new ActionDisposer(onDispose))
        {
        }

        private List<IDisposable> _items = new List<IDisposable>();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Add(IDisposable item)
        {
            if (item != null)
            {
                this._items.Add(item);
            }
        }

        public void Add(Action onDispose)
        {
            this.Add(new ActionDisposer(onDispose));
        }

        public void Dispose()
        {
            // If an item throws here, later items are not disposed and the list is not cleared.
            foreach (var item in this._items)
            {
                item.Dispose();
            }
            this._items.Clear();
        }

        public IEnumerator<IDisposable> GetEnumerator()
        {
            return this._items.GetEnumerator();
        }
    }

    public class ActionDisposer : IDisposable
    {
        private Action _onDispose;

        public ActionDisposer(Action onDispose)
        {
            if (onDispose == null)
            {
                throw new ArgumentNullException();
            }
            this._onDispose = onDispose;
        }

        public void Dispose()
        {
            this._onDispose.Invoke();
        }
    }
}
