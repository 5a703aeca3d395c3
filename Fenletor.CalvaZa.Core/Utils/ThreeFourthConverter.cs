/*
 * Gives a WPF binding three quarters of a positive double, for example 200 becomes 150, and 0 for
 * zero, negative or non-double input; converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Diagnostics;
using System.Globalization;

namespace Fenletor.CalvaZa.Core.Utils
{
    /// <summary>
    /// Convert a value to this value divided by 4 and multiply by 3 in double
    /// </summary>
    [ValueConversion(typeof(double), typeof(double))]
    public class ThreeFourthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double input = 0d;
            try
            {
                // Unboxing needs an exact double, so a boxed int or a string fails here, is traced
                // and yields 0.
                input = (double)value;
            }
            catch (Exception)
            {
                Trace.TraceError("Failed to cast '{0}' to Double", value);
                return 0;
            }

            return input > 0 ? (input / 4) * 3 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
