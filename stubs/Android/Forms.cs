// 替身：Xamarin.Forms.Platform.Android（Forms.Init、FormsAppCompatActivity、ViewRenderer、ExportRenderer），
// Android.Support（FileProvider、FitWindowsFrameLayout）与两个绑定库 Com.Sgiosviews.SGStepper、BarChart
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    /// <summary>
    /// Init 装上 Forms 所需的平台服务（BeginInvokeOnMainThread 投递到主 Looper）与系统资源，
    /// 并登记各程序集中的 [assembly: ExportRenderer] 与 [assembly: Dependency]
    /// </summary>
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            // Always Phone in this stub; Forms on a device picks Phone or Tablet from the screen
            // size.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, AndroidPlatformServices>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        sealed class AndroidPlatformServices : IPlatformServices, ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Fixed to Light; on a device the theme follows the system's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;
            public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
            public string GetMD5Hash(string input) => GetHash(input);
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size switch { NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Large => 22, NamedSize.Title => 24, _ => 18 };
            public Color GetNamedColor(string name) => Color.Default;
            /// <summary>
            /// Returns an empty SizeRequest rather than measuring a native view, as Forms on a
            /// device does.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
            public void QuitApplication() { }
            public Ticker CreateTicker() => new LooperTicker();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
            /// <summary>
            /// Throws NotSupportedException, where Forms on Android returns the app's isolated
            /// storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            /// <summary>
            /// Only records a VIEW intent in StartedActivities; on a device this starts an activity
            /// that opens the URI.
            /// </summary>
            public void OpenUriAction(Uri uri) => Android.Content.Context.StartedActivities.Add(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.ToString())));

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Looper.MainLooper.Post(() => { if (!callback()) timer.Dispose(); }), null, interval, interval);
            }
        }

        /// <summary>动画的节拍：每 16 毫秒在主 Looper 上发一次信号</summary>
        sealed class LooperTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() => timer?.Dispose();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    /// <summary>
    /// 承载 Forms 应用的 Activity：LoadApplication 之后，为每个登记了 ExportRenderer 的视图（包括后来加入的）创建渲染器，
    /// 显示的页面收到 Appearing；
    /// Renderers 由视图找到它的原生视图；页面的 DisplayAlert 与 DisplayActionSheet 成为 AlertDialog.Shown 中的对话框
    /// </summary>
    public class FormsAppCompatActivity : Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }
        public static Dictionary<Element, AView> Renderers { get; } = new Dictionary<Element, AView>();
        Page shown;

        public void LoadApplication(Application application)
        {
            application.DescendantAdded += (s, e) => Added(application, e.Element);
            foreach (var element in application.Descendants().ToList()) Added(application, element);
            application.ModalPushed += (s, e) => Show(application);
            application.ModalPopped += (s, e) => Show(application);
            Show(application);
            // 宿主每次启动都是新的 Activity 与应用，只有当前应用的 Activity 弹出对话框
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) =>
            {
                if (application != Application.Current) return;
                var builder = new AlertDialog.Builder(this).SetTitle(a.Title).SetMessage(a.Message);
                if (a.Accept != null) builder.SetPositiveButton(a.Accept, (_, __) => a.SetResult(true));
                builder.SetNegativeButton(a.Cancel, (_, __) => a.SetResult(false)).Show();
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) =>
            {
                if (application != Application.Current) return;
                var builder = new AlertDialog.Builder(this).SetTitle(a.Title);
                foreach (var b in a.Buttons.Append(a.Destruction).Append(a.Cancel).Where(b => b != null))
                    builder.SetPositiveButton(b, (_, __) => a.SetResult(b));
                builder.Show();
            });
        }

        void Added(Application application, Element element)
        {
            // 如同设备上的渲染器：视图有了平台，页面的 DisplayAlert 才发出
            if (element is VisualElement visual) visual.IsPlatformEnabled = true;
            CreateRenderer(element);
            if (element is Page page) page.PropertyChanged += (s, e) => { if (e.PropertyName == "CurrentPage") Show(application); };
        }

        /// <summary>如同设备上的页面渲染器：显示的页面（最上层模态页，或容器页的当前页）变了，旧的收到 Disappearing，新的收到 Appearing</summary>
        void Show(Application application)
        {
            var page = application.MainPage.Navigation.ModalStack.LastOrDefault() ?? application.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null) page = container.CurrentPage;
            if (page == shown) return;
            shown?.SendDisappearing();
            shown = page;
            page.SendAppearing();
        }

        void CreateRenderer(Element element)
        {
            var type = element is VisualElement && !Renderers.ContainsKey(element) ? Registrar.Registered.GetHandlerTypeForObject(element) : null;
            if (type == null || !typeof(IElementRenderer).IsAssignableFrom(type)) return;
            var renderer = (AView)(type.GetConstructor(new[] { typeof(Context) }) != null ? Activator.CreateInstance(type, this) : Activator.CreateInstance(type));
            Renderers[element] = renderer;
            ((IElementRenderer)renderer).SetElement((VisualElement)element);
        }
    }

    interface IElementRenderer
    {
        void SetElement(VisualElement element);
    }

    /// <summary>把 Forms 视图交给渲染器（OnElementChanged），其属性变化转为 OnElementPropertyChanged；原生视图铺满渲染器</summary>
    public abstract class ViewRenderer<TView, TNativeView> : ViewGroup, IRegisterable, IElementRenderer
        where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }
        protected ViewRenderer() : base(Forms.Context) { }

        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        void IElementRenderer.SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
            Element.PropertyChanged += OnElementPropertyChanged;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            Control?.Measure(widthMeasureSpec, heightMeasureSpec);
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => Control?.Layout(0, 0, r - l, b - t);
    }
}

