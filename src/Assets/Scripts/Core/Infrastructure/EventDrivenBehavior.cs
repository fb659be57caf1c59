/*
 * Base MonoBehaviour that collects cleanup steps for event subscriptions and runs them all when
 * Unity destroys the object. Subclasses register through the AddDisposable overloads; an override
 * of OnDestroy must call the base to keep this.
 */
using System;
using UnityEngine;

namespace FennoRo.Infrastructure
{
    public class EventDrivenBehavior : MonoBehaviour
    {
        private Disposer _disposer = new Disposer();

        protected void AddDisposable<T>(T obj, Action<T> onDispose)
        {
            this._disposer.Add(new EventRemover(() => onDispose(obj)));
        }

        protected void AddDisposable(Action onDispose)
        {
            this._disposer.Add(new EventRemover(onDispose));
        }

        protected void AddDisposable(IDisposable d)
        {
            this._disposer.Add(d);
        }

        protected void Dispose()
        {
            this._disposer.Dispose();
        }

        protected virtual void OnDestroy()
        {
            this.Dispose();
        }
    }
}
