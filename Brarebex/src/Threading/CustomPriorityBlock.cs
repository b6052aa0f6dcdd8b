/*
 * Sets the current thread's priority for the life of a using block and restores the earlier
 * priority on Dispose.
 */
using System.Threading;

namespace Brarebex.Threading
{
    public class CustomPriorityBlock : System.IDisposable
    {
        public CustomPriorityBlock(ThreadPriority priority)
        {
            _OldPriority = Thread.CurrentThread.Priority;

            Thread.CurrentThread.Priority = priority;
        }

        public void Dispose()
        {
            Thread.CurrentThread.Priority = _OldPriority;
        }

        private readonly ThreadPriority _OldPriority;
    }
}
