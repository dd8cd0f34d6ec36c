// 替身：Mono.Android 的 Android.Views（视图树的测量、布局与触摸分发，窗口管理，屏幕，按键与触摸事件）
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum GravityFlags { Top = 48, Bottom = 80, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Start = 8388611 }
    public enum TextAlignment { Center = 4, ViewStart = 5 }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1 << 30, AtMost = 2 << 30 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
    public enum KeyEventActions { Down = 0, Up = 1 }
    public enum Keycode { DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, ShiftLeft = 59, Space = 62, Enter = 66, Del = 67, Escape = 111 }
    public enum SoftInput { StateUnchanged = 1 }
    public enum WindowManagerTypes { ApplicationPanel = 1000 }
    [Flags]
    public enum WindowManagerFlags
    {
        NotFocusable = 8, NotTouchable = 16, NotTouchModal = 32, IgnoreCheekPresses = 32768, LayoutNoLimits = 512,
        AltFocusableIm = 131072, WatchOutsideTouch = 262144, SplitTouch = 8388608
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
    }

    public interface IViewManager : IJavaObject
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
        void RemoveViewImmediate(View view);
    }

    /// <summary>屏幕：宿主在这里设定像素尺寸与密度，旋转即对调宽高</summary>
    public class Display : Java.Lang.Object
    {
        public static int ScreenWidth { get; set; } = 1080;
        public static int ScreenHeight { get; set; } = 2160;
        public static float ScreenDensity { get; set; } = 3f;

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = ScreenWidth;
            outMetrics.HeightPixels = ScreenHeight;
            outMetrics.Density = ScreenDensity;
            outMetrics.ScaledDensity = ScreenDensity;
        }
    }

    public sealed class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    /// <summary>一次触摸：Raw 为屏幕坐标，GetX/GetY 为相对于收到它的视图的坐标</summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;
        internal MotionEvent(MotionEventActions action, float rawX, float rawY, float x, float y)
        {
            Action = action; RawX = rawX; RawY = rawY; this.x = x; this.y = y;
        }
        public MotionEventActions Action { get; }
        public float RawX { get; }
        public float RawY { get; }
        public float GetX() => x;
        public float GetY() => y;
        internal MotionEvent Offset(float dx, float dy, MotionEventActions? action = null) => new MotionEvent(action ?? Action, RawX, RawY, x + dx, y + dy);
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        /// <summary>
        /// Only stored: touch and layout never read these flags, so a NotTouchable window still
        /// takes touches inside its bounds and a WatchOutsideTouch window gets no outside events,
        /// unlike Android.
        /// </summary>
        public WindowManagerFlags Flags { get; set; }
        public Format Format { get; set; }
        public GravityFlags Gravity { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public string Title { get; set; }
        public IBinder Token { get; set; }
        public WindowManagerTypes Type { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    /// <summary>
    /// 窗口管理：保存各窗口（输入法的视图与它弹出的窗口），按布局参数摆放在屏幕上，并把触摸交给触点所在的最上层窗口。
    /// 子窗口的 X、Y 相对于其 Token 所属的窗口；Gravity 为 Bottom 的窗口贴在屏幕底部。
    /// </summary>
    public class WindowManager : Java.Lang.Object, IWindowManager
    {
        public static WindowManager Instance { get; } = new WindowManager();
        readonly List<View> windows = new List<View>();
        View touchTarget;

        /// <summary>各窗口的根视图，自下而上</summary>
        public IReadOnlyList<View> Windows => windows;
        public Display DefaultDisplay { get; } = new Display();

        /// <summary>
        /// Accepts any ViewGroup.LayoutParams, whereas Android's WindowManager rejects parameters
        /// that are not WindowManagerLayoutParams with an IllegalArgumentException.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params)
        {
            if (view.Parent != null || windows.Contains(view)) throw new InvalidOperationException("The view is already attached");
            view.LayoutParameters = @params;
            windows.Add(view);
            view.RequestLayout();
        }

        public void RemoveViewImmediate(View view)
        {
            if (!windows.Remove(view)) throw new ArgumentException("The view is not attached to the window manager");
            view.WindowX = view.WindowY = 0;
            if (touchTarget == view) touchTarget = null;
        }

        /// <summary>把一次触摸（屏幕坐标）交给按下时所在的最上层窗口</summary>
        public bool Touch(MotionEventActions action, float x, float y)
        {
            if (action == MotionEventActions.Down)
                touchTarget = windows.LastOrDefault(w => x >= w.WindowX && x < w.WindowX + w.Width && y >= w.WindowY && y < w.WindowY + w.Height);
            var target = touchTarget;
            if (action == MotionEventActions.Up || action == MotionEventActions.Cancel) touchTarget = null;
            return target != null && target.DispatchTouchEvent(new MotionEvent(action, x, y, x - target.WindowX, y - target.WindowY));
        }

        /// <summary>有视图请求布局时重新测量、布局所有窗口，然后绘制</summary>
        internal void Traverse()
        {
            if (View.LayoutRequested)
            {
                View.InLayout = true;
                try
                {
                    foreach (var w in windows.ToList()) LayoutWindow(w);
                }
                finally { View.InLayout = false; View.LayoutRequested = false; }
                View.DrawRequested = true;
            }
            if (View.DrawRequested)
            {
                View.DrawRequested = false;
                foreach (var w in windows.ToList()) w.Draw(new Canvas());
            }
        }

        void LayoutWindow(View w)
        {
            int sw = Display.ScreenWidth, sh = Display.ScreenHeight;
            var p = w.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            w.Measure(ViewGroup.ChildSpec(View.MeasureSpec.MakeMeasureSpec(sw, MeasureSpecMode.AtMost), p.Width),
                ViewGroup.ChildSpec(View.MeasureSpec.MakeMeasureSpec(sh, MeasureSpecMode.AtMost), p.Height));
            w.Layout(0, 0, w.MeasuredWidth, w.MeasuredHeight);
            var wp = p as WindowManagerLayoutParams;
            var owner = (wp?.Token as View.Token)?.Root;
            // Only the Bottom gravity flag is read, and Y is then ignored; otherwise X and Y count
            // from the owner window's corner, or the screen's, whereas Android places a window by
            // all its gravity flags and treats X and Y as offsets from that spot.
            if (wp != null && (wp.Gravity & GravityFlags.Bottom) == GravityFlags.Bottom)
            {
                w.WindowX = 0;
                w.WindowY = sh - w.Height;
            }
            else
            {
                w.WindowX = (wp?.X ?? 0) + (owner?.WindowX ?? 0);
                w.WindowY = (wp?.Y ?? 0) + (owner?.WindowY ?? 0);
            }
        }
    }

    public class View : Java.Lang.Object
    {
        internal static bool LayoutRequested, InLayout, DrawRequested;

        public View(Context context) { Context = context; }
        protected View(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public IViewParent Parent { get; internal set; }
        public virtual bool Enabled { get; set; } = true;
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public TextAlignment TextAlignment { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; }
        public Drawable Background { get; set; }
        public int PaddingTop { get; private set; }
        public int PaddingBottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        internal int Left, Top, Right, Bottom, MeasuredWidth, MeasuredHeight, ScrollX, ScrollY;
        /// <summary>根视图（窗口）在屏幕上的位置</summary>
        internal int WindowX, WindowY;

        ViewGroup.LayoutParams layoutParameters;
        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => layoutParameters;
            set { layoutParameters = value; RequestLayout(); }
        }

        /// <summary>
        /// Keeps only the top and bottom padding and requests no layout, while Android stores all
        /// four sides and lays the view out again.
        /// </summary>
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingTop = top; PaddingBottom = bottom; }
        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public virtual void RequestLayout()
        {
            if (!InLayout) LayoutRequested = true;
        }

        public void Invalidate() => DrawRequested = true;
        public void Invalidate(Rect dirty) => DrawRequested = true;

        View Root
        {
            get
            {
                var v = this;
                while (v.Parent is View p) v = p;
                return v;
            }
        }

        internal sealed class Token : Java.Lang.Object, IBinder
        {
            public View Root;
        }

        /// <summary>
        /// Creates a new token object on every call, so two calls never give the same reference; on
        /// Android every view of a window returns that window's single token.
        /// </summary>
        public IBinder WindowToken => WindowManager.Instance.Windows.Contains(Root) ? new Token { Root = Root } : null;

        /// <summary>
        /// Sums positions and parents' scroll offsets only; ScaleX and ScaleY are ignored here,
        /// while Android also applies each view's transformation.
        /// </summary>
        public void GetLocationInWindow(int[] location)
        {
            location[0] = location[1] = 0;
            for (var v = this; v != null; v = v.Parent as View)
            {
                var p = v.Parent as View;
                location[0] += v.Left - (p?.ScrollX ?? 0);
                location[1] += v.Top - (p?.ScrollY ?? 0);
            }
        }

        public void GetLocationOnScreen(int[] location)
        {
            GetLocationInWindow(location);
            var root = Root;
            location[0] += root.WindowX;
            location[1] += root.WindowY;
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(DefaultSize(widthMeasureSpec), DefaultSize(heightMeasureSpec));

        /// <summary>
        /// An Unspecified spec gives 0 here, whereas Android's default size uses the view's
        /// suggested minimum, such as its background's size.
        /// </summary>
        static int DefaultSize(int spec) => MeasureSpec.GetMode(spec) == MeasureSpecMode.Unspecified ? 0 : MeasureSpec.GetSize(spec);

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public void Layout(int l, int t, int r, int b)
        {
            int oldw = Width, oldh = Height;
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l; Top = t; Right = r; Bottom = b;
            if (Width != oldw || Height != oldh) OnSizeChanged(Width, Height, oldw, oldh);
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnDraw(Canvas canvas) { }
        internal virtual void Draw(Canvas canvas) => OnDraw(canvas);

        IOnTouchListener touchListener;
        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;

        internal virtual bool Clickable => Click != null || LongClick != null;

        internal virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && Enabled && touchListener.OnTouch(this, e)) return true;
            return OnTouchEvent(e);
        }

        bool pressed, longPressed;
        int pressId;

        /// <summary>可点按的视图：抬起时点按；按住 500 毫秒（主 Looper 的延时消息）为长按，之后抬起不再点按</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Clickable) return false;
            if (!Enabled) return true;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    pressed = true;
                    longPressed = false;
                    int id = ++pressId;
                    if (LongClick != null)
                        Looper.MainLooper.Post(() =>
                        {
                            if (!pressed || id != pressId) return;
                            var args = new LongClickEventArgs(true);
                            LongClick?.Invoke(this, args);
                            longPressed = args.Handled;
                        }, 500);
                    break;
                case MotionEventActions.Move:
                    // Leaving the exact bounds ends the press, while Android first allows a
                    // touch-slop margin around the view.
                    if (e.GetX() < 0 || e.GetY() < 0 || e.GetX() >= Width || e.GetY() >= Height) pressed = false;
                    break;
                case MotionEventActions.Up:
                    // Clicks at once, whereas Android normally posts the click to the message
                    // queue instead of running it inside the touch event.
                    if (pressed && !longPressed) PerformClick();
                    pressed = false;
                    break;
                default:
                    pressed = false;
                    break;
            }
            return true;
        }

        internal virtual void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public static class MeasureSpec
        {
            const int ModeMask = 3 << 30;
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | (int)mode;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }
    }

    public abstract class ViewGroup : View, IViewParent, IViewManager
    {
        readonly List<View> children = new List<View>();
        View touchTarget;

        public ViewGroup(Context context) : base(context) { }
        protected ViewGroup(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        /// <summary>
        /// Stored only: touches are never split between children here, whatever its value.
        /// </summary>
        public bool MotionEventSplittingEnabled { get; set; }

        /// <summary>
        /// A child without layout parameters stays without them, while Android would give it its
        /// parent's default ones.
        /// </summary>
        public virtual void AddView(View child) => AddView(child, child.LayoutParameters);

        public virtual void AddView(View child, LayoutParams @params)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            children.Add(child);
            child.Parent = this;
            if (@params != null) child.LayoutParameters = @params;
            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view)) Detach(view);
        }

        public virtual void RemoveAllViews()
        {
            foreach (var v in children) Detach(v);
            children.Clear();
        }

        void Detach(View v)
        {
            v.Parent = null;
            if (touchTarget == v) touchTarget = null;
            RequestLayout();
        }

        public virtual bool ShouldDelayChildPressedState() => true;
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);

        internal override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            // Children draw onto the same canvas without being translated or clipped to their
            // position, unlike Android's dispatchDraw.
            foreach (var c in children.ToList()) c.Draw(canvas);
        }

        /// <summary>
        /// 按下时先问 OnInterceptTouchEvent，不拦截就交给触点下最上层肯接收的子视图，此后的事件都给它；
        /// 中途拦截时子视图收到 Cancel，后续事件归本视图
        /// </summary>
        internal override bool DispatchTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down) touchTarget = null;
            bool intercepted = e.Action == MotionEventActions.Down || touchTarget != null ? OnInterceptTouchEvent(e) : true;
            if (intercepted && touchTarget != null)
            {
                var cancelled = touchTarget;
                touchTarget = null;
                cancelled.DispatchTouchEvent(ToChild(e, cancelled, MotionEventActions.Cancel));
                return true;
            }
            if (!intercepted && e.Action == MotionEventActions.Down)
            {
                float x = e.GetX() + ScrollX, y = e.GetY() + ScrollY;
                foreach (var c in children.AsEnumerable().Reverse().ToList())
                {
                    if (x >= c.Left && x < c.Right && y >= c.Top && y < c.Bottom && c.DispatchTouchEvent(ToChild(e, c)))
                    {
                        touchTarget = c;
                        return true;
                    }
                }
            }
            else if (!intercepted)
            {
                var target = touchTarget;
                if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel) touchTarget = null;
                return target.DispatchTouchEvent(ToChild(e, target));
            }
            return base.DispatchTouchEvent(e);
        }

        MotionEvent ToChild(MotionEvent e, View c, MotionEventActions? action = null) => e.Offset(ScrollX - c.Left, ScrollY - c.Top, action);

        /// <summary>子视图的测量要求：由父视图的要求与子视图布局参数里的尺寸得出</summary>
        internal static int ChildSpec(int parentSpec, int childDimension)
        {
            // Parent padding is not subtracted, unlike Android's getChildMeasureSpec, so a
            // MatchParent child gets the parent's full size.
            var mode = MeasureSpec.GetMode(parentSpec);
            int size = MeasureSpec.GetSize(parentSpec);
            if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (mode == MeasureSpecMode.Unspecified) return MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            return MeasureSpec.MakeMeasureSpec(size, childDimension == LayoutParams.MatchParent ? mode : MeasureSpecMode.AtMost);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// Discards the margins; no layout here reads them.
            /// </summary>
            public void SetMargins(int left, int top, int right, int bottom) { }
        }
    }
}
