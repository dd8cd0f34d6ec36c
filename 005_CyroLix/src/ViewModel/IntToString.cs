/*
 * One-way binding converter that shows a number as hexadecimal text and reports any failure
 * instead of throwing.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using FenroRa;

namespace CyroLix.ViewModel
{
	public class IntToString : IValueConverter
	{
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The value must be a boxed double: 10.7 becomes 10 and "0x0A", and 300.0 gives
                // "0x12C", since X2 sets only the minimum width. An int, a string or null fails
                // the cast and falls through to return "".
                int number = (int)((double)value);
                return String.Format("0x{0:X2}", number);
            } catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back from text to a number is not provided.
            throw new NotSupportedException();
        }
	}
}
