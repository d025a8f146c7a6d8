/*
 * Represents a priority with a display color, sort order and per-language names.
 * GetNameTranslation picks the name for a given or the current user's language and falls back to
 * Name. Clone makes a new Priority that shares the same translation dictionary, and the
 * translations are kept out of serialisation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LS.Enums;

namespace LS.Models
{
    public class Priority
    {
        public Priority(int priorityId, string name, string color, int sortOrder, Dictionary<Language, string> nameTranslations)
        {
            PriorityID = priorityId;
            Name = name;
            Color = color;
            SortOrder = sortOrder;
            NameTranslations = nameTranslations;
        }

        public int PriorityID { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public int SortOrder { get; set; }
        public Dictionary<Language, string> NameTranslations { get; set; }

        public Priority Clone()
        {
            // The dictionary reference is passed, not copied, so changing a translation on the
            // clone also changes the original.
            return new Priority(PriorityID, Name, Color, SortOrder, NameTranslations);
        }

        public string GetNameTranslation(Language? lang = null)
        {
            // With no language given, the current user's language is used, looked up once for the
            // check and again for the read; a missing key falls back to Name.
            if (NameTranslations.ContainsKey(lang ?? User.Current().Lang))
            {
                return NameTranslations[lang ?? User.Current().Lang];
            }

            return Name;
        }

        public override string ToString()
        {
            var returnString = new StringBuilder("*** Priority ***  \n");
            returnString.Append("PriorityID : " + PriorityID + "\n");
            returnString.Append("Name : " + Name + "\n");
            returnString.Append("Color : " + Color + "\n");
            returnString.Append("SortOrder : " + SortOrder + "\n");
            returnString.Append("NameTranslations : " + "\n");
            foreach (var keyValuePair in NameTranslations)
            {
                returnString.Append("\t" + keyValuePair.Key + " : " + keyValuePair.Value + "\n");
            }
            returnString.Append("******   \n");
            return returnString.ToString();
        }

        /// <summary>
        /// Follows the ShouldSerialize naming convention, so serialisers that honour it, such as
        /// Json.NET, always omit NameTranslations.
        /// </summary>
        public bool ShouldSerializeNameTranslations()
        {
            return false;
        }
    }
}
