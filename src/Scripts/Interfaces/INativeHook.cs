/*
 * Exposes one event, MessageReceived, carrying two string arguments.
 */
using System;

namespace FennoRo.Models
{
	public interface INativeHook
	{
		event Action<string, string> MessageReceived;
	}
}
