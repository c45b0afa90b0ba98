/*
 * Shared compiled patterns for finding positive integers and non-digit characters.
 */
using System.Text.RegularExpressions;

namespace RenlaRix.WPF
{
    public static class Regexes
    {
        /// <summary>
        /// Unanchored: in "0042" it matches "42", and "0" alone never matches.
        /// </summary>
        public static Regex UnsignedNumber = new(@"[1-9]\d*", RegexOptions.Compiled);
        public static Regex NonDigitChar = new(@"[^\d]", RegexOptions.Compiled);
    }
}
