// 替身：Mono.Android 中的 Java.Lang、Java.IO、Java.Util.Concurrent 与 Java.Interop（线程池用 .NET 线程，文件用 System.IO）
using System;
using System.Linq;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject
    {
        public Object() { }
        public Object(nint handle, JniHandleOwnership transfer) { Handle = handle; }
        public nint Handle { get; private set; }
        protected void SetHandle(nint value, JniHandleOwnership transfer) => Handle = value;
        protected virtual nint ThresholdClass => 0;
        protected virtual Type ThresholdType => GetType();
        public static T GetObject<T>(nint handle, JniHandleOwnership transfer) where T : class, IJavaObject => JNIEnv.GetObject<T>(handle, transfer);
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        /// <summary>
        /// Releases nothing here, while Mono.Android's Dispose also drops the object's JNI
        /// reference.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
    }

    public class Enum : Object
    {
        public Enum(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface ICharSequence : IJavaObject { }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public override string ToString() => value;
    }

    public interface IRunnable : IJavaObject { void Run(); }

    public class Runnable : Object, IRunnable
    {
        readonly Action handler;
        public Runnable(Action handler) { this.handler = handler; }
        public void Run() => handler();
    }

    /// <summary>以 .NET 后台线程运行 IRunnable；Id 为托管线程号</summary>
    public class Thread : Object
    {
        readonly System.Threading.Thread thread;
        public Thread(IRunnable runnable) { thread = new System.Threading.Thread(runnable.Run) { IsBackground = true }; Id = thread.ManagedThreadId; }
        Thread(long id) { Id = id; }
        /// <summary>
        /// Returns a new wrapper on every call, whereas Java returns the same Thread object each
        /// time for one thread.
        /// </summary>
        public static Thread CurrentThread() => new Thread(Environment.CurrentManagedThreadId);
        public long Id { get; }
        public int Priority { get; set; }
        internal void Start() => thread.Start();
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public string Path { get; }
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);
    }
}

namespace Java.Util.Concurrent
{
    using Java.Lang;

    public interface IExecutor : IJavaObject { void Execute(IRunnable command); }
    public interface IExecutorService : IExecutor { }
    public interface IThreadFactory : IJavaObject { Thread NewThread(IRunnable r); }
    public interface IBlockingQueue : IJavaObject { }
    public class SynchronousQueue : Object, IBlockingQueue { }

    public class TimeUnit : Object
    {
        public static TimeUnit Nanoseconds { get; } = new TimeUnit();
    }

    /// <summary>交接队列的线程池：每个任务由线程工厂新建的线程立即运行，主 Looper 等它运行完才算空闲</summary>
    public class ThreadPoolExecutor : Object, IExecutorService
    {
        readonly IThreadFactory threadFactory;
        /// <summary>
        /// Pool sizes, keep-alive time and queue are neither checked nor used: every task gets a
        /// new thread, whereas Java reuses idle threads, caps them at maximumPoolSize and rejects
        /// extra tasks.
        /// </summary>
        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, IBlockingQueue workQueue, IThreadFactory threadFactory)
        {
            this.threadFactory = threadFactory;
        }
        public void Execute(IRunnable command) => threadFactory.NewThread(new Runnable(() => Android.OS.Looper.MainLooper.Work(command.Run))).Start();
    }
}

// 只被 using 引入、其中什么也没用到的命名空间：各放一个内部类型，命名空间才存在
namespace Java.Util.Concurrent.Atomic { class Imported { } }
namespace Java.Util.Zip { class Imported { } }
namespace Java.Util.Jar { public class Attributes : Java.Lang.Object { } }
namespace Org.Apache.Http.Protocol { class Imported { } }
namespace Android.Media { class Imported { } }
namespace Android.Database { class Imported { } }
namespace Android.Text.Method { class Imported { } }
namespace Xamarin.Controls { class Imported { } }
namespace SGiOSViews { public class FileChooseViewController { } }

namespace Java.Interop
{
    /// <summary>绑定库登记的 Java 包与其托管类型的对应</summary>
    public static class TypeManager
    {
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }

        public static string LookupTypeMapping(string[] mappings, string javaType) =>
            mappings.Select(m => m.Split(':')).FirstOrDefault(p => p[0] == javaType)?[1];
    }
}
