/*
 * Runs actions on a Java thread pool that keeps no core threads and has no upper thread bound. The
 * SynchronousQueue hands each task straight to a thread, creating a new one when none is idle, and
 * every thread runs at the maximum priority of 10.
 */
using System;
using Java.Util.Concurrent;
using Java.Lang;
using Android.OS;

using Java.Util.Concurrent.Atomic;

namespace DroidLib
{
    public class Thread_Droid : FenroRa.ISHThread
    {

        public Thread_Droid()
        {
        }

        public void run(Action a)
        {
            WORDTHREADPOOL_EXECUTOR.Execute(new Java.Lang.Runnable(a));

        }

        public static IExecutorService WORDTHREADPOOL_EXECUTOR
        = new ThreadPoolExecutor(0, int.MaxValue,
        long.MaxValue, TimeUnit.Nanoseconds,
        new SynchronousQueue(), new MyThreadFactory());
    }
    class MyThreadFactory : Java.Lang.Object, IThreadFactory
    {
        public Thread NewThread(IRunnable r)
        {
            Thread t = new Thread(r);
            t.Priority = 10;

            return t;
        }
    }
}
