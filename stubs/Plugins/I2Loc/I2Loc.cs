// Stand-in for I2 Localization's core (I2.Loc: LocalizationManager, GoogleTranslation, SetLanguage); terms come from I2Terms.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        // term -> language -> text, read once from I2Terms.json beside the program.
        static Dictionary<string, Dictionary<string, string>> s_Terms;
        static string s_Language;

        static Dictionary<string, Dictionary<string, string>> Terms
        {
            get
            {
                if (s_Terms == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "I2Terms.json");
                    s_Terms = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
                        : new Dictionary<string, Dictionary<string, string>>();
                }
                return s_Terms;
            }
        }

        // Kept in PlayerPrefs "I2 Language" as I2 does; a language that no term has is ignored.
        public static string CurrentLanguage
        {
            get { return s_Language ?? (s_Language = PlayerPrefs.GetString("I2 Language", "English")); }
            set
            {
                if (string.IsNullOrEmpty(value) || !Terms.Values.Any(t => t.ContainsKey(value))) return;
                s_Language = value;
                PlayerPrefs.SetString("I2 Language", value);
            }
        }

        // A missing term gives null, as I2 does. The right-to-left and parameter flags have nothing to do here.
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            Dictionary<string, string> texts;
            if (string.IsNullOrEmpty(Term) || !Terms.TryGetValue(Term, out texts)) return null;
            string text;
            if (texts.TryGetValue(overrideLanguage ?? CurrentLanguage, out text) && !string.IsNullOrEmpty(text)) return text;
            return texts.TryGetValue("English", out text) ? text : null;
        }

        // The project's own helpers (not I2's): they build the term from a config name or key and fall back to
        // that name when no term exists. They live here because callers name them as LocalizationManager members.
        public static string GetLocalizeWithName(string name) { return ByKey(Key(name) + "_NAME", name); }
        public static string GetLocalizeWithDesc(string name) { return ByKey(Key(name) + "_DESC", name); }
        public static string GetLocalizeWithInvKey(string key) { return ByKey("INV_" + key?.ToUpperInvariant(), key); }
        public static string GetLocalizeWithUI(string key) { return ByKey("UI_" + key?.ToUpperInvariant(), key); }
        public static string GetLocalizeWithShopKey(string key) { return ByKey("SHOP_" + key?.ToUpperInvariant(), key); }
        static string Key(string name) { return name?.Trim().ToUpperInvariant().Replace(' ', '_'); }
        static string ByKey(string term, string fallback) { string t = GetTranslation(term); return string.IsNullOrEmpty(t) ? fallback : t; }
    }

    public static class GoogleTranslation
    {
        public static string UppercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return char.ToUpper(s[0]) + s.Substring(1).ToLower();
        }

        public static string TitleCase(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s);
        }
    }

    // The language button: a scene sets _Language; ApplyLanguage switches to it.
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        public void ApplyLanguage()
        {
            LocalizationManager.CurrentLanguage = _Language;
        }
    }
}
