/*
 * An SHButton that adds nothing. The bottom-line keys that use it get all their look and behaviour
 * from assigned items and callbacks.
 */
using System;

using Android.Content;
using FenroRa;
using Android.Graphics;
using Android.Widget;

namespace DroidLib
{
    public class OperateButton : SHButton
    {
        public OperateButton(Context context) : base(context)
        {
        }

        public OperateButton(IntPtr p, Android.Runtime.JniHandleOwnership tran) : base(p, tran)
        {

        }
    }
}
