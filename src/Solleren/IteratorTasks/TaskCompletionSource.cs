namespace Solleren.IteratorTasks
{
	/// <summary>
	/// A task completed from outside (e.g. by a dialog button). Until then, stepping it just waits.
	/// </summary>
	public class TaskCompletionSource<T>
	{
		private readonly Task<T> _task = new Task<T>();

		public Task<T> Task
		{
			get { return _task; }
		}

		/// <summary>Ends the task at once with the value, firing OnComplete. Calls after the first are ignored.</summary>
		public void SetResult(T result)
		{
			_task.SetResult(result);
		}
	}
}
