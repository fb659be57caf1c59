/*
 * Registers an update action at an integer interval and returns an IDisposable handle.
 */
namespace FennoRo.Models
{
	public interface IUpdater
	{
		System.IDisposable RegisterIntervalUpdate(int interval, System.Action update);
	}
}
