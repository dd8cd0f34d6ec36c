/*
 * Wraps SGStepper as an SH layout item with its own SHParament. It also supplies a listener class
 * that forwards the stepper's two Java callbacks to C# delegates.
 */
using Android.Content;
using Com.Sgiosviews;
using FenroRa;
using Android.Runtime;
using System;
using Android.Graphics;

namespace DroidLib
{
    public class SHStepper : SGStepper, ISHLayout
    {
        public SHStepper(Context context) : base(context){
        }

        SHParament parament = new SHParament();
        public SHParament GetLayoutParament()
        {
            return parament;
        }

        /// <summary>
        /// The listener derives from Java.Lang.Object so it can be handed to the Java stepper as a
        /// listener interface.
        /// </summary>
        public class SGStepperListener : Java.Lang.Object, Com.Sgiosviews.SGStepper.ISGStepperListener
        {
            /// <summary>
            /// The arguments come in the order values-changed, then after-value-changed. Either may
            /// be null, and that callback then does nothing.
            /// </summary>
            public SGStepperListener(Action<SGStepper, int> ValuesChangedAction, Action<SGStepper, int> AfterValueChangedAction){
                this.AfterValueChangedAction = AfterValueChangedAction;
                this.ValuesChangedAction = ValuesChangedAction;
            }

            Action<SGStepper, int> AfterValueChangedAction;

            Action<SGStepper, int> ValuesChangedAction;

            public void AfterValueChanged(SGStepper p0, int p1)
            {
                AfterValueChangedAction?.Invoke(p0, p1);
            }

            public void ValuesChanged(SGStepper p0, int p1)
            {
                ValuesChangedAction?.Invoke(p0, p1);
            }
        }
    }
}
