/*
 * Plain Android View with its own SHParament, so code that positions ISHLayout children can place
 * it.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class SHView : View, FenroRa.ISHLayout
    {
        public SHParament GetLayoutParament()
        {
            return parament;
        }

        SHParament parament = new SHParament();

        public SHView(Context context) : base(context)
        {

        }
    }
}
