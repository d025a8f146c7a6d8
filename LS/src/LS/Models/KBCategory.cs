/*
 * Models a knowledge base category with an article count, a color, access flags, per-language
 * names and per-team access values. GetNameTranslation returns the entry for the requested
 * language, or the current user's language, and falls back to Name. Clone and ToString read every
 * stored value.
 */
using System.Text;
using LS.Enums;

namespace LS.Models
{
    public class KBCategory
    {
        public KBCategory(int kbCatergoryId, string name, int sortOrder, int articleCount,
            string color, bool userAccess, System.Collections.Generic.Dictionary<Language, string> nameTranslations, System.Collections.Generic.Dictionary<int, bool> teamAccess)
        {
            KBCatergoryID = kbCatergoryId;
            Name = name;
            SortOrder = sortOrder;
            ArticleCount = articleCount;
            Color = color;
            UserAccess = userAccess;
            NameTranslations = nameTranslations;
            TeamAccess = teamAccess;
        }
        public int KBCatergoryID { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public int ArticleCount { get; set; }
        public string Color { get; set; }
        public bool UserAccess { get; set; }
        public System.Collections.Generic.Dictionary<Language, string> NameTranslations { get; set; }
        public System.Collections.Generic.Dictionary<int, bool> TeamAccess { get; set; }
       

        /// <summary>
        /// Makes a shallow copy. The clone shares the NameTranslations and TeamAccess dictionaries
        /// with the original, so changing team access on one changes it on the other.
        /// </summary>
        public KBCategory Clone()
        {
            return new KBCategory(KBCatergoryID, Name, SortOrder, ArticleCount, Color, UserAccess, NameTranslations, TeamAccess);
        }

        public string GetNameTranslation(Language? lang = null)
        {
            // Without an argument, User.Current().Lang decides the language. A language missing
            // from NameTranslations yields Name, and a null dictionary makes ContainsKey throw.
            Language lang2 = lang ?? User.Current().Lang;
            if (NameTranslations.ContainsKey(lang2))
                return NameTranslations[lang2];
            return Name;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("*** KBCategory ***  \n");
            sb.Append("KBCatergoryID : " + KBCatergoryID + "\n");
            sb.Append("Name : " + Name + "\n");
            sb.Append("SortOrder : " + SortOrder + "\n");
            sb.Append("ArticleCount : " + ArticleCount + "\n");
            sb.Append("Color : " + Color + "\n");
            sb.Append("SortOrder : " + SortOrder + "\n");
            sb.Append("UserAccess : " + UserAccess.ToString() + "\n");
            sb.Append("NameTranslations : \n");
            foreach (System.Collections.Generic.KeyValuePair<Language, string> ntl in NameTranslations)
                sb.Append("\t" + ntl.Key + " : " + ntl.Value + "\n");
            sb.Append("TeamAccess : \n");
            // Prints one tab-indented line for each TeamAccess key with its bool, for example "\t3
            // : True".
            foreach (System.Collections.Generic.KeyValuePair<int, bool> ta in TeamAccess)
                sb.Append("\t" + ta.Key + " : " + ta.Value.ToString() + "\n");
            sb.Append("******   \n");
            return sb.ToString();
        }
    }
}
