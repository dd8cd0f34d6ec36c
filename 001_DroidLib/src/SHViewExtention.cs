/*
 * View helpers for enabling a whole view tree, hit-testing screen coordinates, and scaling a view
 * when animation is turned on in user settings.
 */
using System;
using Android.Views;
using FenroRa;

namespace DroidLib
{
    public static class SHViewExtention
    {

        /// <summary>
        /// Recurses through every descendant before setting the view itself, so a whole board can
        /// be enabled or disabled in one call.
        /// </summary>
        public static void setEnable(this View view, bool enable)
        {
            if (view is ViewGroup)
            {
                var temp = view as ViewGroup;
                for (int i = 0; i < temp.ChildCount; i++)
                {
                    setEnable(temp.GetChildAt(i), enable);
                }
            }
            view.Enabled = enable;
        }

        /// <summary>
        /// Compares against the view's rectangle on screen, so x and y must be screen coordinates
        /// such as RawX and RawY. Points on the edges count as inside.
        /// </summary>
        public static bool isTouchPointInView(this View view, float x, float y)
        {
            if (view == null)
            {
                return false;
            }
            var location = new int[2];
            view.GetLocationOnScreen(location);


            var left = location[0];
            var top = location[1];
            var right = left + view.Width;
            var bottom = top + view.Height;
            if (x >= left && x <= right && y >= top
                                    && y <= bottom)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same test with the rectangle grown by a quarter of the view's size on every side. A
        /// 100×40 view at (200,300) accepts x from 175 to 325 and y from 290 to 350.
        /// </summary>
        public static bool PointInsideExtention(this View view, float x, float y)
        {
            if (view == null)
            {
                return false;
            }
            var location = new int[2];
            view.GetLocationOnScreen(location);

            float left = location[0];
            float top = location[1];
            float right = left + view.Width;
            float bottom = top + view.Height;

            var rate = 0.25f;
            var w = view.Width * rate;
            var h = view.Height * rate;
            left -= w;
            right += w;
            top -= h;
            bottom += h;
            if (x >= left && x <= right && y >= top
                                    && y <= bottom)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Does nothing when animation is turned off, leaving the current scale as it is.
        /// Exceptions are reported rather than thrown.
        /// </summary>
        public static void ScaleTo(this View view, float rate)
        {
            try
            {
                if (!SHUserDefaults.IsOpenAnimate)
                {
                    return;
                }
                view.ScaleX = rate;
                view.ScaleY = rate;
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        /// <summary>
        /// RawX and RawY are screen-relative, matching the screen location used by the overload
        /// above.
        /// </summary>
        public static bool isTouchPointInView(this View view, MotionEvent motionEvent)
        {
            return view.isTouchPointInView((float)motionEvent.RawX, (float)motionEvent.RawY);
        }
    }
}
