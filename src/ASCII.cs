/*
 * Compares strings and changes their case under one fixed en-US culture, and formats doubles with
 * that culture using a period decimal separator, so results don't depend on the machine's locale.
 * Each public method reaches setup, which builds that shared culture once on first use.
 */
namespace Flowgorithm;
using System;
using System.Globalization;

/// USA (US English) based formatting to a string using PERIOD as decimal point 

static class ASCII
    {
        // replaces current locale with one based in USA
        static CultureInfo usa;

        private static void setup()
        {
            if(usa == null)
            {
                usa = new System.Globalization.CultureInfo("en-US");
                usa.NumberFormat.NumberDecimalSeparator = ".";
            }
        }

        public static string ToString(double real)
        {
            setup();
            // Letters in the formatted number come out uppercase.
            return real.ToString(usa).ToUpper(usa);
        }

        /// <summary>
        /// Both arguments must be non-null; surrounding whitespace is ignored, so " abc " matches
        /// "ABC".
        /// </summary>
        public static bool TrimEquals(string strA, string strB)
        {
            return ASCII.EqualsNoCase(strA.Trim(), strB.Trim());
        }
        
        public static bool EqualsNoCase(string strA, string strB)
        {
            setup();
            // With ignoreCase set to true, a result of 0 means the strings are equal under en-US
            // casing.
            return String.Compare(strA, strB, true, usa) == 0;
        }

        public static string LCase(string text)
        {
            setup();
            return text.ToLower(usa);
        }
        
        public static string UCase(string text)
        {
            setup();
            return text.ToUpper(usa);
        }
}
