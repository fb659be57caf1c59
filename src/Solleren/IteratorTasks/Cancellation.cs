using System;

namespace Solleren.IteratorTasks
{
	/// <summary>
	/// Cancellation flag shared between a task and its routine (single-threaded, like the tasks).
	/// Named like the System.Threading types; no file in src imports both namespaces.
	/// </summary>
	public class CancellationTokenSource
	{
		public CancellationToken Token
		{
			get { return new CancellationToken(this); }
		}

		public bool IsCancellationRequested { get; private set; }

		public void Cancel()
		{
			IsCancellationRequested = true;
		}
	}

	public struct CancellationToken
	{
		private readonly CancellationTokenSource _source;

		internal CancellationToken(CancellationTokenSource source)
		{
			_source = source;
		}

		public bool IsCancellationRequested
		{
			get { return _source != null && _source.IsCancellationRequested; }
		}

		/// <summary>Throws OperationCanceledException once cancellation is requested; the task running the routine then ends Canceled.</summary>
		public void ThrowIfCancellationRequested()
		{
			if (IsCancellationRequested)
				throw new OperationCanceledException("The operation was canceled.");
		}
	}
}
