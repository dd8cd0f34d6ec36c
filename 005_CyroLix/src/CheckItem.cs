/*
 * Pairs a word with a check flag held in a bindable property that defaults to false and binds
 * two-way, so bound controls write changes back.
 */
using FenroRa;
using Xamarin.Forms;

namespace CyroLix
{
    public class CheckItem:BindableObject
    {
        public static readonly BindableProperty CheckProperty =
    BindableProperty.Create("Check", typeof(bool), typeof(CheckItem), false, BindingMode.TwoWay, null);
        public string Word { get; set; }
        public bool Check
        {
            get { return (bool)GetValue(CheckProperty); }
            set { SetValue(CheckProperty, value); }
        }
    }
}
