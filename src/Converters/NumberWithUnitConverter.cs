/*
 * Binding converter that shows a value with a unit suffix and parses it back to the source type.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace RenlaRix.WPF.Converters
{
    class NumberWithUnitConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return string.Empty;

            string v = value.ToString();

            if (parameter == null) return v;

            // The parameter is appended as the unit, so 12 with "°C" gives "12°C".
            v += parameter;

            return v;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                string v = value as string;

                if (string.IsNullOrEmpty(v)) return null;

                // Every occurrence of the unit is removed, so "12°C" becomes "12", then the target
                // type's TypeDescriptor converter parses it, giving int 12; empty input or input
                // that was only the unit yields null.
                if (parameter != null)
                    v = v.Replace((string)parameter, "");

                if (string.IsNullOrEmpty(v)) return null;

                return TypeDescriptor.GetConverter(targetType).ConvertFrom(v);
            }

            return null;
        }
    }
}
