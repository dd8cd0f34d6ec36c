/*
 * A ListView that also implements ISHLayout by holding its own SHParament, so an SHLayout can size
 * and place it by rates. Each constructor passes straight to the matching ListView constructor,
 * including the handle constructor Xamarin uses to wrap an existing Java object.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FenroRa;

namespace DroidLib
{
    public class SHTableView : ListView, FenroRa.ISHLayout
    {
        public SHParament GetLayoutParament()
        {
            return this.parament;
        }
        private SHParament parament = new SHParament();

        public SHTableView(Context context) : base(context)
        {
        }

        public SHTableView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SHTableView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public SHTableView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected SHTableView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
