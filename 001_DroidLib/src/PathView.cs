/*
 * Draws the handwriting stroke over the keyboard. addPoint converts a touch event's screen
 * coordinates to view-local ones, passes them to the Bezier painter and redraws only the painter's
 * dirty area. OnDraw paints the path with the theme brush color and the saved line width. Clear
 * resets the painter and redraws the whole view.
 */
using System;
using Android.Graphics;
using Android.Views;
using FenroRa;
using Context = Android.Content.Context;

namespace DroidLib
{
    public class PathView : SHView
    {
        Bezier.PathPainter painter;

        int count;

        public PathView(Context context) : base(context)
        {
            painter = new Bezier.PathPainter(context);
            Theme_Droid theme = (Context as IThemable).getTheme();
            theme.getThemeItem(FenroRa.ThemeColorItem.BRUSH_COLOR);
        }

        protected async override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            int strokeWidth = AppSet.Instance.getInt("LineWidth");
            // Widths below 3, including an unset value of 0, skip drawing, so no stroke is shown.
            if (strokeWidth < 3)
            {
                return;
            }

            Theme_Droid theme = (Context as IThemable).getTheme();
            painter.setColor((int)await theme.getThemeItem(ThemeColorItem.BRUSH_COLOR));
            painter.setStrokeWidth(strokeWidth);

            painter.drawPath(canvas);
        }

        /// <summary>
        /// The view always reports itself as disabled.
        /// </summary>
        public override bool Enabled
        {
            get { return false; }
        }

        internal void Clear()
        {
            count = 0;
            painter.clear();
            Invalidate();
        }

        internal async void addPoint(MotionEvent ev)
        {
            int[] location = new int[2];
            GetLocationOnScreen(location);

            // Raw coordinates are relative to the screen. For example, a touch at raw x 300 on a
            // view that starts at screen x 100 becomes local x 200.
            float x = ev.RawX - location[0];
            float y = ev.RawY - location[1];
            painter.addPoint(x, y);
            Invalidate(painter.getDirtyRect());
        }
    }
}
