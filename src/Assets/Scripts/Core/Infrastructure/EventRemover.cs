/*
 * Wraps an unsubscribe step as IDisposable, either a given action or a reflection-based removal of
 * a handler from an event; Dispose runs it on every call.
 */
using System;
using System.Reflection;

namespace FennoRo.Infrastructure
{
    public class EventRemover : IDisposable
    {
        private Action _remover;

        public EventRemover(Action remover)
        {
            this._remover = remover;
        }

        public EventRemover(object target, EventInfo e, Delegate handler)
        {
            this._remover = () => e.RemoveEventHandler(target, handler);
        }

        public void Dispose()
        {
            this._remover.Invoke();
        }
    }
}
