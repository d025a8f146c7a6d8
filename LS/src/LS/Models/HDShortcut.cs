/*
 * Holds one helpdesk shortcut with its code, key, default effect text and per-language effect
 * texts, resolves the effect for a given language or the current user's, and keeps the translation
 * dictionary out of JSON output.
 */
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    /// <summary>A helpdesk keyboard shortcut: key code, key and the effect text per language.</summary>
    public class HDShortcut
    {
        public HDShortcut(int shortcutId, int code, string key, string effect, Dictionary<Language, string> effectTranslations)
        {
            ShortcutID = shortcutId;
            Code = code;
            Key = key;
            Effect = effect;
            EffectTranslations = effectTranslations;
        }

        public int ShortcutID { get; set; }
        public int Code { get; set; }
        public string Key { get; set; }
        public string Effect { get; set; }
        public Dictionary<Language, string> EffectTranslations { get; set; }

        /// <summary>Shallow copy; the translations are shared.</summary>
        public HDShortcut Clone()
        {
            return new HDShortcut(ShortcutID, Code, Key, Effect, EffectTranslations);
        }

        public string GetEffectTranslation(Language? lang = null)
        {
            // User.Current() is consulted only when lang is null. A language missing from
            // EffectTranslations returns Effect, and a null dictionary makes the lookup throw.
            return EffectTranslations.TryGetValue(lang ?? User.Current().Lang, out string effect) ? effect : Effect;
        }

        /// <summary>
        /// Json.NET's ShouldSerialize convention: returning false omits EffectTranslations when
        /// serializing.
        /// </summary>
        public bool ShouldSerializeEffectTranslations()
        {
            return false;
        }
    }
}
