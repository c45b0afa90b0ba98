/*
 * Binding converter that turns a temperature sensor reading into a brush on a blue, cyan, green,
 * yellow, red scale. A value that is not SensorData, has no reading or is not a temperature medium
 * returns the fallback Color instead.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;
using RenlaRix.Core;
using RenlaRix.Core.Enums;

namespace RenlaRix.WPF.Converters
{
    public class SensorDataToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The fallback is the parameter when it is a System.Drawing.Color, otherwise black.
            var notValidSoColor = parameter is Color color ? color : Color.Black;

            if (value is not SensorData sensor)
                return notValidSoColor;

            if (sensor.Value.HasValue == false)
                return notValidSoColor;

            if (IsTemperature(sensor.MeasuredMediumId) == false)
                return notValidSoColor;

            // The scale runs from -20 to 40, so dv is 60 and each quarter covers 15 degrees.
            var co = GetColour(sensor.Value.Value, -20, 40);

            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(co.A, co.R, co.G, co.B));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();

        }

        public static bool IsTemperature(MeasuredMediumId id)
        {
            return id == MeasuredMediumId.CabinetTemperature ||
                id == MeasuredMediumId.OutdoorTemperature ||
                id == MeasuredMediumId.AirTemperature ||
                id == MeasuredMediumId.LiquidTemperature;
        }

        /// <summary>
        /// Clamps v, then picks one of four bands. For v = 10, the midpoint is -20 + 30 = 10, so
        /// the third band applies: r = 4 * (10 + 20 - 30) / 60 = 0, g stays 1 and b = 0, which is
        /// pure green. At -20 the result is blue and at 40 red.
        /// </summary>
        private Color GetColour(double v, double vmin, double vmax)
        {
            var r = 1.0;// red
            double g, b;
            g = b = r;
            if (v < vmin) v = vmin;
            if (v > vmax) v = vmax;
            var dv = vmax - vmin;

            if (v < (vmin + 0.25 * dv))
            {
                r = 0;
                g = 4 * (v - vmin) / dv;
            }
            else if (v < (vmin + 0.5 * dv))
            {
                r = 0;
                b = 1 + 4 * (vmin + 0.25 * dv - v) / dv;
            }
            else if (v < (vmin + 0.75 * dv))
            {
                r = 4 * (v - vmin - 0.5 * dv) / dv;
                b = 0;
            }
            else
            {
                g = 1 + 4 * (vmin + 0.75 * dv - v) / dv;
                b = 0;
            }

            // Each channel loses 0.15, floored at 0, so full green 1.0 becomes 0.85, which ToInt
            // turns into 216.
            Darken(ref r);
            Darken(ref g);
            Darken(ref b);

            // ToInt(1) gives 255, so alpha is always opaque.
            return Color.FromArgb(ToInt(1), ToInt(r), ToInt(g), ToInt(b));
        }

        private void Darken(ref double channel)
        {
            channel = channel - 0.15;

            if (channel < 0)
                channel = 0;
        }

        private int ToInt(double r)
        {
            return (int)(r * 255.0);
        }
    }
}
