/*
 * Subscribes a handler to an event found by name through reflection and returns an EventRemover
 * that unsubscribes it on Dispose; with no public event of that name GetEvent returns null and the
 * call throws.
 */
using System;
using System.Reflection;

namespace FennoRo.Infrastructure.Extensions
{
    public static class EventExtensions
    {
        public static IDisposable Subscribe(this object target, string eventName, Delegate handler)
        {
            var type = target.GetType();
            EventInfo ev = type.GetEvent(eventName);
            ev.AddEventHandler(target, handler);
            return new EventRemover(target, ev, handler);
        }
    }
}
