using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models;

namespace LS
{
    /// <summary>
    /// Translates the English texts of the console into the user's language. The texts live in
    /// ~/lang/lang_{code}.cfg (one "english text TAB translation" a line); they are read once into
    /// the TranslationContainer cache item.
    /// </summary>
    public abstract class Translator
    {
        public enum TranslationEncoding
        {
            None,
            Html,
            HTML = Html,
            HtmlEncode = Html,
            HtmlEncoded = Html,
            HtmlContent,
            JavaScript,
            Javascript = JavaScript,
            JavaScriptEncoded = JavaScript,
            AttributeEncode
        }

        /// <summary>One text with its translation per language; Trans is indexed by language id.</summary>
        public class Translation
        {
            private static readonly int languageSlots = Enum.GetValues(typeof(Language)).Cast<int>().Max() + 1;

            public string Key { get; set; }

            public string[] Trans { get; } = new string[languageSlots];
        }

        private static readonly object loadLock = new object();

        public static string Do(string text)
        {
            return Do(text, TranslationEncoding.None);
        }

        public static string Do(string text, Language lang)
        {
            return Translate(text, lang, TranslationEncoding.None, null);
        }

        public static string Do(string text, TranslationEncoding encoding, params object[] args)
        {
            Language lang = Language.Eng;
            if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["Webuser"] != null)
                lang = User.Current().Lang;
            return Translate(text, lang, encoding, args);
        }

        private static string Translate(string text, Language lang, TranslationEncoding encoding, object[] args)
        {
            string result = text ?? "";
            TranslationContainer container = GetContainer();
            if (container != null && text != null && container.Translations[text] is Translation translation
                && (int)lang < translation.Trans.Length && !string.IsNullOrEmpty(translation.Trans[(int)lang]))
                result = translation.Trans[(int)lang];
            if (args != null && args.Length > 0)
                result = string.Format(result, args);
            switch (encoding)
            {
                case TranslationEncoding.Html:
                    return HttpUtility.HtmlEncode(result);
                case TranslationEncoding.JavaScript:
                    return HttpUtility.JavaScriptStringEncode(result);
                case TranslationEncoding.AttributeEncode:
                    return HttpUtility.HtmlAttributeEncode(result);
                default:
                    return result;
            }
        }

        /// <summary>The cached container; read from the language files when the cache lacks it.</summary>
        private static TranslationContainer GetContainer()
        {
            if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.TranslationContainer)] is TranslationContainer cached)
                return cached;
            if (HttpContext.Current == null)
                return null;
            lock (loadLock)
            {
                if (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.TranslationContainer)] is TranslationContainer again)
                    return again;
                var container = new TranslationContainer();
                string folder = HttpContext.Current.Server.MapPath("~/lang/");
                var languages = CacheController.GetFromCache(CacheItem.Languages) as Dictionary<int, LanguageModel>;
                if (languages != null && Directory.Exists(folder))
                {
                    foreach (LanguageModel language in languages.Values)
                    {
                        string file = Path.Combine(folder, "lang_" + language.Code + ".cfg");
                        if (!File.Exists(file))
                            continue;
                        foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length < 2 || parts[0].Length == 0)
                                continue;
                            if (!(container.Translations[parts[0]] is Translation translation))
                                container.Translations[parts[0]] = translation = new Translation { Key = parts[0] };
                            if (language.Id >= 0 && language.Id < translation.Trans.Length)
                                translation.Trans[language.Id] = parts[1];
                        }
                    }
                }
                CacheController.SetCacheItem(CacheItem.TranslationContainer, container);
                return container;
            }
        }
    }

    /// <summary>Short name of Translator, as the pages call it.</summary>
    public abstract class Tr : Translator
    {
    }

    /// <summary>All translations by English text (cache item TranslationContainer).</summary>
    public class TranslationContainer
    {
        public Hashtable Translations { get; } = Hashtable.Synchronized(new Hashtable());

        /// <summary>When set, texts missing from a language file are appended to it when the file is listed.</summary>
        public bool AddLanguage { get; set; }
    }
}
