/*
 * Lazily created singleton Handler bound to the main looper, so work posted to it runs on the UI
 * thread in posting order.
 */
using Android.OS;

namespace DroidLib
{
    public class MainHandler : Handler
    {
        private static volatile MainHandler instance;
        public static MainHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainHandler();
                }
                return instance;
            }
        }
        private MainHandler() : base(Looper.MainLooper)
        {
        }
    }
}
