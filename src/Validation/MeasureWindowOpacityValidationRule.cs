/*
 * Validates text typed as the measurement widget window's opacity. Empty input, text that does not
 * parse as a number in the given culture, and values outside 0 to 100 each fail with their own
 * message taken from application resources, and anything else passes.
 */
using System.Globalization;
using System.Windows.Controls;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.Validation
{
    /// <summary>
    /// Checks <see cref="Views.MeasurementWidgetWindow"/> opacity.
    /// </summary>
    public class MeasureWindowOpacityValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;
            if (strValue is null || string.IsNullOrEmpty(strValue))
            {
                return new ValidationResult(false, ResourceUtils.AppResource("WidgetOpacityValidationMessageNoInput"));
            }

            if (!double.TryParse(strValue, cultureInfo, out double doubleValue))
            {
                return new ValidationResult(false, ResourceUtils.AppResource("ValidationMessageBadCharacters"));
            }

            // Both bounds are inclusive, so 0 and 100 pass while 100.5 or -1 fail.
            if (!(0 <= doubleValue && doubleValue <= 100))
            {
                return new ValidationResult(false, ResourceUtils.AppResource("WidgetOpacityValidationMessageBadRange"));
            }

            return ValidationResult.ValidResult;
        }
    }
}
