using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// Class to manage the asynchronous event threads.
    /// </summary>
    public class EventSynchronizerPool
    {
        /// <summary>
        /// Shared by all callers; synchronizers run one at a time, in queue order, on a single
        /// worker thread.
        /// </summary>
        static Queue<EventSynchronizer> synchronizers = new Queue<EventSynchronizer>();
        static bool started = false;

        // piped event to syncrhonize from the worker
        public delegate void EventSynchronizerPool_Error(Exception ex);
        public static event EventSynchronizerPool_Error ErrorOccured;

        static Thread worker = null;

        private static int totalSynchronizersCount = 0;

        /// <summary>
        /// Returns the count of synchronizers that are plunged in this pool.
        /// </summary>
        public static int TotalSynchronizersCount
        {
            get { return EventSynchronizerPool.totalSynchronizersCount; }
            set { EventSynchronizerPool.totalSynchronizersCount = value; }
        }

        /// <summary>
        /// Add an synchronizer to pool.
        /// </summary>
        /// <param name="synchronizer">The synchronizer to add to pool.</param>
        public static void QueueSynchronizer(EventSynchronizer synchronizer)
        {
            lock (synchronizers)
            {
                synchronizers.Enqueue(synchronizer);
                totalSynchronizersCount++;

                // A new worker starts only when none is marked as running, and is marked at once
                // under the queue's lock. A running worker also takes items queued after it started.
                if (!started)
                {
                    started = true;
                    worker = new Thread(DoWork);
                    // The synchronizers work with PowerPoint COM objects, so the worker runs in a
                    // single-threaded apartment.
                    worker.SetApartmentState(ApartmentState.STA);
                    // This is a background thread, so a pending queue does not keep the process alive
                    // on exit.
                    worker.IsBackground = true;
                    worker.Priority = ThreadPriority.BelowNormal;
                    // Copies the caller's cultures so that formatting and resource lookups match the
                    // UI thread.
                    worker.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                    worker.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                    worker.Start(); // Hop hop hop, on y va bois!
                }
            }
        }

        private static void DoWork()
        {
            try
            {
                // Runs until the queue is empty, then clears started so that the next enqueue
                // starts a fresh worker. Both are done under the queue's lock, so an item queued
                // meanwhile is either taken here or starts that worker.
                while (true)
                {
                    EventSynchronizer sync = null;
                    lock (synchronizers)
                    {
                        if (synchronizers.Count == 0)
                        {
                            started = false;
                            break;
                        }
                        sync = synchronizers.Dequeue();
                    }
                    try
                    {
                        sync.Synchronize(null);
                    }
                    catch (ThreadAbortException ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex.Message, "ERROR");
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is logged and reported through ErrorOccured, and the
                        // loop goes on with the next synchronizer on this same worker.
                        System.Diagnostics.Trace.WriteLine("Error occured when synchronizing event.", "ERROR");
                        System.Diagnostics.Trace.WriteLine(ex);
                        if (ErrorOccured != null)
                            ErrorOccured(ex);
                    }
                    finally
                    {
                        /* finallement je dispose quand meme */
                        sync.Dispose();
                        sync = null;
                    }

                }
            }
            catch (ThreadAbortException)
            {
                // On abort the rest of the queue is dropped, the count is reset to zero and
                // started is cleared, so that the next enqueue starts a fresh worker.
                lock (synchronizers)
                {
                    synchronizers.Clear();
                    totalSynchronizersCount = 0;
                    started = false;
                }
            }
        }
        /// <summary>
        /// Blocks until the recorded worker ends. Returns at once when no worker is recorded.
        /// </summary>
        public static void WaitForAllSynchronizers()
        {
            if (worker != null)
                worker.Join();
        }
        /// <summary>
        /// Abort the thread that is synchronizing all events.
        /// </summary>
        public static void StopAll()
        {
            // Aborts only a live worker that has no abort already pending.
            if (worker != null && worker.IsAlive && worker.ThreadState != System.Threading.ThreadState.AbortRequested)
            {
                worker.Abort();
                worker = null;
            }
        }
    }
}
