/*
 * A horizontal scroller that also implements ISHLayout, so an SHLayout can place it by rates. It
 * expects one ViewGroup child and lays it out as wide as height × item count × power. When the
 * inner group splits its width evenly, each item is power times as wide as it is tall.
 */
using Android.Content;
using Android.Widget;
using FenroRa;
using Android.Views;

namespace DroidLib
{
    public class SHHorizontalScrollView : HorizontalScrollView, ISHLayout
    {
        private double power = 1.0;

        public SHHorizontalScrollView(Context context) : base(context)
        {
            this.HorizontalScrollBarEnabled = false;
        }
        private SHParament parament = new SHParament();

        public SHParament GetLayoutParament()
        {
            return this.parament;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }


        /// <summary>
        /// Width multiplier per inner item; it starts at 1.0.
        /// </summary>
        internal void setPower(double v)
        {
            this.power = v;
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // Child 0 must exist and be a ViewGroup before layout runs. A 100 px tall view with 8
            // items and power 1.5 lays the child out 1200 px wide, and that extra width is what
            // scrolls.
            ViewGroup item = (ViewGroup)this.GetChildAt(0);
            var count = item.ChildCount;

            var height = bottom - top;
            item.Layout(0, 0, (int)(height * count * power), height);

        }
    }
}
