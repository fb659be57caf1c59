/*
 * Lifecycle states of a task: created, running, completed, canceled or faulted.
 */
namespace Solleren.IteratorTasks
{
	public enum TaskStatus
	{
		Created = 0,
		Running = 1,
		RanToCompletion = 2,
		Canceled = 3,
		Faulted = 4,
	}
}
