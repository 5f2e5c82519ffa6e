/*
 * Bundles a counter, a flag and a ManualResetEvent as shared state; the constructor starts the
 * count at zero, the flag false, and the event unsignaled.
 */
using System.Threading;

namespace MailExaminer.Classes
{
    internal class WorkerCounter
    {
        internal WorkerCounter()
        {
            ActiveWorkerCount = 0;
            AllWorkerCompletedEvent = new ManualResetEvent(false);
            EnqueComplete = false;
        }

        internal ManualResetEvent AllWorkerCompletedEvent;

        internal int ActiveWorkerCount;
        internal bool EnqueComplete;
    }
}
