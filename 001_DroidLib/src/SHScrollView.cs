/*
 * A ScrollView whose single child is laid out tall enough for all of that child's children, with
 * each child given a fraction of the visible height set by Rate.
 */
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Runtime;
using Android.OS;


using FenroRa;

namespace DroidLib
{
	public class SHScrollView : Android.Widget.ScrollView, FenroRa.ISHLayout
	{
        private float rate = 1;
        SHParament parament = new SHParament();
        public SHParament GetLayoutParament()
        {
            return parament;
        }
        public float Rate{
            get { return rate; }
            set { rate = value; }
        }
        public SHScrollView(Context context) : base(context)
        {
            
        }

        /// <summary>
        /// The base layout is not called, so only the first child is positioned, and it is
        /// stretched to the full width.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            //child scrollView
            ViewGroup node = (ViewGroup) GetChildAt(0);
            // The first child must exist and be a ViewGroup; otherwise the cast or this call
            // fails.
            int totalNodeNum = node.ChildCount;

            // For example, a visible height of 500 with 12 children and Rate 0.2 gives a child
            // height of 500 × 12 × 0.2 = 1200 px.
            int singleHeight = bottom - top;
            node.Layout(0, 0, right - left, (int)(singleHeight * totalNodeNum * rate));
        }
    }
}
