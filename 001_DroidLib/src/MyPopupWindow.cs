/*
 * A lightweight popup that adds a content view straight to the window manager as an application
 * panel attached to a parent view's window. showAtLocation places it at the parent's position in
 * window coordinates plus offsets, and dismiss removes it. mIsShowing guards both calls, so a
 * second show or a dismiss while hidden is ignored. The window never takes focus, and touches
 * outside it pass to the windows behind. Width and height are fixed when the popup is constructed.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using FenroRa;

namespace DroidLib
{
    public class MyPopupWindow
    {
        //窗口视图
        View contentView;
        //上下文
        Context context;
        //系统级窗口管理属性
        IWindowManager windowManager;
        //窗口布局参数
        int width = 0, height = 0;
        //是否当前显示的状态
        bool mIsShowing = false;

        public int getWidth() { return width; }
        public int getHeight() { return height; }

        public MyPopupWindow(View contentView, int width, int height)
        {
            // With a null content view, context and windowManager stay null. The show methods then
            // return early and dismiss sees the popup as hidden, so neither field is used.
            if (contentView != null)
            {
                context = contentView.Context;
                windowManager = context.GetSystemService("window").JavaCast<IWindowManager>();
            }

            this.contentView = contentView;
            this.width = width;
            this.height = height;
        }
        public View getContentView()
        {
            return contentView;
        }

        /**
         * 是否当前显示状态
         * 
         * @return Boolean
         */
        public Boolean isShowing()
        {
            return mIsShowing;
        }
        /**
         * @Description 在指定的View位置弹出窗口 
         * @param parent 窗口依附的参照物 
         * @param yoff 相对于它的垂直偏移(向下的偏移量)
         */
        public void showAtLocation(View parent, int yoff)
        {
            // Returning early keeps the same view from being added to the window manager twice.
            if (isShowing() || contentView == null)
            {
                return;
            }
            mIsShowing = true;
            WindowManagerLayoutParams layout = createPopupLayout(parent.WindowToken);

            int[] location = new int[2];
            // GetLocationInWindow gives the parent's top-left corner inside its own window. For
            // example, a parent at (0, 900) with yoff -200 puts the popup's top at y = 700.
            parent.GetLocationInWindow(location);
            layout.X = location[0];
            //size location and y-offset
            layout.Y = location[1] + yoff;
            windowManager.AddView(contentView, layout);
        }
        /**
        * @Description 在指定的View位置弹出窗口 
        * @param parent  窗口依附的参照物 
        * @param xoff 相对于它的水平偏移(向右的偏移量)
        * @param yoff 相对于它的垂直偏移(向下的偏移量)
        */
        public void showAtLocation(View parent, int xoff, int yoff)
        {
            if (isShowing() || contentView == null)
            {
                return;
            }
            mIsShowing = true;
            WindowManagerLayoutParams layout = createPopupLayout(parent.WindowToken);
            int[] location = new int[2];
            parent.GetLocationInWindow(location);
            // Same placement as the two-argument overload, with xoff also added to the horizontal
            // position.
            layout.X = location[0] + xoff;
            //size location and y-offset
            layout.Y = location[1] + yoff;
            windowManager.AddView(contentView, layout);
        }
        private WindowManagerLayoutParams createPopupLayout(IBinder token)
        {
            WindowManagerLayoutParams layoutParams = new WindowManagerLayoutParams();
            // Start and Top gravity make X and Y measure from the window's top-left corner, which
            // matches the location read from the parent.
            layoutParams.Gravity = GravityFlags.Start | GravityFlags.Top;
            layoutParams.Width = width;
            layoutParams.Height = height;
            layoutParams.Format = (Android.Graphics.Format)(-2);
            layoutParams.Flags = computeFlags(layoutParams.Flags);
            // An ApplicationPanel window must be attached to an existing window. The parent's
            // token provides that window, so the parent must already be attached when the popup is
            // shown.
            layoutParams.Type = WindowManagerTypes.ApplicationPanel;
            layoutParams.Token = token;
            layoutParams.SoftInputMode = SoftInput.StateUnchanged;
            // The hash code makes each popup's window title distinct.
            layoutParams.Title = "PopupWindow:" + GetHashCode();
            return layoutParams;
        }
        /// <summary>
        /// Clears every focus- and touch-related bit, then sets NotFocusable and NotTouchModal. The
        /// popup never takes focus, and touches outside its bounds go to the windows behind it.
        /// </summary>
        private WindowManagerFlags computeFlags(WindowManagerFlags curFlags)
        {
            //清零curFlags中与待设置的属性相关的位
            curFlags &= ~(WindowManagerFlags.IgnoreCheekPresses | WindowManagerFlags.NotFocusable | WindowManagerFlags.NotTouchable | WindowManagerFlags.WatchOutsideTouch | WindowManagerFlags.LayoutNoLimits | WindowManagerFlags.AltFocusableIm | WindowManagerFlags.SplitTouch);
            // 当前window不获得焦点
            curFlags |= WindowManagerFlags.NotFocusable;
            // 窗口以外的触摸事件交给后面的窗口处理
            curFlags |= WindowManagerFlags.NotTouchModal;
            return curFlags;
        }

        public void dismiss()
        {
            if (isShowing())
            {
                // The flag is cleared before removal, so a failed removal still leaves the popup
                // free to be shown again.
                mIsShowing = false;
                try
                {
                    // RemoveViewImmediate detaches the view synchronously. Any failure is reported
                    // rather than thrown.
                    windowManager.RemoveViewImmediate(contentView);
                }
                catch (Exception e)
                {
                    ErrorReporter.Report(e);
                }
            }
        }
    }
}
