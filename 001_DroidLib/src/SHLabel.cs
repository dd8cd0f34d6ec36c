/*
 * A TextView that carries its own SHParament, so SH layouts can position it by the values stored
 * there.
 */
using Android.Widget;
using Android.Content;

using FenroRa;

namespace DroidLib
{
    public class SHLabel : TextView, ISHLayout
    {
        public SHLabel(Context context) : base(context)
        {
        }

        SHParament parament = new SHParament();
        public SHParament GetLayoutParament()
        {
            return parament;
        }
    }
}
