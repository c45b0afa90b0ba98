/*
 * Validates text typed as the measurement widget window's width in pixels. Empty input, text that
 * is not a whole number, and values below a fixed minimum each fail with a message taken from
 * application resources, and anything else passes.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.Validation
{
    /// <summary>
    /// Checks <see cref="Views.MeasurementWidgetWindow"/> width.
    /// </summary>
    public class MeasureWindowWidthValidationRule : ValidationRule
    {
        /// <summary>
        /// The smallest accepted width, also appended to the failure text, so an input of 219
        /// yields the too-small message followed by "220px.".
        /// </summary>
        private int Min = 220;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;
            if (strValue is null || string.IsNullOrEmpty(strValue))
            {
                return new ValidationResult(false, ResourceUtils.AppResource("WidthValidationMessageNoInput"));
            }

            // Decimal text such as 250.5 fails here instead of being rounded.
            if (!int.TryParse(strValue, cultureInfo, out int intValue))
            {
                return new ValidationResult(false, ResourceUtils.AppResource("ValidationMessageBadCharacters"));
            }

            if (intValue < Min)
            {
                return new ValidationResult(false, $"{ResourceUtils.AppResource("WidthValidationMessageTooSmall")} {Min}px.");
            }

            return ValidationResult.ValidResult;
        }
    }
}
