/*
 * Turns a blocking wait on a WaitHandle into a Task that yields true when the handle is signalled
 * and false on timeout, and is cancelled when the token fires.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Brarebex.Threading
{
    public static class WaitHandleExtension
    {
        public static Task<bool> WaitOneAsync(this WaitHandle handle, TimeSpan timeout, CancellationToken cancellationToken)
        {
            // A handle that is already signalled completes synchronously, without registering a
            // thread-pool wait.
            if (handle.WaitOne(0))
            {
                return Task.FromResult(true);
            }

            // Combine the input cancellation token and a cancellation token for the timeout
            //
            var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

            // Allocate a task completion source for the timeout
            //
            var tcs = new TaskCompletionSource<bool>();

            // The callback runs once, because executeOnlyOnce is true, and it maps the timedOut
            // flag to the result, so a timeout gives false.
            var registration  = ThreadPool.RegisterWaitForSingleObject(handle, (state, timedOut) => ((TaskCompletionSource<bool>)state!).TrySetResult(!timedOut), tcs, timeout, true);

            linkedTokenSource.Token.Register(() =>
                                       {
                                           registration.Unregister(null);

                                           tcs.TrySetCanceled();
                                       });

            // Once the task finishes by any path, the continuation disposes the linked token
            // source.
            return tcs.Task.ContinueWith(task =>
                                         {
                                             linkedTokenSource.Dispose();

                                             return task.Result;
                                         }, TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
