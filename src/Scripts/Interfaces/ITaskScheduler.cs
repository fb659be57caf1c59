/*
 * Task scheduler that starts and cancels tasks, lists the running ones, suspends and resumes, and
 * shuts down with a timeout and a completion callback.
 */
using System.Collections.Generic;
using Solleren.IteratorTasks;

namespace FennoRo.Models
{
	public interface ITaskScheduler
	{
		object StartTask(Task task);
		void CancelTask(Task task);
		IEnumerable<Task> RunningTasks { get; }
		
		void Shutdown(System.Action whenAll);
		bool IsShuttingDown { get; }
		void SetShutdownTimeout(int seconds);
		
		void Suspend();
		void Resume();
		bool IsSuspend { get; }
	}
}
