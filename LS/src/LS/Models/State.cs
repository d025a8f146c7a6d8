/*
 * Represents a named state with a color, description, per-language names, a replacement id, a
 * default flag and a public flag. GetNameTranslation returns the name for the given or current
 * user's language, falling back to Name. Clone builds a new State that shares the translation
 * dictionary and copies IsPublic separately, since neither constructor takes it.
 */
using System.Collections.Generic;
using System.Text;
using LS.Enums;

namespace LS.Models
{
    public class State
    {
        /// <summary>
        /// Both constructors take the same values with the translations in different positions;
        /// both leave IsPublic false.
        /// </summary>
        public State(int stateId, string name, string color, string description, Dictionary<Language, string> nameTranslations, int replacementId, bool isDefault)
        {
            StateID = stateId;
            Name = name;
            Color = color;
            Description = description;
            NameTranslations = nameTranslations;
            ReplacementID = replacementId;
            IsDefault = isDefault;
        }

        public State(int stateId, string name, string color, string description, int replacementID, bool isDefault, Dictionary<Language, string> nameTranslations)
        {
            StateID = stateId;
            Name = name;
            Color = color;
            Description = description;
            ReplacementID = replacementID;
            IsDefault = isDefault;
            NameTranslations = nameTranslations;
        }

        public int StateID { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public string Description { get; set; }
        public Dictionary<Language, string> NameTranslations { get; set; }
        public int ReplacementID { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>A state non-agents may filter on (htblticketstates.ispublic).</summary>
        public bool IsPublic { get; set; }

        public State Clone()
        {
            // IsPublic goes through an initializer because no constructor sets it; without it a
            // clone would always be non-public.
            return new State(StateID, Name, Color, Description, NameTranslations, ReplacementID, IsDefault) { IsPublic = IsPublic };
        }

        public string GetNameTranslation(Language? lang = null)
        {
            // A null lang means the current user's language; a missing translation returns Name.
            if (NameTranslations.ContainsKey(lang ?? User.Current().Lang))
            {
                return NameTranslations[lang ?? User.Current().Lang];
            }
            return Name;
        }

        /// <summary>
        /// Lists every field except IsPublic, one per line, then each translation indented by a
        /// tab.
        /// </summary>
        public override string ToString()
        {
            var returnString = new StringBuilder("*** State ***  \n");
            returnString.Append("StateID : " + StateID + "\n");
            returnString.Append("Name : " + Name + "\n");
            returnString.Append("Color : " + Color + "\n");
            returnString.Append("Description : " + Description + "\n");
            returnString.Append("ReplacementID : " + ReplacementID + "\n");
            returnString.Append("IsDefault : " + IsDefault + "\n");
            returnString.Append("NameTranslations : " + "\n");
            foreach (var keyValuePair in NameTranslations)
            {
                returnString.Append("\t" + keyValuePair.Key + " : " + keyValuePair.Value + "\n");
            }
            returnString.Append("******   \n");
            return returnString.ToString();
        }


    }
}
