/*
 * Exposes two strings, a theme text and its header, as Xamarin.Forms bindable properties so views
 * can bind to them and get change notifications.
 */
using Xamarin.Forms;

namespace CyroLix.LittePage
{
    class ThemeInfoBindable : BindableObject
    {
        /// <summary>
        /// The default is null, so ThemeInfo reads null until a value is set or bound.
        /// </summary>
        public static readonly BindableProperty ThemeInfoProperty =
            BindableProperty.Create(propertyName: "ThemeInfo",
                                    returnType: typeof(string),
                                    declaringType: typeof(ThemeInfoBindable),
                                    defaultValue: default(string));

        public string ThemeInfo
        {
            set
            {
                // Going through SetValue rather than a field is what notifies bindings of the new
                // value.
                SetValue(ThemeInfoProperty, value);
            }
            get
            {
                return (string)GetValue(ThemeInfoProperty);
            }
        }

        /// <summary>
        /// This is registered like ThemeInfoProperty but under its own name, so the header is
        /// stored and bound separately.
        /// </summary>
        public static readonly BindableProperty ThemeInfoHeaderProperty =
            BindableProperty.Create(propertyName: "ThemeInfoHeader",
                                    returnType: typeof(string),
                                    declaringType: typeof(ThemeInfoBindable),
                                    defaultValue: default(string));

        public string ThemeInfoHeader
        {
            set
            {
                SetValue(ThemeInfoHeaderProperty, value);
            }
            get
            {
                return (string)GetValue(ThemeInfoHeaderProperty);
            }
        }
    }
}
