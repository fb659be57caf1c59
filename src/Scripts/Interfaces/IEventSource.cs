/*
 * Event source where callbacks subscribe for TArg values and which can be cleared.
 */
namespace FennoRo.Models
{
	public interface IEventSource<TArg>
	{
		void Subscribe(System.Action<TArg> callback);
		void Clear();
	}
}
