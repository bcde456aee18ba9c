/*
 * Two WPF value converters turn a stored volume number into a slider or display value and back.
 * LogaritmicVolumeConverter maps through CommonUtils.AudioUtils on a 4096 scale, and
 * PercentualVolumeConverter passes the number through unchanged. In both Convert methods, a
 * converter parameter string that parses as an integer rescales the result to a percentage of that
 * number. A null or unset input gives the int 0.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace ZenvoFenUtils.Destinations
{
    public class LogaritmicVolumeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value != System.Windows.DependencyProperty.UnsetValue)
            {
                // The value is first converted to int; a non-numeric value makes System.Convert
                // throw.
                int outVal = CommonUtils.AudioUtils.LinearToLogaritmic(System.Convert.ToInt32(value), CommonUtils.AudioUtils.N64, CommonUtils.AudioUtils.lnDivider64, 4096);
                // The percentage step works on the log-mapped value, for example outVal 2048 with
                // parameter "4096" gives round(2048 / 4096 * 100) = 50. A parameter that does not
                // parse leaves outVal unscaled.
                if (parameter != null && parameter is string)
                {
                    int divider = -1;
                    if (int.TryParse((string)parameter, out divider))
                        outVal = (int)Math.Round((double)outVal / divider * 100);
                }
                return outVal;
            }
            else
                return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter is not used here, so the value goes to LogaritmicToLinear without any
            // percentage scaling.
            if (value != null && value != System.Windows.DependencyProperty.UnsetValue)
                return CommonUtils.AudioUtils.LogaritmicToLinear(System.Convert.ToInt32(value), CommonUtils.AudioUtils.N64, 4096);
            else
                return 0;
        }
    }

    public class PercentualVolumeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value != System.Windows.DependencyProperty.UnsetValue)
            {
                // Example: value 64 with parameter "128" gives round(64 / 128 * 100) = 50.
                int res = System.Convert.ToInt32(value);
                if (parameter != null && parameter is string)
                {
                    int divider = -1;
                    if (int.TryParse((string)parameter, out divider))
                        res = (int)Math.Round(((double)res / divider * 100));
                }
                return res;
            }
            else
                return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value != System.Windows.DependencyProperty.UnsetValue)
            {
                // Unboxing with (double) only works when the binding sends a boxed double; other
                // numeric types throw InvalidCastException.
                int res = (int)Math.Floor((double)value);
                if (parameter != null && parameter is string)
                {
                    int divider = -1;
                    // Reverses Convert, for example 50 with "128" gives round(50 * 128 / 100) =
                    // 64; Floor runs first, so 50.9 also becomes 64.
                    if (int.TryParse((string)parameter, out divider))
                        res = (int)Math.Round(res * (double)divider / 100);
                }
                // Returns a decimal here, but the null or unset branch below returns the int 0.
                return (decimal)res;
            }
            else
                return 0;
        }
    }
}
