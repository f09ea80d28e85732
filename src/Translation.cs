using System;

namespace Flowgorithm
{
    /// <summary>
    /// Interface strings read from INI text, looked up by section and key.
    /// </summary>
    internal class Translation : SettingsManager
    {
        public Translation(string iniText) : base(iniText) { }
        public Translation() { }

        public bool IsTextRightToLeft
        {
            get
            {
                // Only the value "right-to-left", in any case, turns on right-to-left. Any other
                // value, including the "?Direction?" fallback, means left-to-right.
                return string.Equals(this.Get("Font", "Direction"), "right-to-left", StringComparison.OrdinalIgnoreCase);
            }
        }

        public string Get(string section, string key)
        {
            // The fallback is the key wrapped in question marks, e.g. "?Undo?", so gaps show in
            // the interface instead of blank text.
            return this.Get(section, key, "?" + key + "?");
        }

        public bool Contains(string section, string key)
        {
            // Checks the section first, so a missing section gives false.
            return this.Contains(section) ? this[section].Contains(key) : false;
        }

        public string Code
        {
            get 
            {
                return this.Get("Main", "Code");
            }
        }

        public string CodeDialectOnly
        {
            get
            {
                // If Main/Code is missing, both parts come back as "?Code?", since it has no
                // hyphen.
                string code = this.Get("Main", "Code");
                return getLanguageCodeDialect(code);
            }
        }

        public string CodeFamilyOnly
        {
            get
            {
                string code = this.Get("Main", "Code");
                return getLanguageCodeFamily(code);
            }
        }        

        /// <summary>
        /// Language codes may use family-dialect naming, such as en-us or pt-br.
        /// This method will retrieve just the dialect part of it
        /// </summary>
        /// <param name="code">code, such as en-us</param>
        /// <returns>just the "us" part, or the whole code if it has no dialect</returns>
        private string getLanguageCodeDialect(string code)
        {
            int i = code.IndexOf('-');
            // A code with no hyphen, or one starting with it, is returned whole. For example,
            // "pt-br" has the hyphen at index 2, giving "br", and "zh-hant-tw" gives "hant-tw".
            if (i <= 0) return code;
            else return code.Substring(i + 1);
        }

        /// <summary>
        /// Language codes may use family-dialect naming, such as en-us.
        /// This method will retrieve just the language family part of it
        /// </summary>
        /// <param name="code">code, such as en-us</param>
        /// <returns>just the "en" part, or the whole code if it has no dialect</returns>
        private string getLanguageCodeFamily(string code)
        {
            int i = code.IndexOf('-');
            // Splits at the first hyphen, so "pt-br" gives "pt" and "zh-hant-tw" gives "zh".
            if (i <= 0) return code;
            else return code.Substring(0, i);
        }
    }
}
