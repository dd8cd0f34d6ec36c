/*
 * Bindable label-and-switch model. Only On is a bindable property, so changes to On reach bound
 * views, while Text is a plain value that is read once.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix.Model
{
    public class SwitchItem : BindableObject
    {
        public SwitchItem()
        {
        }
        public bool On
        {
            get => (bool)GetValue(OnProperty);
            set => SetValue(OnProperty, value);
        }
        public string Text { get; set; }

        public static readonly BindableProperty OnProperty
            = BindableProperty.Create("On", typeof(bool), typeof(SwitchItem), false, BindingMode.OneWay);
    }
}
