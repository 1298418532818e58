/*
 * Carries an old and new Language pair for change events, and defines a closed set of three
 * Language values, each pairing a locale code with a display name. Parse and From look a code up
 * in that set and fall back to the caller's default.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;

namespace JALRITIA.DORVITEC.Trade
{
    public class LanguageArgs : EventArgs
    {
        public Language Old { get; private set; }

        public Language New { get; private set; }

        public LanguageArgs(Language old, Language _new)
        {
            this.Old = old;
            this.New = _new;
        }
    }

    public class Language
    {
        public static readonly Language zh_CN = new Language { Locale = "zh-CN", Display = "简体中文" };

        public static readonly Language zh_TW = new Language { Locale = "zh-TW", Display = "繁體中文" };

        public static readonly Language en_US = new Language { Locale = "en-US", Display = "English(US)" };

        /// <summary>
        /// Private constructor: the three static fields are the only instances, so Language values
        /// compare by reference.
        /// </summary>
        private Language() { }

        public string Locale { get; private set; }

        public string Display { get; private set; }

        public CultureInfo ToCultureInfo()
        {
            return new CultureInfo(Locale);
        }

        public override string ToString()
        {
            return Display;
        }

        public static Language[] All { get { return new[] { zh_CN, zh_TW, en_US } ; } }

        public static Language Parse(string name, Language def)
        {
            foreach(var l in All)
            {
                // Ordinal, case-sensitive match, so zh-cn or a null name returns def.
                if (l.Locale.Equals(name))
                    return l;
            }
            return def;
        }

        public static Language From(CultureInfo cultureInfo, Language def)
        {
            // A neutral culture such as en has the tag en and falls back to def.
            return Parse(cultureInfo.IetfLanguageTag, def);
        }
    }
}
