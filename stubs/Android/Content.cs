// 替身：Mono.Android 的 Android.Content（上下文、意图、设置存储、剪贴板）、Content.PM、Content.Res、Android.Net.Uri、Provider、Webkit
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Newtonsoft.Json;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768 }
    [Flags] public enum ActivityFlags { NewTask = 0x10000000 }

    public class DialogClickEventArgs : EventArgs { }

    /// <summary>
    /// 应用的上下文。宿主先设定 DataFolder（应用的数据：设置、外部文件夹与“我的文档”）与 AssetsFolder（应用的 assets）；
    /// 启动的 Activity 记在 StartedActivities 里供宿主打印。创建上下文的线程即主线程。
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string ClipboardService = "clipboard";
        public const string InputMethodService = "input_method";
        public const string WindowService = "window";

        static string dataFolder;
        /// <summary>应用的数据文件夹；“我的文档”是其中的 files</summary>
        public static string DataFolder
        {
            get => dataFolder;
            set
            {
                dataFolder = value;
                var documents = Directory.CreateDirectory(System.IO.Path.Combine(value, "files")).FullName;
                Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", documents);
            }
        }
        public static string AssetsFolder { get; set; }
        public static List<Intent> StartedActivities { get; } = new List<Intent>();

        protected Context()
        {
            Looper.PrepareMainLooper();
            Android.App.Application.AppContext ??= this;
        }

        public virtual AssetManager Assets => new AssetManager();
        public virtual ContentResolver ContentResolver => new ContentResolver();
        public virtual PackageManager PackageManager => new PackageManager(this);
        public virtual Resources Resources => new Resources();

        /// <summary>包名取自应用程序集内嵌的 AndroidManifest.xml</summary>
        public virtual string PackageName => Manifest?.Attribute("package")?.Value;
        internal XElement Manifest
        {
            get
            {
                using var s = GetType().Assembly.GetManifestResourceStream("AndroidManifest.xml");
                return s == null ? null : XElement.Load(s);
            }
        }

        public virtual Java.IO.File GetExternalFilesDir(string type) =>
            new Java.IO.File(Directory.CreateDirectory(System.IO.Path.Combine(DataFolder, "external", type ?? "")).FullName);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        /// <summary>
        /// Names other than these three give null here, while Android also serves many other system
        /// services by name.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            ClipboardService => ClipboardManager.Instance,
            InputMethodService => new InputMethodManager(),
            WindowService => WindowManager.Instance,
            _ => null
        };

        /// <summary>
        /// This stub only appends the intent to StartedActivities and launches nothing; Android
        /// starts the matching activity and throws ActivityNotFoundException when none exists.
        /// </summary>
        public virtual void StartActivity(Intent intent) => StartedActivities.Add(intent);
    }

    public class ContextWrapper : Context { }

    public interface ISharedPreferences : IJavaObject
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
    }

    /// <summary>一个名字一份设置，Commit 时写入数据文件夹的 shared_prefs/名字.json</summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly Dictionary<string, SharedPreferences> all = new Dictionary<string, SharedPreferences>();
        readonly string file;
        readonly Dictionary<string, object> values;

        SharedPreferences(string file)
        {
            this.file = file;
            values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : new Dictionary<string, object>();
        }

        internal static SharedPreferences Get(string name)
        {
            var file = System.IO.Path.Combine(Context.DataFolder, "shared_prefs", name + ".json");
            lock (all)
            {
                if (!all.TryGetValue(file, out var p)) all[file] = p = new SharedPreferences(file);
                return p;
            }
        }

        /// <summary>
        /// Edit hands back the preferences object itself, so each Put is visible to the getters at
        /// once, before Commit; Android buffers edits in a separate editor until commit or apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;
        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public int GetInt(string key, int defValue) => Read(key, defValue);
        public string GetString(string key, string defValue) => Read(key, defValue);
        T Read<T>(string key, T defValue)
        {
            // A stored value of another type is converted with Convert.ChangeType, so a stored
            // string "5" read by GetInt gives 5; Android's getters throw ClassCastException on a
            // type mismatch.
            lock (values) return values.TryGetValue(key, out var v) ? (T)Convert.ChangeType(v, typeof(T)) : defValue;
        }

        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
        public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
        ISharedPreferencesEditor Put(string key, object value)
        {
            lock (values) values[key] = value;
            return this;
        }

        public bool Commit()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            // Always true here, because a failed write throws instead; Android's commit returns
            // false when the write fails.
            lock (values) File.WriteAllText(file, JsonConvert.SerializeObject(values));
            return true;
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Uri uri) { Action = action; Data = uri; }

        public string Action { get; private set; }
        public Uri Data { get; set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, IParcelable value) { Extras[name] = value; return this; }
        Intent PutExtra(string name, Intent value) { Extras[name] = value; return this; }
        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) { Extras[name] = value; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Uri data) { Data = data; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetType(string type) { Type = type; return this; }

        public override string ToString() =>
            string.Join(" ", new[] { Action, Data?.ToString(), Type }.Where(s => s != null)
                .Concat(Extras.Select(e => e.Key + "=" + (e.Value is IEnumerable<IParcelable> l ? string.Join(",", l) : e.Value))));
    }

    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>
        /// Opens the URI's path as a local file whatever the scheme is; Android resolves content
        /// URIs through the provider that owns them.
        /// </summary>
        public Stream OpenInputStream(Uri uri) => File.OpenRead(uri.Path);
    }

    /// <summary>系统剪贴板：设定文字时通知登记的监听者（经主 Looper）</summary>
    public class ClipboardManager : Java.Lang.Object
    {
        internal static ClipboardManager Instance { get; } = new ClipboardManager();
        readonly List<IOnPrimaryClipChangedListener> listeners = new List<IOnPrimaryClipChangedListener>();

        public interface IOnPrimaryClipChangedListener : IJavaObject
        {
            void OnPrimaryClipChanged();
        }

        public ClipData PrimaryClip { get; private set; }

        public string Text
        {
            get => PrimaryClip?.GetItemAt(0).Text;
            set
            {
                PrimaryClip = new ClipData(value);
                foreach (var l in listeners.ToList()) Looper.MainLooper.Post(l.OnPrimaryClipChanged);
            }
        }

        public void AddPrimaryClipChangedListener(IOnPrimaryClipChangedListener what) => listeners.Add(what);
        public void RemovePrimaryClipChangedListener(IOnPrimaryClipChangedListener what) => listeners.Remove(what);
    }

    public class ClipData : Java.Lang.Object
    {
        readonly Item item;
        internal ClipData(string text) { item = new Item(text); }
        public int ItemCount => 1;
        /// <summary>
        /// The index is ignored and the one item is returned; Android throws
        /// IndexOutOfBoundsException for an index outside the clip.
        /// </summary>
        public Item GetItemAt(int index) => item;

        public class Item : Java.Lang.Object
        {
            internal Item(string text) { Text = text; }
            public string Text { get; }
        }
    }
}

