/*
 * Async counting semaphore: WaitAsync either takes a free slot at once or queues a pending task,
 * and Release either completes the oldest queued waiter or returns the slot to the count. The
 * _Waiters queue also serves as the lock object guarding both the count and the queue. Each grant
 * records the caller string of the latest holder.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brarebex.Threading
{
    public class AsyncSemaphore
    {
        public AsyncSemaphore(int initialCount)
        {
            if (initialCount < 0) { throw new System.ArgumentOutOfRangeException(nameof(initialCount)); }

            _CurrentCount = initialCount;
    }

        /// <summary>
        /// Example: with initialCount 1, the first call returns a completed task and drops the
        /// count to 0, and a second call gets a task that stays pending until Release.
        /// </summary>
        public Task WaitAsync(string caller)
        {
            lock (_Waiters)
            {
                if (_CurrentCount > 0)
                {
                    --_CurrentCount;

                    _CurrentOwner = caller;

                    return Task.CompletedTask;
                }
                else
                {
                    var waiter = new Waiter(caller, new TaskCompletionSource<bool>());

                    _Waiters.Enqueue(waiter);

                    return waiter.CompletionSource.Task;
                }
            }
        }

        public void Release()
        {
            Waiter? toRelease = null;

            lock (_Waiters)
            {
                if (_Waiters.Count > 0)
                {
                    toRelease = _Waiters.Dequeue();
                }
                else
                {
                    ++_CurrentCount;
                }
            }

            // The waiter's task is completed after the lock is left, so continuations that run
            // synchronously don't run while it is held. The slot passes straight to that waiter,
            // so the count stays unchanged.
            if (toRelease != null)
            {
                _CurrentOwner = toRelease.Caller;

                toRelease.CompletionSource.SetResult(true);
            }
        }

        private int _CurrentCount;

        private string? _CurrentOwner;

        private readonly Queue<Waiter> _Waiters = new Queue<Waiter>();

        private class Waiter
        {
            public Waiter(string caller, TaskCompletionSource<bool> completionSource)
            {
                Caller = caller;
                CompletionSource = completionSource;
            }

            public TaskCompletionSource<bool> CompletionSource { get; }

            public string Caller { get; }
        }
    }
}
