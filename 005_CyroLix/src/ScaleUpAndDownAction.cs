/*
 * A trigger action that briefly enlarges an element around an anchor point and then shrinks it
 * back, giving a pulse.
 */
using FenroRa;
using System;
using Xamarin.Forms;

namespace CyroLix
{
    public class ScaleUpAndDownAction : TriggerAction<VisualElement>
    {
        public ScaleUpAndDownAction()
        {
            Anchor = new Point(0.5, 0.5);
            Scale = 1.2;
            Length = 250;
        }

        public Point Anchor { get; set; }
        public double Scale { get; set; }
        public int Length { get; set; }

        protected async override void Invoke(VisualElement visual)
        {
            visual.AnchorX = Anchor.X;
            visual.AnchorY = Anchor.Y;
            // Length is split evenly, so the default 250 gives 125 ms growing to 1.2 and 125 ms
            // returning to 1.
            await visual.ScaleTo(Scale, (uint)Length / 2, Easing.SinOut);
            await visual.ScaleTo(1, (uint)Length / 2, Easing.SinIn);
        }

    }

}
