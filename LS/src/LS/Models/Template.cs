/*
 * Represents a named text template in a category, with per-language versions of both name and
 * text. GetNameTranslation and GetTextTranslation each use the given language or the current
 * user's, falling back to Name or Text. Clone shares the category and both translation
 * dictionaries with the original.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LS.Enums;

namespace LS.Models
{
    public class Template
    {
        /// <summary>
        /// Parameters share the property names, so each assignment needs this to reach the property
        /// rather than the parameter.
        /// </summary>
        public Template(int TemplateID, string Name, string Text, TemplateCategory Category, Dictionary<Language, string> NameTranslations, Dictionary<Language, string> TextTranslations)
        {
            this.TemplateID = TemplateID;
            this.Name = Name;
            this.Text = Text;
            this.Category = Category;
            this.NameTranslations = NameTranslations;
            this.TextTranslations = TextTranslations;
        }
        public int TemplateID { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public TemplateCategory Category { get; set; }
        public Dictionary<Language, string> NameTranslations { get; set; }
        public Dictionary<Language, string> TextTranslations { get; set; }

        public Template Clone()
        {
            return new Template(TemplateID, Name, Text, Category, NameTranslations, TextTranslations);
        }

        public string GetNameTranslation(Language? lang = null)
        {
            if (NameTranslations.ContainsKey(lang ?? User.Current().Lang))
            {
                return NameTranslations[lang ?? User.Current().Lang];
            }
            return Name;
        }

        public string GetTextTranslation(Language? lang = null)
        {
            // Looked up separately from the name, so a language can have a translated name but
            // untranslated text.
            if (TextTranslations.ContainsKey(lang ?? User.Current().Lang))
            {
                return TextTranslations[lang ?? User.Current().Lang];
            }
            return Text;
        }

    }
}
