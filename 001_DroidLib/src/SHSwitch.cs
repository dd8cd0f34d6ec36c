/*
 * An Android Switch that carries its own SHParament so SH layouts can place it.
 */
using Android.Content;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using FenroRa;

namespace DroidLib
{
    public class SHSwitch : Switch, ISHLayout
    {
        SHParament parament = new SHParament();
        public SHParament GetLayoutParament()
        {
            return parament;
        }

        public SHSwitch(Context context) : base(context)
        {
        }
    }
}
