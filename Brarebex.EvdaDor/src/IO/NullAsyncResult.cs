using System;
using System.Threading;

namespace Brarebex.EvdaDor.IO
{
	/// <summary>
	/// Represents the result of an asynchronous operation which has completed immediately.
	/// </summary>
	// ReSharper disable once InconsistentNaming
	public sealed class NullAsyncResult : IAsyncResult
	{
		/// <summary>
		/// The constructor is private so callers share the single Default instance.
		/// </summary>
		private NullAsyncResult()
		{
		}

		/// <summary>
		/// Gets a value indicating whether the asynchronous operation has completed.
		/// </summary>
		public bool IsCompleted => true;

		/// <summary>
		/// Gets a System.Threading.WaitHandle that is used to wait for an asynchronous operation to complete.
		/// </summary>
		public WaitHandle AsyncWaitHandle => new ManualResetEvent(true);

		/// <summary>
		/// Gets a user-defined object that qualifies or contains information about an asynchronous operation.
		/// </summary>
		public object AsyncState => null;

		/// <summary>
		/// Gets a value that indicates whether the asynchronous operation completed synchronously.
		/// </summary>
		public bool CompletedSynchronously => true;

		/// <summary>
		/// Gets a implementation of <see cref="NullAsyncResult"/> class.
		/// </summary>
		public static IAsyncResult Default { get; } = new NullAsyncResult();
	}
}
