/*
 * Static holder for an app-wide Context, which ClipBoard's listener reads.
 */
using Android.Content;

namespace DroidLib
{
    public abstract class MainContext
    {
        public static Context Context;
    }
}
