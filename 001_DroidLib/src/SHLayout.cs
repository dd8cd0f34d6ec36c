/*
 * A rate-based layout. Each child that implements ISHLayout carries an SHParament of x, y, width
 * and height as fractions of the parent, and OnMeasure and OnLayout multiply those fractions by
 * the parent's size. The add methods attach children and fill in the fractions, evenly or by
 * weight, across the width ("Line"), down the height ("Row"), or as a matrix. Children that do not
 * implement ISHLayout are neither measured nor placed. SHFirstBiggstLayout overrides placement:
 * trailing children become squares at the right edge and the first child takes the rest.
 */
using System.Linq;

using Android.Content;
using Android.Views;
using FenroRa;
using Android.Runtime;

namespace DroidLib
{
    public class SHLayout : ViewGroup, ISHLayout
    {
        public SHParament GetLayoutParament()
        {
            return this.parament;
        }
        private SHParament parament = new SHParament();

        public SHLayout(Context context) : base(context)
        {
            // Keeps a multi-touch sequence on one child instead of dispatching separate pointers
            // to different children.
            this.MotionEventSplittingEnabled = false;
        }
        /// <summary>
        /// Lets each child that implements IOnViewBeRemoved react before all children are detached.
        /// </summary>
        public override void RemoveAllViews()
        {
            for (int i = 0; i < this.ChildCount; i++)
            {
                var v = GetChildAt(i) as IOnViewBeRemoved;
                if (v != null)
                {
                    v.OnBeRemoved();
                }
            }
            base.RemoveAllViews();
        }
        /// <summary>
        /// Returning false shows the pressed state at once instead of waiting to see if a scroll
        /// begins.
        /// </summary>
        public override bool ShouldDelayChildPressedState()
        {
            return false;
        }

        /// <summary>
        /// Each ISHLayout child is measured exactly at its rates times the offered size. The layout
        /// takes the offered sizes as its own whatever the spec mode.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var count = this.ChildCount;
            var modeW = MeasureSpec.GetMode(widthMeasureSpec);
            var sizeW = MeasureSpec.GetSize(widthMeasureSpec);
            var modeH = MeasureSpec.GetMode(heightMeasureSpec);
            var sizeH = MeasureSpec.GetSize(heightMeasureSpec);
            
            var width = sizeW;
            var height = sizeH;
            for (int i = 0; i < count; i++)
            {
                var v = GetChildAt(i);
                if (v is ISHLayout)
                {
                    var layout = (ISHLayout)v;
                    var para = layout.GetLayoutParament();
                    var l = para.XRate * width;
                    var t = para.YRate * height;
                    var w = para.WidthRate * width;
                    var h = para.HeightRate * height;
                    v.Measure(MeasureSpec.MakeMeasureSpec((int)w, MeasureSpecMode.Exactly),
                        MeasureSpec.MakeMeasureSpec((int)h, MeasureSpecMode.Exactly));
                }
            }
            this.SetMeasuredDimension(sizeW, sizeH);

        }

        /// <summary>
        /// Rates are applied to the final bounds. A child at x rate 0.5 with width rate 0.25 in a
        /// 400 px wide layout spans 200 to 300.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {

            var count = this.ChildCount;
            var width = right - left;
            var height = bottom - top;
            for (int i = 0; i < count; i++)
            {
                var v = GetChildAt(i);
                if (v is ISHLayout)
                {
                    var layout = (ISHLayout)v;
                    var para = layout.GetLayoutParament();
                    var l = para.XRate * width;
                    var t = para.YRate * height;
                    var w = para.WidthRate * width;
                    var h = para.HeightRate * height;
                    v.Layout((int)l, (int)t, (int)(l + w), (int)(t + h));
                }
            }
        }
        /// <summary>
        /// Row heights are 1/row count, so a 4-row matrix places rows at y 0, 0.25, 0.5 and 0.75. A
        /// null entry is skipped, but the position still advances, so the items after it keep their
        /// columns. An empty row adds nothing.
        /// </summary>
        public void addSHLayoutMatrixAverage(ISHLayout[][] matrix)
        {
            double hRate = 1.0 / matrix.Length;
            double vRate = 0.0;
            foreach (var line in matrix)
            {
                double wRate = 1.0 / line.Length;
                double hLoc = 0.0;
                foreach (var item in line)
                {
                    if (item != null)
                    {
                        this.AddView(item as Android.Views.View);
                        item.GetLayoutParament().set(hLoc, vRate, wRate, hRate);
                    }
                    hLoc += wRate;
                }
                vRate += hRate;
            }
        }


        /// <summary>
        /// Splits the width evenly at full height. Four items get x 0, 0.25, 0.5 and 0.75, each
        /// with width 0.25. Nulls leave gaps.
        /// </summary>
        public void addSHLayoutLineAverage(params ISHLayout[] line)
        {
            double rate = 1.0 / line.Length;
            double loc = 0.0;
            foreach (var item in line)
            {
                if (item != null)
                {
                    this.AddView(item as Android.Views.View);
                    item.GetLayoutParament().set(loc, 0, rate, 1);
                }
                loc += rate;
            }
        }

        /// <summary>
        /// Vertical counterpart: equal heights at full width.
        /// </summary>
        public void addSHLayoutRowAverage(params ISHLayout[] row)
        {
            double rate = 1.0 / row.Length;
            double loc = 0.0;
            foreach (var item in row)
            {
                if (item != null)
                {
                    this.AddView(item as Android.Views.View);
                    item.GetLayoutParament().set(0, loc, 1, rate);
                }
                loc += rate;
            }
        }


        /// <summary>
        /// Widths are weight/sum, so {1,3,1} gives 0.2, 0.6 and 0.2 at x 0, 0.2 and 0.8. A sum at
        /// or below 0.000001 gives every item width 0. The weight array is read in step with Line,
        /// so it must be at least as long.
        /// </summary>
        public void addSHLayoutLineByWeight(ISHLayout[] Line, double[] weight)
        {
            var sum = weight.Sum();
            double loc = 0.0;
            int i = 0;
            foreach (var item in Line)
            {
                var rate = sum > 0.000001 ? weight[i++] / sum : 0;
                if (item != null)
                {
                    this.AddView(item as Android.Views.View);
                    item.GetLayoutParament().set(loc, 0, rate, 1);
                }
                loc += rate;
            }
        }

        /// <summary>
        /// Heights are weight/sum, so {3,1} gives 0.75 at y 0 and 0.25 at y 0.75.
        /// </summary>
        public void addSHLayoutRowByWeight(ISHLayout[] Row, double[] weight)
        {
            var sum = weight.Sum();
            double loc = 0.0;
            int i = 0;
            foreach (var item in Row)
            {

                var rate = weight[i++] / sum;
                if (item != null)
                {
                    this.AddView(item as Android.Views.View);
                    item.GetLayoutParament().set(0, loc, 1, rate);
                }
                loc += rate;
            }
        }
    }

    public class SHFirstBiggstLayout : SHLayout
    {
        public SHFirstBiggstLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// Works backwards from the last child, ignoring rates. Each trailing child gets a square
        /// as wide as the height at the current right edge, and the edge then moves left. With
        /// width 500, height 50 and three children, child 2 spans 450–500, child 1 spans 400–450
        /// and child 0 gets 0–400. At least one child is required.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            var height = bottom - top;
            var width = right - left;
            var count = this.ChildCount;
            while (count-- > 1)
            {
                var v = this.GetChildAt(count);
                width = width - height;
                v.Layout(width, 0, width + height, height);
            }
            this.GetChildAt(0).Layout(0, 0, width, height);
        }
    }
}