namespace Android.Content.PM
{
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
    public enum ScreenOrientation { Portrait = 1 }
    [Flags] public enum PackageInfoFlags { }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        readonly Context context;
        internal PackageManager(Context context) { this.context = context; }

        /// <summary>版本名取自应用的 AndroidManifest.xml</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            new PackageInfo { VersionName = context.Manifest?.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android"))?.Value };
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; }
    }

    /// <summary>应用的 assets：Context.AssetsFolder 中的文件</summary>
    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => File.OpenRead(System.IO.Path.Combine(Context.AssetsFolder, fileName));
    }

    /// <summary>
    /// 屏幕度量与方向取自 Display；图片资源按编号在各程序集的 Resource.Drawable 中找到名字，
    /// 读该程序集内嵌的 drawable/名字.png
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        public virtual Configuration Configuration => new Configuration
        {
            Orientation = Display.ScreenWidth < Display.ScreenHeight ? Orientation.Portrait : Orientation.Landscape
        };

        public virtual DisplayMetrics DisplayMetrics
        {
            get
            {
                var metrics = new DisplayMetrics();
                WindowManager.Instance.DefaultDisplay.GetMetrics(metrics);
                return metrics;
            }
        }

        public virtual Graphics.Drawables.Drawable GetDrawable(int id)
        {
            // Android throws Resources.NotFoundException here; this stub throws
            // InvalidOperationException with that name in its message.
            var data = OpenRawBytes(id) ?? throw new InvalidOperationException("Resources.NotFoundException: #0x" + id.ToString("x"));
            return new Graphics.Drawables.BitmapDrawable(Graphics.BitmapFactory.DecodeByteArray(data, 0, data.Length));
        }

        internal byte[] OpenRawBytes(int id)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetManifestResourceNames().Any(n => n.StartsWith("drawable/"))))
            {
                var drawable = assembly.GetTypes().FirstOrDefault(t => t.Name == "Drawable" && t.DeclaringType?.Name == "Resource");
                var field = drawable?.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id);
                using var s = field == null ? null : assembly.GetManifestResourceStream("drawable/" + field.Name + ".png");
                if (s == null) continue;
                var m = new MemoryStream();
                s.CopyTo(m);
                return m.ToArray();
            }
            return null;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.Path);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));

        /// <summary>路径部分（已解码）：scheme://authority 之后、? 之前</summary>
        public string Path
        {
            get
            {
                int start = text.IndexOf("://", StringComparison.Ordinal);
                if (start < 0) return null;
                int slash = text.IndexOf('/', start + 3);
                if (slash < 0) return "";
                var path = text.Substring(slash).Split('?', '#')[0];
                return System.Uri.UnescapeDataString(path);
            }
        }

        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionInputMethodSettings = "android.settings.INPUT_METHOD_SETTINGS";
    }
}

namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            ["txt"] = "text/plain", ["html"] = "text/html", ["png"] = "image/png", ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["zip"] = "application/zip"
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public static string GetFileExtensionFromUrl(string url)
        {
            var name = url.Split('?', '#')[0];
            name = name.Substring(name.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            return dot < 0 ? "" : name.Substring(dot + 1);
        }

        /// <summary>
        /// Only the six extensions listed are known, and any other gives null; Android's map knows
        /// far more types.
        /// </summary>
        public string GetMimeTypeFromExtension(string extension) => types.GetValueOrDefault(extension?.ToLowerInvariant() ?? "");
    }
}
