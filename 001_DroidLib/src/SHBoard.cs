/*
 * A layout that takes over touch handling from its key children so that one finger can slide
 * across keys. It tracks the key under the finger in LastButton, enlarges that key, and feeds the
 * points to an optional PathView. Subclasses hook into whenTouchNewButton and
 * whenTouchEndOrCancelled. Children that do not implement IHasKeyInfo are left to handle their own
 * touches.
 */
using Android.Content;
using Android.Views;
using FenroRa;

namespace DroidLib
{
    public class SHBoard : SHLayout
    {
        protected SHButton LastButton;
        private PathView pathView;
        public SHBoard(Context context) : base(context)
        {
        }

        /// <summary>
        /// On Down, a child without IHasKeyInfo under the finger gets the gesture. Otherwise the
        /// board intercepts, and Android then sends the rest of the gesture to this board's
        /// OnTouchEvent.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
            {
                for (int i = 0; i < this.ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    if (SHViewExtention.isTouchPointInView(child, ev.RawX, ev.RawY) && !(child is IHasKeyInfo))
                    {
                        this.LastButton = (SHButton)child;
                        return false;
                    }
                }
            }
            else
            {
                // This branch is also taken when LastButton is null. An Up here ends the tracking
                // of a non-key child.
                if (!(LastButton is IHasKeyInfo))
                {
                    if (ev.Action == MotionEventActions.Up)
                    {
                        this.LastButton = null;
                    }
                    return false;
                }
            }
            return true;
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            if (!Enabled)
            {
                return true;
            }
            if (ev.Action == MotionEventActions.Up || ev.Action == MotionEventActions.Cancel)
            {
                this.whenTouchEndOrCancelled();
                this.LastButton = null;
                this.pathView?.Clear();
                return true;
            }
            this.pathView?.addPoint(ev);
            // While the finger stays in the area that LastButton.PointInsideExtention accepts, the
            // key does not change. This stops a slide near a border from flickering between
            // neighbours.
            if (this.LastButton != null && this.LastButton.PointInsideExtention(ev.RawX, ev.RawY))
            {
                return true;
            }
            for (int i = 0; i < this.ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (SHViewExtention.isTouchPointInView(child, ev.RawX, ev.RawY))
                {
                    // The hook runs before LastButton is updated, so it can still reset the
                    // previous key.
                    whenTouchNewButton(child);
                    this.LastButton = (SHButton)child;
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// This resets the previously touched key to scale 1.0 and enlarges the new one to 1.1.
        /// </summary>
        internal virtual void whenTouchNewButton(View newButton)
        {
            var lastButton = this.LastButton;
            if (lastButton == null)
            {
            }
            else
            {
                lastButton.ScaleTo(1.0f);
            }
            newButton.ScaleTo(1.1f);
        }

        internal virtual void whenTouchEndOrCancelled()
        {
            var lastButton = this.LastButton;
            if (lastButton == null)
            { return; }
            lastButton.ScaleTo(1.0f);
        }

        public void setPathView(PathView pathView)
        {
            this.pathView = pathView;
        }
    }
}
