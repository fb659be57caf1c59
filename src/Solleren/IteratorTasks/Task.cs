using System;
using System.Collections;
using System.Collections.Generic;

namespace Solleren.IteratorTasks
{
	/// <summary>
	/// A task driven by stepping: it is itself the IEnumerator a scheduler (a Unity coroutine) steps.
	/// </summary>
	/// <remarks>
	/// Rules:
	/// - A task is Running from construction. Its routine is created and run only when the task is stepped.
	/// - MoveNext steps the routine. When the routine yields an IEnumerator (a nested routine or a Task),
	///   that one is stepped inline, stack-wise, so Current only ever holds plain values (null, WaitForSeconds, WWW...).
	///   MoveNext returns false exactly when the task is done.
	/// - MoveNext never throws: an exception from the routine ends the task, Faulted, with the exception in Error
	///   (Canceled instead when every exception is an OperationCanceledException).
	/// - Continuations (ContinueWith, ContinueWithTask, Select) are Running tasks of their own. Stepping a
	///   continuation steps its antecedent first (inline, as a nested routine), so a scheduler given only the
	///   outermost continuation runs the whole chain. An antecedent that is stepped directly by someone else
	///   (its MoveNext has been called, e.g. by a scheduler) is not stepped again by the continuation, which
	///   just waits for it; this avoids resuming a routine twice past the same yield instruction.
	///   When the antecedent fails, the continuation ends with its errors and status without running.
	/// - OnComplete callbacks fire once, on success and failure alike, at once if the task is already done.
	///   An exception thrown by a callback is added to Error (a successful task then becomes Faulted).
	/// </remarks>
	public class Task : IEnumerator
	{
		public enum State
		{
			Running,
			RanToCompletion,
			Canceled,
			Faulted,
		}

		// Creates the routine at the first step; null for tasks completed from outside (TaskCompletionSource).
		private Func<IEnumerator> _start;
		private Stack<IEnumerator> _stack;
		private object _current;
		private List<Exception> _errors;
		private AggregateException _error;
		private List<Action<Task>> _callbacks;
		private bool _stepping;
		private bool _steppedDirectly;

		public Task(IEnumerator routine)
			: this()
		{
			_start = () => routine;
		}

		public Task(Func<IEnumerator> routine)
			: this()
		{
			_start = routine ?? (() => null);
		}

		internal Task()
		{
			Status = State.Running;
		}

		internal void SetRoutine(Func<IEnumerator> routine)
		{
			_start = routine;
		}

		public State Status { get; private set; }

		public bool IsDone
		{
			get { return Status != State.Running; }
		}

		public bool IsCanceled
		{
			get { return Status == State.Canceled; }
		}

		public bool IsFaulted
		{
			get { return Status == State.Faulted; }
		}

		/// <summary>The errors of a failed or cancelled task; null while running and on success.</summary>
		public AggregateException Error
		{
			get { return _error; }
		}

		/// <summary>Token source the routine watches; Cancel() cancels it, and the task ends Canceled at its next step once it is cancelled.</summary>
		public CancellationTokenSource Cancellation { get; set; }

		#region stepping

		public object Current
		{
			get { return _current; }
		}

		public bool MoveNext()
		{
			_steppedDirectly = true;
			object yielded;
			var running = Step(out yielded);
			_current = yielded;
			return running;
		}

		void IEnumerator.Reset()
		{
			throw new NotSupportedException("A task cannot be restarted.");
		}

		// Stepping by a parent routine or continuation that yielded this task.
		private bool StepAsChild(out object yielded)
		{
			yielded = null;
			if (IsDone)
				return false;
			if (_steppedDirectly)
				return true;    // someone else drives it: wait for it
			return Step(out yielded);
		}

		private bool Step(out object yielded)
		{
			yielded = null;
			if (IsDone)
				return false;
			if (_stepping)
				return true;    // re-entered from its own routine: that call just waits

			_stepping = true;
			try
			{
				Advance(out yielded);
			}
			finally
			{
				_stepping = false;
			}

			if (IsDone)
			{
				Unwind();
				yielded = null;
				return false;
			}
			return true;
		}

		private void Advance(out object yielded)
		{
			yielded = null;

			if (Cancellation != null && Cancellation.IsCancellationRequested)
			{
				Finish(State.Canceled, new Exception[] { new OperationCanceledException("The task was canceled.") });
				return;
			}

			if (_stack == null)
			{
				if (_start == null)
					return;     // completed from outside; keep waiting

				var start = _start;
				_start = null;
				_stack = new Stack<IEnumerator>();
				IEnumerator routine;
				try
				{
					routine = start();
				}
				catch (Exception e)
				{
					Fail(e);
					return;
				}
				if (routine != null)
					_stack.Push(routine);
			}

			while (!IsDone)
			{
				if (_stack.Count == 0)
				{
					Finish(State.RanToCompletion, null);
					return;
				}

				var top = _stack.Peek();

				var child = top as Task;
				if (child != null)
				{
					object childYield;
					if (child.StepAsChild(out childYield))
					{
						yielded = childYield;
						return;
					}
					_stack.Pop();
					continue;
				}

				object current;
				try
				{
					if (!top.MoveNext())
					{
						_stack.Pop();
						continue;
					}
					current = top.Current;
				}
				catch (Exception e)
				{
					_stack.Pop();
					Fail(e);
					return;
				}

				if (IsDone)
					return;     // ended from inside the routine (Cancel, ForceCancel)

				var nested = current as IEnumerator;
				if (nested != null)
				{
					_stack.Push(nested);
					continue;
				}

				yielded = current;
				return;
			}
		}

