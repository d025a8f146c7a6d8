/*
 * Holds one helpdesk ticket source with an icon, a default name and description, and per-language
 * dictionaries for both. The name and the description are resolved independently, each with its
 * own fallback. Both dictionaries are kept out of JSON output.
 */
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    /// <summary>Where a ticket came from (e-mail, portal, phone...), with per-language name and description.</summary>
    public class HDSource
    {
        public HDSource(int sourceId, string name, string icon, string description, Dictionary<Language, string> nameTranslations, Dictionary<Language, string> descriptionTranslations)
        {
            SourceID = sourceId;
            Name = name;
            Icon = icon;
            Description = description;
            NameTranslations = nameTranslations;
            DescriptionTranslations = descriptionTranslations;
        }

        public int SourceID { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string Description { get; set; }
        public Dictionary<Language, string> NameTranslations { get; set; }
        public Dictionary<Language, string> DescriptionTranslations { get; set; }

        /// <summary>Shallow copy; the translations are shared.</summary>
        public HDSource Clone()
        {
            return new HDSource(SourceID, Name, Icon, Description, NameTranslations, DescriptionTranslations);
        }

        public string GetNameTranslation(Language? lang = null)
        {
            // User.Current() is consulted only when lang is null. A language missing from
            // NameTranslations returns Name, and a null dictionary makes the lookup throw.
            return NameTranslations.TryGetValue(lang ?? User.Current().Lang, out string name) ? name : Name;
        }

        public string GetDescriptionTranslation(Language? lang = null)
        {
            // Looked up separately from the name, so a language can have a translated name and
            // still get the default Description. For example, if only NameTranslations has the
            // language, this returns Description.
            return DescriptionTranslations.TryGetValue(lang ?? User.Current().Lang, out string description) ? description : Description;
        }

        /// <summary>
        /// Json.NET's ShouldSerialize convention: returning false omits NameTranslations when
        /// serializing.
        /// </summary>
        public bool ShouldSerializeNameTranslations()
        {
            return false;
        }

        /// <summary>
        /// Json.NET's ShouldSerialize convention: returning false omits DescriptionTranslations
        /// when serializing.
        /// </summary>
        public bool ShouldSerializeDescriptionTranslations()
        {
            return false;
        }
    }
}
