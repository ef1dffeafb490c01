/*
 * Switches the WPF application's interface language by pointing the first nested dictionary of the
 * application-level Generic.xaml at a per-language XAML file, then reads label text from that
 * nested dictionary. SetLanguage has to run first: until it finds Generic.xaml with at least one
 * nested dictionary, the cached dictionary stays null and every GetText overload returns an empty
 * string. Lookup keys come from GetKeyString, so each XAML entry must be named "LangKey." followed
 * by the LangKey member name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Collections;
using System.Windows;

namespace LangLibrary
{
    /*
     * ZH EN
     */
    public enum LanguageIndex : byte
    { CN = 0
    , EN = 1
    , NONE = 0xFF
    // The pages test the language under these names as well. JP and BrazilianPortuguese are not
    // in AllLanguages and have no theme, so they are never the current language.
    , EN_US = EN
    , English = EN
    , JP = 2
    , BrazilianPortuguese = 3
    }

    public static class Language
    {
        /// <summary>
        /// Starts as CN (0) by static default, so a first SetLanguage(CN) skips the Source swap and
        /// only caches the dictionary.
        /// </summary>
        public static LanguageIndex s_langId;
        private static readonly string GENERIC_URI = "pack://application:,,,/LangLib;Component/Themes/Generic.xaml";
        private static Dictionary<LanguageIndex, string> s_LangNameKey = new Dictionary<LanguageIndex, string>
            {
                {LanguageIndex.CN,"中文" },
                {LanguageIndex.EN,"English" },
            };

        private static List<LanguageIndex> s_allLanguages = new List<LanguageIndex>
            {
                LanguageIndex.CN,
                LanguageIndex.EN,
            };

        private static ResourceDictionary s_resourceDictionary;
        public static List<LanguageIndex> AllLanguages { get { return s_allLanguages; } }
        public static LanguageIndex LangId { get { return s_langId; } }

        public static string LanguageName(LanguageIndex langId)
        {
            // Throws KeyNotFoundException for NONE, which has no entry here.
            return s_LangNameKey[langId];
        }

        public static void SetSupportLanguages(params LanguageIndex[] args)
        {
            // Replaces only the list AllLanguages returns; it changes neither the names map nor
            // the current language.
            s_allLanguages = new List<LanguageIndex>(args);
        }

        /// <summary>
        /// 设置软件语言
        /// </summary>
        /// <param name="langId"></param>
        public static void SetLanguage(LanguageIndex langId)
        {
            // Finds Generic.xaml by exact URI text; if it is absent or has no nested dictionary,
            // the call does nothing, not even updating s_langId.
            var generic = Application.Current.Resources.MergedDictionaries.FirstOrDefault(d => d.Source != null && d.Source.OriginalString.Equals(GENERIC_URI));
            if (generic != null && generic.MergedDictionaries.Count > 0)
            {
                if (s_langId != langId)
                {
                    s_langId = langId;
                    // The file name is the enum name: EN gives Themes/EN.xaml and CN gives
                    // Themes/CN.xaml. EN is named outright, as EN_US and English share its value.
                    string source = string.Format("pack://application:,,,/LangLib;Component/Themes/{0}.xaml", s_langId == LanguageIndex.EN ? nameof(LanguageIndex.EN) : s_langId.ToString());
                    generic.MergedDictionaries[0].Source = new Uri(source);
                }

                // Cached even when the language did not change, which is what lets the very first
                // call make GetText work.
                s_resourceDictionary = generic.MergedDictionaries[0];
            }
        }

        public static string GetText(LangKey keyId)
        {
            string result = string.Empty;

            if (s_resourceDictionary != null)
            {
                string key = GetKeyString(keyId);
                // Scans the whole dictionary on every call; a missing key yields a default
                // DictionaryEntry whose Value is null, which becomes "keyError".
                var item = s_resourceDictionary.Cast<DictionaryEntry>().FirstOrDefault(r => r.Key.ToString() == key);
                if (item.Value != null) result = item.Value.ToString();
                else result = "keyError";
            }

            return result;
        }

        public static string GetText(LangKey keyId, string prefix, string suffix)
        {
            string result = string.Empty;

            if (s_resourceDictionary != null)
            {
                string key = GetKeyString(keyId);
                var item = s_resourceDictionary.Cast<DictionaryEntry>().FirstOrDefault(r => r.Key.ToString() == key);
                if (item.Value != null)
                {
                    // With prefix "(", suffix ")" and entry text X, the result is "(X)"; a missing
                    // key returns plain "keyError" without them.
                    result = string.Format("{0}{1}{2}", prefix, item.Value, suffix);
                }
                else result = "keyError";
            }

            return result;
        }

        public static string GetText(params LangKey[] args)
        {
            string result = string.Empty;

            if (s_resourceDictionary != null)
            {
                var dic = s_resourceDictionary.Cast<DictionaryEntry>();
                foreach (var arg in args)
                {
                    string key = GetKeyString(arg);
                    var item = dic.FirstOrDefault(r => r.Key.ToString() == key);
                    if (item.Value != null)
                    {
                        // English joins texts with one space and Chinese runs them together; for
                        // EN keys A, B, C where B is missing, the result is the texts of A and C
                        // with one space, since missing keys are skipped rather than reported as
                        // "keyError".
                        if (s_langId == LanguageIndex.EN)
                        {
                            if (result.Length == 0) result = item.Value.ToString();
                            else result += " " + item.Value.ToString();
                        }
                        else
                        {
                            result += item.Value.ToString();
                        }
                    }
                }
            }

            return result;
        }

        public static string GetKeyString(LangKey key)
        {
            // Save becomes "LangKey.Save"; an undefined numeric value such as 9999 becomes
            // "LangKey.9999", which matches no entry.
            return string.Format("LangKey.{0}", key.ToString());
        }

        public static string GetKeyString(string key)
        {
            return string.Format("LangKey.{0}", key);
        }
    }
}