		// Drops the routines left on the stack of a task that ended early: disposes them (runs their finally
		// blocks) and cancels a nested task that only this task was stepping.
		private void Unwind()
		{
			var stack = _stack;
			_stack = null;
			if (stack == null)
				return;

			while (stack.Count > 0)
			{
				var e = stack.Pop();
				var child = e as Task;
				if (child != null)
				{
					if (Status == State.Canceled && !child._steppedDirectly)
						child.CancelCore(FirstError());
					continue;
				}

				var disposable = e as IDisposable;
				if (disposable != null)
				{
					try
					{
						disposable.Dispose();
					}
					catch (Exception)
					{
					}
				}
			}
		}

		#endregion

		#region completion

		internal void Finish(State state, IEnumerable<Exception> errors)
		{
			if (IsDone)
				return;

			Status = state;
			_current = null;
			if (errors != null)
			{
				_errors = new List<Exception>(errors);
				_error = _errors.Count > 0 ? new AggregateException(_errors) : null;
			}

			if (!_stepping)
				Unwind();

			var callbacks = _callbacks;
			_callbacks = null;
			if (callbacks != null)
			{
				foreach (var callback in callbacks)
				{
					Invoke(callback);
				}
			}
		}

		private void Fail(Exception e)
		{
			var propagated = e as Propagated;
			if (propagated != null)
			{
				Finish(propagated.State, propagated.Errors);
				return;
			}

			var errors = Flatten(e);
			var canceled = errors.TrueForAll(x => x is OperationCanceledException);
			Finish(canceled ? State.Canceled : State.Faulted, errors);
		}

		private static List<Exception> Flatten(Exception e)
		{
			var aggregate = e as AggregateException;
			if (aggregate != null && aggregate.InnerExceptions.Count > 0)
				return new List<Exception>(aggregate.Flatten().InnerExceptions);
			return new List<Exception> { e };
		}

		private Exception FirstError()
		{
			return _errors != null && _errors.Count > 0 ? _errors[0] : new OperationCanceledException("The task was canceled.");
		}

		private void Invoke(Action<Task> callback)
		{
			try
			{
				callback(this);
			}
			catch (Exception e)
			{
				AddCallbackError(e);
			}
		}

		private void AddCallbackError(Exception e)
		{
			// Reading Result of a failed task rethrows its own Error: nothing new.
			if (e == _error || (_errors != null && _errors.Contains(e)))
				return;

			if (_errors == null)
				_errors = new List<Exception>();
			_errors.AddRange(Flatten(e));
			_error = new AggregateException(_errors);
			if (Status == State.RanToCompletion)
				Status = State.Faulted;
		}

		/// <summary>Calls the callback when the task ends, whatever the outcome (at once if it has ended).</summary>
		public Task OnComplete(Action<Task> callback)
		{
			if (callback == null)
				return this;

			if (IsDone)
			{
				Invoke(callback);
			}
			else
			{
				if (_callbacks == null)
					_callbacks = new List<Action<Task>>();
				_callbacks.Add(callback);
			}
			return this;
		}

		/// <summary>
		/// Calls the handler with the flattened errors when the task ends with an error.
		/// Cancellations (OperationCanceledException) are left out, and the handler is not called when
		/// nothing else remains: a task stopped by ForceCancel is not reported as an error.
		/// Returns this task.
		/// </summary>
		public Task OnErrorAsOne(Action<IEnumerable<Exception>> handler)
		{
			return OnComplete(t =>
			{
				if (t._errors == null || handler == null)
					return;
				var errors = t._errors.FindAll(x => !(x is OperationCanceledException));
				if (errors.Count > 0)
					handler(errors);
			});
		}

		/// <summary>Calls the handler for each error of type TException when the task ends. Returns this task.</summary>
		public Task OnError<TException>(Action<TException> handler)
			where TException : Exception
		{
			return OnComplete(t =>
			{
				if (t._errors == null || handler == null)
					return;
				foreach (var e in t._errors.ToArray())
				{
					var match = e as TException;
					if (match != null)
						handler(match);
				}
			});
		}

		#endregion

		#region cancellation

		/// <summary>Cancels the token source (if any) and ends the task at once, Canceled.</summary>
		public void Cancel()
		{
			Cancel(null);
		}

		/// <summary>
		/// Cancels the token source (if any) and ends the task at once, Canceled, with the given error
		/// (an OperationCanceledException when null). Unlike a plain cancellation, a non-cancellation error
		/// given here is handed to OnErrorAsOne.
		/// </summary>
		public void Cancel(Exception error)
		{
			if (Cancellation != null)
				Cancellation.Cancel();
			CancelCore(error ?? new OperationCanceledException("The task was canceled."));
		}

