/*
 * Describes a kind of calendar event: its id, name, colour, agent-availability and default flags,
 * and names per language. GetNameTranslation picks the name for a given language, defaulting to
 * the current user's language and falling back to Name when no translation exists. Event carries
 * one of these, and ToString lists every translation entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LS.Enums;

namespace LS.Models {
    public class EventType {
        public int EventTypeID {
            get;
            set;
        }
        public string Name {
            get;
            set;
        }
        public bool IsAgentAvailable {
            get;
            set;
        }
        public bool IsDefault {
            get;
            set;
        }
        public string Color {
            get;
            set;
        }
        public Dictionary<Language, string> NameTranslations {
            get;
            set;
        }

        public EventType(int eventTypeId, string name, bool isAgentAvailable, bool isDefault, string color, Dictionary<LS.Enums.Language, string> nameTranslations) {
            this.EventTypeID = eventTypeId;
            this.Name = name;
            this.IsAgentAvailable = isAgentAvailable;
            this.IsDefault = isDefault;
            this.Color = color;
            this.NameTranslations = nameTranslations;
        }

        /// <summary>
        /// Create a copy of this object, as a new object
        /// </summary>
        public EventType Clone() {
            // Copies the scalar values but passes on the same NameTranslations dictionary, so
            // changing translations on the clone also changes them on the original.
            return new EventType(this.EventTypeID, this.Name, this.IsAgentAvailable, this.IsDefault, this.Color, this.NameTranslations);
        }

        public string GetNameTranslation(Language? lang = null) {
            // Example: with lang null and a current user whose language has no entry, Name is
            // returned. NameTranslations must be non-null, because ContainsKey is called on it.
            Language language = lang ?? User.Current().Lang;
            if(NameTranslations.ContainsKey(language)) {
                return NameTranslations[language];
            }
            return Name;
        }

        public override string ToString() {
            StringBuilder output = new StringBuilder("*** EventType ***   \n");
            output.Append("EventTypeID : " + EventTypeID + "\n");
            output.Append("Name : " + Name + "\n");
            output.Append("IsAgentAvailable : " + IsAgentAvailable.ToString() + "\n");
            output.Append("IsDefault : " + IsDefault.ToString() + "\n");
            output.Append("Color : " + Color + "\n");
            output.Append("NameTranslations : \n");
            foreach(var nt in NameTranslations) {
                output.Append("\t" + nt.Key + " : " + nt.Value + "\n");
            }
            output.Append("******   \n");
            return output.ToString();
        }
    }
}
