/*
 * Holds at most one callback. Subscribe replaces any earlier callback, Clear drops it, and
 * RaiseEvent calls it only when one is set.
 */
using System;

public interface IEventSource<TArg>
{
	void Subscribe(Action<TArg> callback);
}

namespace FennoRo.Models
{
	public class EventSource<TArg> : IEventSource<TArg>
	{
		private Action<TArg> _callback;

		public void Subscribe(Action<TArg> callback)
		{
			_callback = callback;
		}

		public void Clear()
		{
			_callback = null;
		}

		public void RaiseEvent(TArg arg)
		{
			if (_callback != null)
			{
				_callback(arg);
			}
		}
	}
}
