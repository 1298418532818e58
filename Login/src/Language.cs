/*
 * Defines the three supported UI languages, each pairing a culture tag with a display label, and
 * an event-argument type carrying the previous and new language. The private constructor means
 * only the static instances exist. Parse and From map a tag or culture back to one of them,
 * falling back to a caller-supplied default.
 */
using System;
using System.Globalization;

namespace JALRITIA.DORVITEC.Login {
    public class LanguageArgs : EventArgs {
        public Language Old { get; private set; }

        public Language New { get; private set; }

        public LanguageArgs(Language old, Language _new) {
            Old = old;
            New = _new;
        }
    }

    public class Language {

        public static readonly Language zh_CN = new Language {
            Locale = "zh-CN",
            Display = "简体中文",
        };

        public static readonly Language zh_TW = new Language {
            Locale = "zh-TW",
            Display = "繁體中文",
        };

        public static readonly Language en_US = new Language {
            Locale = "en-US",
            Display = "English(US)",
        };

        private Language() { }

        public string Locale { get; private set; }

        public string Display { get; private set; }

        public CultureInfo ToCultureInfo() {
            return new System.Globalization.CultureInfo(Locale);
        }

        public override string ToString() {
            return Display;
        }

        public static Language[] All {
            get {
                // A new array is built on every call, so callers cannot change the shared set.
                return new Language[] { zh_CN, zh_TW, en_US };
            }
        }

        public static Language Parse(string name, Language def) {
            foreach (Language guest in All) {
                // The match is exact and case-sensitive, so "zh-cn" or a null name finds nothing
                // and returns def.
                if (guest.Locale.Equals(name)) {
                    return guest;
                }
            }
            return def;
        }

        public static Language From(CultureInfo cultureInfo, Language def) {
            // A neutral culture such as "en" yields the tag "en", which matches no entry and so
            // returns def.
            return Parse(cultureInfo.IetfLanguageTag, def);
        }

    }
}
