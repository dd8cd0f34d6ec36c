/*
 * Plain Android Button with its own SHParament, letting layouts position it through ISHLayout like
 * other children.
 */
using Android.Content;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class SHButtonBaseButton : Button, FenroRa.ISHLayout
    {
        public SHParament GetLayoutParament()
        {
            return parament;
        }

        SHParament parament = new SHParament();

        public SHButtonBaseButton(Context context)  : base(context)
        {
        }
    }
}
