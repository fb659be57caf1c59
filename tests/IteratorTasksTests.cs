/*
 * Tests an iterator-based task type by stepping each task by hand. Run calls MoveNext until IsDone
 * and collects Current from each step that returned true, so the collected list shows what a
 * scheduler would have waited on. The helper routines are plain C# iterators, so no code in them
 * runs before the first MoveNext. The tests follow results and errors through OnComplete, OnError,
 * Select and the continuations. They also check cancellation, WhenAllTask, and routines or tasks
 * yielded from inside a routine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solleren.IteratorTasks;
using Xunit;

namespace FennoRo.Tests
{
	// Tasks are stepped by hand the way CoroutineTaskScheduler does:
	// while (!task.IsDone) { if (task.MoveNext()) yield return task.Current; }
	public class IteratorTasksTests
	{
		// Stands for a Unity yield instruction (WaitForSeconds, WWW...).
		private sealed class Wait
		{
			public Wait(string name) { Name = name; }
			public string Name;
			public override string ToString() { return Name; }
		}

		private static List<object> Run(Task task)
		{
			var yielded = new List<object>();
			// The loop ends on IsDone, not on MoveNext's result, and a step that returns false
			// adds nothing to the list.
			for (var guard = 0; !task.IsDone; guard++)
			{
				Assert.True(guard < 1000, "the task never ends");
				if (task.MoveNext())
					yielded.Add(task.Current);
			}
			return yielded;
		}

		/// <summary>
		/// This is an iterator, so the name is logged on the first MoveNext and not when Log is
		/// called. The tests rely on this to show that building a task or a chain runs none of its
		/// routines.
		/// </summary>
		private static IEnumerator Log(List<string> log, string name, params object[] yields)
		{
			log.Add(name);
			foreach (var y in yields)
				yield return y;
		}

		/// <summary>
		/// Success is called after the last yield, so the value arrives only on the step past the
		/// final wait. With 42 and the yields w1 and null, the iterator yields twice, and its third
		/// MoveNext hands over 42 and ends.
		/// </summary>
		private static IEnumerator Produce<T>(List<string> log, string name, T value, Action<T> success, params object[] yields)
		{
			log.Add(name);
			foreach (var y in yields)
				yield return y;
			success(value);
		}

		private static IEnumerator Throw(Exception error, params object[] yields)
		{
			foreach (var y in yields)
				yield return y;
			throw error;
		}

		[Fact]
		public void CompletesAndFiresOnCompleteOnce()
		{
			var log = new List<string>();
			var w1 = new Wait("w1");
			var task = new Task<int>(success => Produce(log, "run", 42, success, w1, null));
			var completed = 0;
			Assert.Same(task, task.OnComplete(t => completed++));

			Assert.Equal(Task.State.Running, task.Status);
			Assert.Empty(log);  // the routine only runs when stepped

			Assert.True(task.MoveNext());
			Assert.Same(w1, task.Current);
			Assert.False(task.IsDone);
			Assert.Equal(0, completed);

			Run(task);
			Assert.Equal(Task.State.RanToCompletion, task.Status);
			Assert.Null(task.Error);
			Assert.Equal(42, task.Result);
			Assert.False(task.MoveNext());
			Assert.Equal(1, completed);

			// a callback added after the end fires at once
			var late = 0;
			task.OnComplete(t => late += t.Result);
			Assert.Equal(42, late);
			Assert.Equal(1, completed);

			Assert.True(Task.Empty().IsDone);
			Assert.Equal("x", Task.Return("x").Result);

			// A TaskCompletionSource task has no routine of its own. Stepping it returns true with
			// a null Current, and SetResult fires its callbacks at once, before any further step.
			var tcs = new TaskCompletionSource<bool>();
			var fromOutside = false;
			tcs.Task.OnComplete(t => fromOutside = t.Result);
			Assert.True(tcs.Task.MoveNext());   // still waiting
			Assert.Null(tcs.Task.Current);
			tcs.SetResult(true);
			Assert.True(fromOutside);
			Assert.False(tcs.Task.MoveNext());
		}

		[Fact]
		public void FailureGoesToErrorAndPropagates()
		{
			var boom = new InvalidOperationException("boom");
			var task = new Task<int>(success => Throw(boom, new Wait("w")));
			var completed = 0;
			var selectorRan = false;
			var continuationRan = false;
			task.OnComplete(t => completed++);
			// Select and ContinueWith are attached before the antecedent runs. When it faults,
			// neither the selector nor the continuation body runs, and both derived tasks fault
			// with the same exception.
			var selected = task.Select(x => { selectorRan = true; return x; });
			var continued = task.ContinueWith(() => { continuationRan = true; return Log(new List<string>(), "c"); });
			IEnumerable<Exception> reported = null;
			var typed = new List<Exception>();
			selected.OnErrorAsOne(errors => reported = errors);
			// Typed handlers receive only errors of their own type. The InvalidOperationException
			// handler gets boom and the ArgumentException handler gets nothing, so typed ends with
			// one entry.
			selected.OnError<InvalidOperationException>(e => typed.Add(e));
			selected.OnError<ArgumentException>(e => typed.Add(e));

			Run(selected);  // steps task too; MoveNext must not throw
			Run(continued);

			Assert.True(task.IsFaulted);
			Assert.Same(boom, task.Error.InnerExceptions.Single());
			Assert.Equal(1, completed);
			Assert.Throws<AggregateException>(() => task.Result);

			Assert.True(selected.IsFaulted);
			Assert.Same(boom, selected.Error.InnerExceptions.Single());
			Assert.False(selectorRan);
			Assert.True(continued.IsFaulted);
			Assert.False(continuationRan);
			Assert.Same(boom, reported.Single());
			Assert.Same(boom, typed.Single());

			// a callback that throws turns success into failure for the callbacks after it
			var written = new Task<int>(success => Produce(new List<string>(), "w", 1, success));
			var writeError = new Exception("cache write failed");
			// Registration order decides the outcome here. The throwing OnComplete comes first, so
			// the OnErrorAsOne handler added after it sees writeError as the only error.
			written.OnComplete(t => { if (t.Error == null) throw writeError; });
			IEnumerable<Exception> afterwards = null;
			written.OnErrorAsOne(errors => afterwards = errors);
			Run(written);
			Assert.True(written.IsFaulted);
			Assert.Same(writeError, afterwards.Single());
		}

		[Fact]
		public void ContinuationStepsItsAntecedentThenRunsInOrder()
		{
			var log = new List<string>();
			var a = new Task<int>(success => Produce(log, "a", 2, success, new Wait("wa")));
			// The value flows from 2 to "b2", which produces 2 * 10 = 20, and Select adds 1, so
			// chain.Result is 21.
			var chain = a.OnComplete(t => log.Add("a done"))
				.ContinueWithTask(x => new Task<int>(success => Produce(log, "b" + x, x * 10, success, new Wait("wb"))))
				.Select(x => { log.Add("select"); return x + 1; });
			var tail = chain
				.ContinueWithTask(() => new Task(Log(log, "c", new Wait("wc"))))
				.ContinueWith(() => Log(log, "d"));

			Assert.Empty(log);
			Assert.Equal(Task.State.Running, tail.Status);

			var yielded = Run(tail);    // only the outermost task is stepped

			// Each stage starts only after its antecedent has finished: "a done" comes before
			// "b2", and "select" runs before "c".
			Assert.Equal(new[] { "a", "a done", "b2", "select", "c", "d" }, log);
			Assert.Equal(new[] { "wa", "wb", "wc" }, yielded.Select(y => y.ToString()));
			Assert.Equal(21, chain.Result);
			Assert.True(a.IsDone && tail.Status == Task.State.RanToCompletion);
		}

		/// <summary>
		/// Calls throwIfCancel before each of three waits, so a cancellation shows on the step
		/// after it is requested. The finally block logs whenever the iterator leaves the try,
		/// whether by finishing, by an exception or by disposal.
		/// </summary>
		private static IEnumerator ApiLike(Action<int> success, Action throwIfCancel, List<string> log)
		{
			try
			{
				for (var i = 0; i < 3; i++)
				{
					throwIfCancel();
					yield return new Wait("www");
				}
				success(1);
			}
			finally
			{
				log.Add("finally");
			}
		}

		[Fact]
		public void CancellationByTokenCancelAndForceCancel()
		{
			var log = new List<string>();

			// the routine observes the token, as in ApiExtensions
			var cts = new CancellationTokenSource();
			Action throwIfCancel = () => cts.Token.ThrowIfCancellationRequested();
			var byToken = new Task<int>(success => ApiLike(success, throwIfCancel, log));
			var completed = 0;
			var reported = false;
			byToken.OnComplete(t => completed++).OnErrorAsOne(e => reported = true);
			// The first step yields the first wait, and then the token is cancelled. On the next
			// step ThrowIfCancellationRequested ends the task as Canceled, with an
			// OperationCanceledException as its error.
			Assert.True(byToken.MoveNext());
			cts.Cancel();
			Assert.False(byToken.MoveNext());
			Assert.True(byToken.IsCanceled);
			Assert.IsAssignableFrom<OperationCanceledException>(byToken.Error.InnerExceptions.Single());
			Assert.Equal(1, completed);
			Assert.False(reported);     // a cancellation is not an error to report

			// Cancel() ends the task at once and cancels its token source
			var cts2 = new CancellationTokenSource();
			// The token source is assigned to Cancellation. Cancel then both ends the task and
			// cancels that source, which IsCancellationRequested shows.
			var cancelled = new Task<int>(success => ApiLike(success, () => cts2.Token.ThrowIfCancellationRequested(), log)) { Cancellation = cts2 };
			cancelled.MoveNext();
			cancelled.Cancel();
			Assert.True(cancelled.IsCanceled);
			Assert.True(cts2.IsCancellationRequested);

			// Cancel(error), as the timeout watcher does: the error is reported
			var timedOut = new Task<int>(success => ApiLike(success, () => { }, log));
			var retention = new Exception("RETENTION");
			IEnumerable<Exception> errors = null;
			timedOut.OnErrorAsOne(e => errors = e);
			timedOut.MoveNext();
			// Cancel with an exception still leaves the task Canceled, but unlike the token case
			// the given exception reaches OnErrorAsOne.
			timedOut.Cancel(retention);
			Assert.True(timedOut.IsCanceled);
			Assert.Same(retention, errors.Single());

			// ForceCancel on a chain: ends at once, fires OnComplete, stops the antecedent it was stepping
			log.Clear();
			var antecedent = new Task<int>(success => ApiLike(success, () => { }, log));
			var chain = antecedent.Select(x => x);
			var chainCompleted = 0;
			chain.OnComplete(t => chainCompleted++);
			Assert.True(chain.MoveNext());
			chain.ForceCancel();
			Assert.True(chain.IsCanceled);
			Assert.Equal(1, chainCompleted);
			Assert.True(antecedent.IsCanceled);
			// The single "finally" entry shows that the antecedent's routine left its try block
			// when the chain was cancelled, after only one wait.
			Assert.Equal(new[] { "finally" }, log);
			Assert.False(chain.MoveNext());

			// a continuation of a cancelled task ends Canceled without running
			var after = antecedent.ContinueWithTask(() => Task.Empty());
			Run(after);
			Assert.True(after.IsCanceled);

			var done = Task.Return(1);
			done.ForceCancel();
			Assert.Equal(Task.State.RanToCompletion, done.Status);
		}

		[Fact]
		public void WhenAllTaskRunsEveryTaskAndCollectsErrors()
		{
			var log = new List<string>();
			var boom = new Exception("boom");
			var t1 = new Task(Log(log, "t1", new Wait("a"), new Wait("b")));
			var t2 = new Task(Throw(boom, new Wait("c")));
			var t3 = new Task(Log(log, "t3", new Wait("d")));
			var all = Task.WhenAllTask(t1, t2, t3, Task.Empty());

			var yielded = Run(all);

			// The waits come out in the order a, b, c, d. So t1 yields both of its waits before t2
			// yields, and t2's failure does not stop t3 from running.
			Assert.Equal(new[] { "a", "b", "c", "d" }, yielded.Select(y => y.ToString()));
			Assert.True(t1.Status == Task.State.RanToCompletion && t3.Status == Task.State.RanToCompletion);
			Assert.True(all.IsFaulted);
			Assert.Same(boom, all.Error.InnerExceptions.Single());

			var ok = Task.WhenAllTask(new List<Task> { new Task(Log(log, "t4", new Wait("e"))), Task.Return(1) });
			Run(ok);
			Assert.Equal(Task.State.RanToCompletion, ok.Status);
			Assert.Null(ok.Error);
		}

		private static IEnumerator Outer(List<string> log, Task inner, Exception fail)
		{
			try
			{
				log.Add("outer");
				// Yielding an IEnumerator runs that routine inline, so its wait w1 comes out of
				// the outer task before the outer routine goes on.
				yield return Log(log, "nested", new Wait("w1"));
				// Yielding a Task makes the outer routine wait for that task, and here the task's
				// wait w2 also passes out through the outer task.
				yield return inner;
				if (fail != null)
					yield return Throw(fail);
				log.Add("outer again");
				yield return new Wait("w3");
			}
			finally
			{
				log.Add("outer finally");
			}
		}

		[Fact]
		public void NestedRoutinesRunInline()
		{
			var log = new List<string>();
			var inner = new Task(Log(log, "inner", new Wait("w2")));
			var task = new Task(Outer(log, inner, null));

			var yielded = Run(task);

			Assert.Equal(new[] { "w1", "w2", "w3" }, yielded.Select(y => y.ToString()));
			Assert.Equal(new[] { "outer", "nested", "inner", "outer again", "outer finally" }, log);
			Assert.True(inner.IsDone);

			// an exception in a nested routine faults the whole task
			log.Clear();
			var boom = new Exception("boom");
			var failing = new Task(Outer(log, Task.Empty(), boom));
			Run(failing);
			Assert.True(failing.IsFaulted);
			Assert.Same(boom, failing.Error.InnerExceptions.Single());
			Assert.Equal(new[] { "outer", "nested", "outer finally" }, log);

			// a task already stepped by a scheduler is waited for, not stepped a second time
			var steps = 0;
			var shared = new Task(Count(() => steps++, 3));
			Assert.True(shared.MoveNext());
			var waiting = shared.ContinueWith(() => Log(log, "after shared"));
			Assert.True(waiting.MoveNext());
			Assert.True(waiting.MoveNext());
			// Steps is still 1 after two steps of waiting, so waiting did not advance shared.
			// Run(shared) then takes it to 3.
			Assert.Equal(1, steps);
			Run(shared);
			Run(waiting);
			Assert.Equal(3, steps);
			Assert.Equal(Task.State.RanToCompletion, waiting.Status);
		}

		/// <summary>
		/// Calls step before each wait, so the counter equals the number of loop bodies reached;
		/// with times 3 it ends at 3.
		/// </summary>
		private static IEnumerator Count(Action step, int times)
		{
			for (var i = 0; i < times; i++)
			{
				step();
				yield return new Wait("step");
			}
		}
	}
}
