/*
 * Models a news item with a type, text, description, enabled flag, sort value and per-language
 * description and text. Each translation getter uses the requested language, or the current user's
 * language, and falls back to the default Description or Text when that language has no entry.
 * Clone and ToString copy or print all stored values.
 */
using System;
using System.Text;
using LS.Enums;

namespace LS.Models
{
    public class News
    {
        public News(int newsId, int type, string text, string description, bool enabled, int sort, System.Collections.Generic.Dictionary<Language, string> descriptionTranslations, System.Collections.Generic.Dictionary<Language, string> textTranslations)
        {
            NewsID = newsId;
            Type = type;
            Text = text;
            Description = description;
            Enabled = enabled;
            Sort = sort;
            DescriptionTranslations = descriptionTranslations;
            TextTranslations = textTranslations;
        }

        public int NewsID { get; set; }
        public int Type { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public int Sort { get; set; }

        public System.Collections.Generic.Dictionary<Language, string> DescriptionTranslations { get; set; }
        public System.Collections.Generic.Dictionary<Language, string> TextTranslations { get; set; }

        /// <summary>
        /// Makes a shallow copy. Both translation dictionaries are shared with the original, so an
        /// edit through either object shows in the other.
        /// </summary>
        public News Clone()
        {
            return new News(NewsID, Type, Text, Description, Enabled, Sort, DescriptionTranslations, TextTranslations);
        }

        public string GetDescriptionTranslation(Language? lang = null)
        {
            // For example, with lang null and the current user's language absent from
            // DescriptionTranslations, Description is returned. The dictionary must not be null.
            Language lang2 = lang ?? User.Current().Lang;
            if (DescriptionTranslations.ContainsKey(lang2))
                return DescriptionTranslations[lang2];
            return Description;
        }

        public string GetTextTranslation(Language? lang = null)
        {
            Language lang2 = lang ?? User.Current().Lang;
            // Uses the same lookup as the description getter, but over TextTranslations, and falls
            // back to Text.
            if (TextTranslations.ContainsKey(lang2))
                return TextTranslations[lang2];
            return Text;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("*** News ***  \n");
            sb.Append("NewsID : " + NewsID + "\n");
            sb.Append("Type : " + Type + "\n");
            sb.Append("Text : " + Text + "\n");
            sb.Append("Description : " + Description + "\n");
            sb.Append("Enabled : " + Enabled.ToString() + "\n");
            sb.Append("Sort : " + Sort + "\n");
            sb.Append("DescriptionTranslations : \n");
            // Each translation prints as a tab-indented "key : value" line. Null dictionaries make
            // these loops throw.
            foreach (System.Collections.Generic.KeyValuePair<Language, string> ntl in DescriptionTranslations)
                sb.Append("\t" + ntl.Key + " : " + ntl.Value + "\n");
            sb.Append("TextTranslations : \n");
            foreach (System.Collections.Generic.KeyValuePair<Language, string> mtl in TextTranslations)
                sb.Append("\t" + mtl.Key + " : " + mtl.Value + "\n");
            sb.Append("******   \n");
            return sb.ToString();
        }
    }
}
