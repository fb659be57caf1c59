using System;
using System.Collections;

namespace Solleren.IteratorTasks
{
	/// <summary>
	/// A task with a result. The routine reports the result through the Action it is given; the task ends
	/// when the routine ends (with default(T) if the routine never reported one).
	/// </summary>
	public class Task<T> : Task
	{
		private T _result;

		public Task(Func<Action<T>, IEnumerator> routine)
		{
			SetRoutine(() => routine == null ? null : routine(Report));
		}

		// A task completed from outside (TaskCompletionSource, Task.Return).
		internal Task()
		{
		}

		/// <summary>
		/// The result of a successful task; default(T) while running.
		/// Reading it on a failed or cancelled task throws its Error.
		/// </summary>
		public T Result
		{
			get
			{
				if (Status == State.Faulted || Status == State.Canceled)
					throw Error ?? new AggregateException();
				return _result;
			}
		}

		private void Report(T value)
		{
			if (!IsDone)
				_result = value;
		}

		internal bool SetResult(T value)
		{
			if (IsDone)
				return false;
			_result = value;
			Finish(State.RanToCompletion, null);
			return true;
		}

		/// <summary>Calls the callback when the task ends, whatever the outcome (at once if it has ended).</summary>
		public Task<T> OnComplete(Action<Task<T>> callback)
		{
			if (callback != null)
				base.OnComplete(t => callback(this));
			return this;
		}

		/// <summary>Runs the routine made from the result after this task succeeds; it reports the new result.</summary>
		public Task<U> ContinueWith<U>(Func<T, Action<U>, IEnumerator> continuation)
		{
			var antecedent = this;
			return new Task<U>(success => ContinueWithRoutine(antecedent, continuation, success));
		}

		private static IEnumerator ContinueWithRoutine<U>(Task<T> antecedent, Func<T, Action<U>, IEnumerator> continuation, Action<U> success)
		{
			if (!antecedent.IsDone)
				yield return antecedent;
			ThrowIfFailed(antecedent);

			var routine = continuation(antecedent.Result, success);
			if (routine != null)
				yield return routine;
		}

		/// <summary>Runs the task made from the result after this task succeeds, and ends with its result.</summary>
		public Task<U> ContinueWithTask<U>(Func<T, Task<U>> continuation)
		{
			var antecedent = this;
			return new Task<U>(success => ContinueWithTaskRoutine(antecedent, () => continuation(antecedent.Result), success));
		}

		/// <summary>After this task succeeds, ends with the selector applied to the result.</summary>
		public Task<U> Select<U>(Func<T, U> selector)
		{
			var antecedent = this;
			return new Task<U>(success => SelectRoutine(antecedent, () => selector(antecedent.Result), success));
		}
	}
}
