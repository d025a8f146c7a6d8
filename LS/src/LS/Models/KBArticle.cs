/*
 * Models a knowledge base article with per-language name and message texts and its category. The
 * translation getters pick a language, take the matching dictionary entry and otherwise fall back
 * to the default Name or Message. The message path also passes its text, together with the article
 * id, through KBArticleController.ParseInlineAttachments. Clone and ToString rebuild or print the
 * current values.
 */
using System;
using System.Text;
using LS.Controllers;
using LS.Enums;

namespace LS.Models
{
    public class KBArticle
    {
        /// <summary>
        /// This is the full constructor, and Clone goes through it so that every field is carried
        /// over. The other two overloads leave some values at their type defaults.
        /// </summary>
        public KBArticle(int kbArticleId, string message, int attachementId, string name, string type, int sortOrder, DateTime added, KBCategory category, string highlight, string highlightname, System.Collections.Generic.Dictionary<Language, string> nameTranslations, System.Collections.Generic.Dictionary<Language, string> messageTranslations, DateTime altered, int createdby, int alteredby)
        {
            KBArticleID = kbArticleId;
            Message = message;
            AttachementID = attachementId;
            Name = name;
            Type = type;
            SortOrder = sortOrder;
            Added = added;
            Category = category;
            Highlight = highlight;
            HighlightName = highlightname;
            NameTranslations = nameTranslations;
            MessageTranslations = messageTranslations;
            Altered = altered;
            CreatedBy = createdby;
            AlteredBy = alteredby;
        }

        /// <summary>
        /// Leaves AttachementID at 0 and Type, Highlight and HighlightName at null.
        /// </summary>
        public KBArticle(int kbArticleId, string message, string name, int sortOrder, DateTime added, KBCategory category, System.Collections.Generic.Dictionary<Language, string> nameTranslations, System.Collections.Generic.Dictionary<Language, string> messageTranslations, DateTime altered, int createdby, int alteredby)
        {
            KBArticleID = kbArticleId;
            Message = message;
            Name = name;
            SortOrder = sortOrder;
            Added = added;
            Category = category;
            NameTranslations = nameTranslations;
            MessageTranslations = messageTranslations;
            Altered = altered;
            CreatedBy = createdby;
            AlteredBy = alteredby;
        }

        /// <summary>
        /// Takes the category first. SortOrder, AttachementID, CreatedBy and AlteredBy stay 0,
        /// Added and Altered stay DateTime.MinValue, and Type stays null.
        /// </summary>
        public KBArticle(KBCategory category, int kbArticleId, string message, string name, string highlight, string highlightname, System.Collections.Generic.Dictionary<Language, string> nameTranslations, System.Collections.Generic.Dictionary<Language, string> messageTranslations)
        {
            KBArticleID = kbArticleId;
            Message = message;
            Name = name;
            Category = category;
            Highlight = highlight;
            HighlightName = highlightname;
            NameTranslations = nameTranslations;
            MessageTranslations = messageTranslations;
        }

        public int KBArticleID { get; set; }
        public string Message { get; set; }
        public int AttachementID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int SortOrder { get; set; }
        public DateTime Added { get; set; }
        public KBCategory Category { get; set; }
        public string Highlight { get; set; }
        public string HighlightName { get; set; }
        public System.Collections.Generic.Dictionary<Language, string> NameTranslations { get; set; }
        public System.Collections.Generic.Dictionary<Language, string> MessageTranslations { get; set; }
        public DateTime Altered { get; set; }
        public int CreatedBy { get; set; }
        public int AlteredBy { get; set; }

        /// <summary>
        /// Makes a shallow copy. The new article shares the same Category object and both
        /// translation dictionaries with the original, so editing a translation through either
        /// object changes both.
        /// </summary>
        public KBArticle Clone()
        {
            return new KBArticle(KBArticleID, Message, AttachementID, Name, Type, SortOrder, Added, Category, Highlight, HighlightName, NameTranslations, MessageTranslations, Altered, CreatedBy, AlteredBy);
        }

        public string GetNameTranslation(Language? lang = null)
        {
            // With no argument, User.Current().Lang decides the language. If NameTranslations has
            // an entry for that language, the entry is returned; otherwise Name is returned.
            // NameTranslations must be set, because ContainsKey on null throws.
            Language lang2 = lang ?? User.Current().Lang;
            if (NameTranslations.ContainsKey(lang2))
                return NameTranslations[lang2];
            return Name;
        }

        public string GetMessageTranslation(Language? lang = null)
        {
            Language lang2 = lang ?? User.Current().Lang;
            // Both the translated and the default message pass through ParseInlineAttachments with
            // this article's KBArticleID. The result is therefore always that method's output,
            // never Message or a translation taken directly.
            if (MessageTranslations.ContainsKey(lang2))
                return KBArticleController.ParseInlineAttachments(KBArticleID, MessageTranslations[lang2]);
            return KBArticleController.ParseInlineAttachments(KBArticleID, Message);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("*** KBArticle ***  \n");
            sb.Append("KBArticleID : " + KBArticleID + "\n");
            sb.Append("Message : " + Message + "\n");
            sb.Append("AttachementID : " + AttachementID + "\n");
            sb.Append("Name : " + Name + "\n");
            sb.Append("Type : " + Type + "\n");
            sb.Append("SortOrder : " + SortOrder + "\n");
            sb.Append("Added : " + Added + "\n");
            // Category's own ToString is appended, so a KBCategory prints its whole block nested
            // here. A null Category adds nothing.
            sb.Append("Category : \n" + Category + "\n");
            sb.Append("Highlight : " + Highlight + "\n");
            sb.Append("HighlightName : " + HighlightName + "\n");
            sb.Append("Altered : " + Altered + "\n");
            sb.Append("CreatedBy : " + CreatedBy + "\n");
            sb.Append("AlteredBy : " + AlteredBy + "\n");
            sb.Append("NameTranslations : \n");
            // Both loops need non-null dictionaries, and each entry prints on its own tab-indented
            // line.
            foreach (System.Collections.Generic.KeyValuePair<Language, string> ntl in NameTranslations)
                sb.Append("\t" + ntl.Key + " : " + ntl.Value + "\n");
            sb.Append("MessageTranslations : \n");
            foreach (System.Collections.Generic.KeyValuePair<Language, string> mtl in MessageTranslations)
                sb.Append("\t" + mtl.Key + " : " + mtl.Value + "\n");
            sb.Append("******   \n");
            return sb.ToString();
        }
    }
}