namespace Android.Support.V4.Content
{
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + file.Path);
    }
}

namespace Android.Support.V7.Widget
{
    public class FitWindowsFrameLayout : FrameLayout
    {
        public FitWindowsFrameLayout(Context context) : base(context) { }
    }
}

namespace Com.Sgiosviews
{
    /// <summary>加减器：“-”、数值、“+”三格，点按加减 1（限于 MinValue 到 MaxValue），随后通知监听者</summary>
    public class SGStepper : ViewGroup
    {
        readonly TextView label;
        ISGStepperListener listener;
        int value;

        public interface ISGStepperListener : IJavaObject
        {
            void ValuesChanged(SGStepper p0, int p1);
            void AfterValueChanged(SGStepper p0, int p1);
        }

        public SGStepper(Context context) : base(context)
        {
            var minus = new TextView(context) { Text = "-" };
            var plus = new TextView(context) { Text = "+" };
            label = new TextView(context) { Text = "0" };
            minus.Click += (s, e) => Step(-1);
            plus.Click += (s, e) => Step(1);
            AddView(minus);
            AddView(label);
            AddView(plus);
        }

        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public int Value
        {
            get => value;
            set { this.value = value; label.Text = value.ToString(); }
        }

        void Step(int delta)
        {
            Value = Math.Clamp(Value + delta, MinValue, MaxValue);
            listener?.ValuesChanged(this, Value);
            listener?.AfterValueChanged(this, Value);
        }

        public void SetBorderColor(int color) { }
        public void SetValueChangedlistener(ISGStepperListener listener) => this.listener = listener;

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int third = (r - l) / 3;
            for (int i = 0; i < ChildCount; i++) GetChildAt(i).Layout(i * third, 0, (i + 1) * third, b - t);
        }
    }
}

namespace BarChart
{
    public class BarModel
    {
        public float Value { get; set; }
        public string Legend { get; set; }
    }

    /// <summary>柱状图：保存柱子与样式，不画出来</summary>
    public class BarChartView : AView
    {
        public BarChartView(Context context) : base(context) { }
        public IEnumerable<BarModel> ItemsSource { get; set; }
        public float BarWidth { get; set; }
        public float BarOffset { get; set; }
        public Android.Graphics.Color BarColor { get; set; }
        public Android.Graphics.Color BarCaptionInnerColor { get; set; }
        public Android.Graphics.Color BarCaptionOuterColor { get; set; }
        public Android.Graphics.Color LegendColor { get; set; }
    }
}
