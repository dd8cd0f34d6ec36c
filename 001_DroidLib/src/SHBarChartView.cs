/*
 * Bar chart view carrying its own SHParament, so SHLayout can position it like any other ISHLayout
 * child.
 */
using Android.Content;
using BarChart;

namespace DroidLib
{
    public class SHBarChartView : BarChartView, FenroRa.ISHLayout
    {
        FenroRa.SHParament parament = new FenroRa.SHParament();
        
        public SHBarChartView(Context context) : base(context)
        {
        }

        public FenroRa.SHParament GetLayoutParament()
        {
            return parament;
        }
    }
}
