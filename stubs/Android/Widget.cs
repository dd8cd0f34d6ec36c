// 替身：Mono.Android 的 Android.Widget（文字、按钮、开关、线性与帧布局、可拖动滚动的视图、列表）
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { TextSize = 14; }
        protected TextView(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Text
        {
            get => text;
            set
            {
                int before = text.Length;
                text = value ?? "";
                OnTextChanged(new Java.Lang.String(text), 0, before, text.Length);
            }
        }

        public string Hint { get; set; }
        public GravityFlags Gravity { get; set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public TextPaint Paint { get; } = new TextPaint();

        /// <summary>读出的是像素，设定的是 sp（乘以字体缩放密度）</summary>
        public float TextSize
        {
            get => Paint.TextSize;
            set => Paint.TextSize = value * (Context?.Resources.DisplayMetrics.ScaledDensity ?? 1);
        }

        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
        public void SetTextColor(Color color) => Paint.Color = color;
        /// <summary>
        /// These four setters store nothing in the stub, while Android's TextView keeps the
        /// compound drawables, minimum height and width, and single-line mode, and uses them when
        /// measuring and drawing.
        /// </summary>
        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
        public void SetMinHeight(int minPixels) { }
        public void SetMinWidth(int minPixels) { }
        public void SetSingleLine(bool singleLine) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        internal override bool Clickable => true;
    }

    /// <summary>点按即切换 Checked，并触发 CheckedChange</summary>
    public class CompoundButton : Button
    {
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        internal override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
    }

    /// <summary>子视图从左到右依次排开，尺寸取自各自的布局参数</summary>
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Children always go side by side and LayoutParams.Weight and margins are never read,
        /// whereas Android's LinearLayout follows its orientation, margins and weights when it
        /// measures.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = 0, height = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                var p = c.LayoutParameters ?? new ViewGroup.LayoutParams(WrapContent, WrapContent);
                c.Measure(ChildSpec(widthMeasureSpec, p.Width), ChildSpec(heightMeasureSpec, p.Height));
                width += c.MeasuredWidth;
                height = Math.Max(height, c.MeasuredHeight);
            }
            SetMeasuredDimension(Resolve(widthMeasureSpec, width), Resolve(heightMeasureSpec, height));
        }

        internal static int Resolve(int spec, int size) => MeasureSpec.GetMode(spec) switch
        {
            MeasureSpecMode.Exactly => MeasureSpec.GetSize(spec),
            MeasureSpecMode.AtMost => Math.Min(size, MeasureSpec.GetSize(spec)),
            _ => size
        };

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int x = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                c.Layout(x, 0, x + c.MeasuredWidth, c.MeasuredHeight);
                x += c.MeasuredWidth;
            }
        }

        const int WrapContent = ViewGroup.LayoutParams.WrapContent;

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
        }
    }

    /// <summary>
    /// 子视图叠放在左上角。滚动视图（竖向或横向）在手指移动超过 24 像素后拦截触摸，拖动即滚动，范围到子视图的尽头
    /// </summary>
    public class FrameLayout : ViewGroup
    {
        internal int ScrollAxis;
        float downX, downY;
        int downScroll;

        public FrameLayout(Context context) : base(context) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var p = GetChildAt(i).LayoutParameters;
                GetChildAt(i).Measure(ChildSpec(widthMeasureSpec, p?.Width ?? ViewGroup.LayoutParams.MatchParent), ChildSpec(heightMeasureSpec, p?.Height ?? ViewGroup.LayoutParams.MatchParent));
            }
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            for (int i = 0; i < ChildCount; i++) GetChildAt(i).Layout(0, 0, GetChildAt(i).MeasuredWidth, GetChildAt(i).MeasuredHeight);
        }

        float Travel(MotionEvent e) => ScrollAxis == 1 ? e.RawY - downY : e.RawX - downX;

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ScrollAxis == 0) return false;
            if (ev.Action == MotionEventActions.Down)
            {
                downX = ev.RawX;
                downY = ev.RawY;
                downScroll = ScrollAxis == 1 ? ScrollY : ScrollX;
                return false;
            }
            // The stub uses a fixed 24-pixel threshold; Android's scroll views start a drag once
            // movement passes the device's touch slop from ViewConfiguration.
            return ev.Action == MotionEventActions.Move && Math.Abs(Travel(ev)) > 24;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (ScrollAxis == 0) return base.OnTouchEvent(e);
            var content = GetChildAt(0);
            if (e.Action == MotionEventActions.Move && content != null)
            {
                int range = Math.Max(0, ScrollAxis == 1 ? content.Height - Height : content.Width - Width);
                int scroll = Math.Clamp(downScroll - (int)Travel(e), 0, range);
                if (ScrollAxis == 1) ScrollY = scroll; else ScrollX = scroll;
                Invalidate();
            }
            return true;
        }
    }

    /// <summary>
    /// Only child 0 is scrolled, and adding more children is not refused, whereas Android's
    /// ScrollView throws on a second direct child.
    /// </summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { ScrollAxis = 1; }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { ScrollAxis = 2; }
    }

    public interface IListAdapter : IJavaObject
    {
        int Count { get; }
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    /// <summary>布局时向适配器要行视图（旧的行传回去重用），自上而下排到列表的高度为止；行高取自行的布局参数</summary>
    public class ListView : ViewGroup
    {
        IListAdapter adapter;

        public ListView(Context context) : base(context) { }
        /// <summary>
        /// The attribute and style arguments are ignored here, while Android applies them.
        /// </summary>
        public ListView(Context context, IAttributeSet attrs) : base(context) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context) { }
        protected ListView(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IListAdapter Adapter
        {
            get => adapter;
            // Only assigning the adapter starts a new layout; Android's ListView also registers a
            // data-set observer, so that a change notification refreshes the rows.
            set { adapter = value; RequestLayout(); }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var old = Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();
            base.RemoveAllViews();
            for (int i = 0, y = 0; adapter != null && i < adapter.Count && y < Height; i++)
            {
                var row = adapter.GetView(i, i < old.Count ? old[i] : null, this);
                base.AddView(row, row.LayoutParameters);
                int height = row.LayoutParameters?.Height ?? ViewGroup.LayoutParams.WrapContent;
                row.Measure(MeasureSpec.MakeMeasureSpec(Width, MeasureSpecMode.Exactly), ChildSpec(MeasureSpec.MakeMeasureSpec(Height, MeasureSpecMode.AtMost), height));
                row.Layout(0, y, Width, y + row.MeasuredHeight);
                y += row.MeasuredHeight;
            }
        }
    }
}
