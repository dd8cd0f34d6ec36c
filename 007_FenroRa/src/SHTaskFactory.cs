/*
 * Exposes a shared TaskFactory that runs its tasks on the synchronization context of whichever
 * thread first touches this type. RunInMultiThread forwards work to an ISHThread, which
 * initShThread must set first.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace FenroRa
{
    public class SHTaskFactory
    {
        public SHTaskFactory() { }

        public static TaskFactory Factory
        {
            get
            {
				return factory;    
            }

        }

        private static ISHThread shThread = null;

        private static CancellationTokenSource cts = new CancellationTokenSource();
        /// <summary>
        /// FromCurrentSynchronizationContext throws on a thread that has no context. Here that
        /// surfaces as a TypeInitializationException.
        /// </summary>
        private static TaskFactory factory = new TaskFactory(cts.Token, TaskCreationOptions.LongRunning, TaskContinuationOptions.LongRunning, TaskScheduler.FromCurrentSynchronizationContext());

        public static void initShThread(ISHThread thread) 
        {
            shThread = thread;
        }

        public static void RunInMultiThread(Action a)
        {
            shThread.run(a);
        }
    }
}
