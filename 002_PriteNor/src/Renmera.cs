using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Renmera.Common
{
    public class TimecodeUtilities
    {
        /// <summary>
        /// One timecode part as two digits: "1" gives "01".
        /// </summary>
        public static string CreateSMTPFormattedTime(string part)
        {
            return part.PadLeft(2, '0');
        }

        /// <summary>
        /// True for hh:mm:ss:ff, or hh:mm:ss;ff with drop frame.
        /// </summary>
        public static bool IsTimecodeSMTPFormatted(string timecode)
        {
            return Regex.IsMatch(timecode, @"^\d\d:\d\d:\d\d[:;]\d\d$");
        }
    }

    public class ConversionUtilities
    {
        public static string IntegerToHex(int value)
        {
            return value.ToString("X");
        }
    }
}

namespace Renmera.Utilities
{
    public class StringUtilities
    {
        /// <summary>
        /// "A001.MOV" gives "A001".
        /// </summary>
        public static string RemoveFileExtension(string fileName)
        {
            int dot = fileName.LastIndexOf('.');
            return dot < 0 ? fileName : fileName.Remove(dot);
        }

        /// <summary>
        /// Keeps the digits and the decimal point: "29.97p" gives 29.97.
        /// </summary>
        public static double RemoveNonNumericsFromStringWithDecimalPlace(string text)
        {
            return double.Parse(new string(text.Where(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture);
        }
    }
}