		/// <summary>Ends the task at once, Canceled, firing OnComplete; the token source is left as is.</summary>
		public void ForceCancel()
		{
			CancelCore(new OperationCanceledException("The task was force-canceled."));
		}

		private void CancelCore(Exception error)
		{
			Finish(State.Canceled, Flatten(error));
		}

		#endregion

		#region continuations

		/// <summary>Runs the routine after this task succeeds.</summary>
		public Task ContinueWith(Func<IEnumerator> continuation)
		{
			var antecedent = this;
			return new Task(() => ContinueWithRoutine(antecedent, continuation));
		}

		private static IEnumerator ContinueWithRoutine(Task antecedent, Func<IEnumerator> continuation)
		{
			if (!antecedent.IsDone)
				yield return antecedent;
			ThrowIfFailed(antecedent);

			var routine = continuation();
			if (routine != null)
				yield return routine;
		}

		/// <summary>Runs the task made by the function after this task succeeds, and ends as that task ends.</summary>
		public Task ContinueWithTask(Func<Task> continuation)
		{
			var antecedent = this;
			return new Task(() => ContinueWithTaskRoutine(antecedent, continuation));
		}

		private static IEnumerator ContinueWithTaskRoutine(Task antecedent, Func<Task> continuation)
		{
			if (!antecedent.IsDone)
				yield return antecedent;
			ThrowIfFailed(antecedent);

			var next = continuation();
			if (next == null)
				yield break;
			if (!next.IsDone)
				yield return next;
			ThrowIfFailed(next);
		}

		/// <summary>Runs the task made by the function after this task succeeds, and ends with its result.</summary>
		public Task<U> ContinueWithTask<U>(Func<Task<U>> continuation)
		{
			var antecedent = this;
			return new Task<U>(success => ContinueWithTaskRoutine(antecedent, continuation, success));
		}

		internal static IEnumerator ContinueWithTaskRoutine<U>(Task antecedent, Func<Task<U>> continuation, Action<U> success)
		{
			if (!antecedent.IsDone)
				yield return antecedent;
			ThrowIfFailed(antecedent);

			var next = continuation();
			if (next == null)
				yield break;
			if (!next.IsDone)
				yield return next;
			ThrowIfFailed(next);
			success(next.Result);
		}

		/// <summary>After this task succeeds, ends with the value of the selector.</summary>
		public Task<U> Select<U>(Func<U> selector)
		{
			var antecedent = this;
			return new Task<U>(success => SelectRoutine(antecedent, selector, success));
		}

		internal static IEnumerator SelectRoutine<U>(Task antecedent, Func<U> selector, Action<U> success)
		{
			if (!antecedent.IsDone)
				yield return antecedent;
			ThrowIfFailed(antecedent);
			success(selector());
		}

		// Inside a routine: ends the running task with the errors and status of the failed task.
		internal static void ThrowIfFailed(Task task)
		{
			if (task._errors != null && task._errors.Count > 0)
				throw new Propagated(task.IsCanceled ? State.Canceled : State.Faulted, task._errors);
		}

		private sealed class Propagated : Exception
		{
			public Propagated(State state, List<Exception> errors)
				: base("Errors of another task.")
			{
				State = state;
				Errors = new List<Exception>(errors);
			}

			public State State { get; private set; }
			public List<Exception> Errors { get; private set; }
		}

		#endregion

		#region factories

		/// <summary>A task that has already succeeded.</summary>
		public static Task Empty()
		{
			var task = new Task();
			task.Finish(State.RanToCompletion, null);
			return task;
		}

		/// <summary>A task that has already succeeded with the value.</summary>
		public static Task<T> Return<T>(T value)
		{
			var task = new Task<T>();
			task.SetResult(value);
			return task;
		}

		/// <summary>
		/// A task that steps the tasks one after another (yield instructions cannot be awaited side by side
		/// in one coroutine) until all are done; it fails with the errors of those that failed, Canceled if
		/// they were all cancelled.
		/// </summary>
		public static Task WhenAllTask(params Task[] tasks)
		{
			return WhenAllTask((IEnumerable<Task>)tasks);
		}

		public static Task WhenAllTask(IEnumerable<Task> tasks)
		{
			var list = tasks == null ? new List<Task>() : new List<Task>(tasks);
			list.RemoveAll(t => t == null);
			return new Task(() => WhenAllRoutine(list));
		}

		private static IEnumerator WhenAllRoutine(List<Task> tasks)
		{
			foreach (var task in tasks)
			{
				if (!task.IsDone)
					yield return task;
			}

			var errors = new List<Exception>();
			var canceled = true;
			foreach (var task in tasks)
			{
				if (task._errors == null || task._errors.Count == 0)
					continue;
				errors.AddRange(task._errors);
				canceled &= task.IsCanceled;
			}
			if (errors.Count > 0)
				throw new Propagated(canceled ? State.Canceled : State.Faulted, errors);
		}

		#endregion
	}
}
