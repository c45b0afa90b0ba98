/*
 * Validates the text typed for a refresh interval in a WPF binding. It rejects empty text,
 * non-integer text and values below Min, each with a message from application resources.
 */
using System.Globalization;
using System.Windows.Controls;
using RenlaRix.WPF.Utils;

namespace RenlaRix.WPF.Validation
{
    public class RefreshTimeValidationRule : ValidationRule
    {
        public int Min { get; set; } = 5;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;
            // A non-string value also gives null here, so it reports missing input.
            if (strValue is null || string.IsNullOrEmpty(strValue))
            {
                return new ValidationResult(false, ResourceUtils.AppResource("RefreshValidationMessageNoInput"));
            }

            int intValue;
            // Parsing uses the binding's culture for number formatting.
            if (!int.TryParse(strValue, cultureInfo, out intValue))
            {
                return new ValidationResult(false, ResourceUtils.AppResource("ValidationMessageBadCharacters"));
            }

            if (intValue < Min)
            {
                // With the default Min of 5, the input "3" yields the too-small message followed
                // by " 5s.".
                return new ValidationResult(false, $"{ResourceUtils.AppResource("RefreshValidationMessageTooSmall")} {Min}s.");
            }

            return ValidationResult.ValidResult;
        }
    }
}
