/*
 * The converter and the rule both use decimal.TryParse with NumberStyles.Number and the given
 * culture, so any text the validator accepts also converts back.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Wrapper
{
    /// <summary>
    /// Shows a decimal column value as text and reads it back.
    /// </summary>
    public class DbWpfDecimal2StringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or DBNull shows as empty text; any other value must be a boxed decimal for the
            // cast to succeed.
            return value == null || value is DBNull ? "" : ((decimal)value).ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal d;
            if (decimal.TryParse((string)value, NumberStyles.Number, culture, out d))
                return d;
            // UnsetValue on unparsable text, including an empty string, leaves the bound source
            // value unchanged.
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// Accepts only text that is a decimal number.
    /// </summary>
    public class DbWpfDecimalValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            decimal d;
            if (decimal.TryParse((string)value, NumberStyles.Number, cultureInfo, out d))
                return ValidationResult.ValidResult;
            return new ValidationResult(false, "Not a number");
        }
    }
}
