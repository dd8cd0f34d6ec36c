// 替身：Mono.Android 的 Android.OS（主线程 Looper 与 Handler、Bundle、Build）与 Android.Util
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.Runtime;
using Android.Views;

namespace Android.OS
{
    /// <summary>
    /// 主线程的消息队列。Post 只入队（含延时消息），由宿主调用 RunUntilIdle 在主线程上依次执行；
    /// 它也是主线程的 SynchronizationContext，所以 await 之后的续体同样回到这里。
    /// 每批消息之后，如同设备上的一帧，WindowManager 重新布局并绘制各窗口。
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        readonly List<(long due, Action action)> queue = new List<(long, Action)>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly LooperContext context;
        int threadId;

        Looper() { context = new LooperContext(this); }

        /// <summary>让调用线程成为主线程：此后它的 SynchronizationContext 是主 Looper</summary>
        public static void PrepareMainLooper()
        {
            // Can be called again, which moves the main thread to the new caller; Android throws
            // once the main Looper is already prepared.
            MainLooper.threadId = Environment.CurrentManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(MainLooper.context);
        }

        internal bool IsCurrentThread => threadId == Environment.CurrentManagedThreadId;

        internal void Post(Action action, long delayMillis = 0)
        {
            lock (queue)
            {
                queue.Add((clock.ElapsedMilliseconds + delayMillis, action));
                Monitor.PulseAll(queue);
            }
        }

        Action NextDue()
        {
            lock (queue)
            {
                // Takes the first due message in posting order, not the one with the earliest due
                // time as Android's message queue does.
                int i = queue.FindIndex(m => m.due <= clock.ElapsedMilliseconds);
                if (i < 0) return null;
                var action = queue[i].action;
                queue.RemoveAt(i);
                return action;
            }
        }

        int working;

        /// <summary>线程池的工作线程在此运行任务：运行期间主线程不算空闲（如候选词查询，查完把结果投递回来）</summary>
        internal void Work(Action action)
        {
            Interlocked.Increment(ref working);
            try { action(); }
            finally
            {
                Interlocked.Decrement(ref working);
                lock (queue) Monitor.PulseAll(queue);
            }
        }

        /// <summary>
        /// 按时执行消息（包括执行中新投递的与到期的延时消息），直到 quietMillis 毫秒内没有消息执行且没有工作线程在运行，或已运行 maxMillis 毫秒
        /// （例如按住删除键时重复删除的消息不断到来）；其他线程投递回来的消息也在此执行
        /// </summary>
        public void RunUntilIdle(int quietMillis = 200, int maxMillis = int.MaxValue)
        {
            long now = clock.ElapsedMilliseconds, end = now + maxMillis, quietEnd = now + quietMillis;
            while (true)
            {
                for (Action action; (action = NextDue()) != null;)
                {
                    action();
                    quietEnd = clock.ElapsedMilliseconds + quietMillis;
                }
                WindowManager.Instance.Traverse();
                now = clock.ElapsedMilliseconds;
                if (now >= end || now >= quietEnd && Volatile.Read(ref working) == 0) return;
                lock (queue)
                {
                    if (NextDueIndexLocked() >= 0) continue;
                    long wake = queue.Select(m => m.due).Append(end).Append(quietEnd).Min();
                    Monitor.Wait(queue, (int)Math.Max(1, wake - now));
                }
            }
        }

        /// <summary>丢掉排队的消息，如同进程结束（测试换一台新设备时）</summary>
        public void Quit()
        {
            // Leaves the Looper open to new posts, while Android refuses to quit the main Looper.
            lock (queue) queue.Clear();
        }

        int NextDueIndexLocked() => queue.FindIndex(m => m.due <= clock.ElapsedMilliseconds);

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper looper;
            public LooperContext(Looper looper) { this.looper = looper; }
            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                looper.Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        public Handler(Looper looper) { this.looper = looper; }
        /// <summary>
        /// Always reports success, even after Quit, whereas Android returns false once the Looper
        /// is quitting.
        /// </summary>
        public bool Post(Action action) { looper.Post(action); return true; }
    }

    public class Bundle : Java.Lang.Object { }
    public interface IBinder : IJavaObject { }
    public interface IParcelable : IJavaObject { }

    public enum BuildVersionCodes { P = 28 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at API 28, whatever the host.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Info(string tag, string msg) { Debug.WriteLine(tag + ": " + msg); return 0; }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public interface IAttributeSet : IJavaObject { }
}
