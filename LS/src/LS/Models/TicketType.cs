using System.Collections.Generic;
using System.Linq;
using LS.Enums;

namespace LS.Models
{
    /// <summary>A helpdesk ticket type with its custom fields and per-language names.</summary>
    public class TicketType
    {
        public TicketType(int ticketTypeId, string name, string color, string icon, int agentId, int replacementId, bool enabled, bool ignoreDefaultState,
            Dictionary<int, HDCustomField> customFields, int initialDescription, int extraTicketOptions, bool timeWorked, bool initialPriority, bool addCcUsers,
            Dictionary<Language, string> nameTranslations)
        {
            TicketTypeID = ticketTypeId;
            Name = name;
            Color = color;
            Icon = icon;
            AgentID = agentId;
            ReplacementID = replacementId;
            Enabled = enabled;
            IgnoreDefaultState = ignoreDefaultState;
            CustomFields = customFields;
            Initialdescription = initialDescription;
            Extraticketoptions = extraTicketOptions;
            TimeWorked = timeWorked;
            Initialpriority = initialPriority;
            Addccusers = addCcUsers;
            NameTranslations = nameTranslations;
        }

        public int TicketTypeID { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public string Icon { get; set; }
        public int AgentID { get; set; }
        public int ReplacementID { get; set; }
        public bool Enabled { get; set; }
        public bool IgnoreDefaultState { get; set; }
        public Dictionary<int, HDCustomField> CustomFields { get; set; }
        public int Initialdescription { get; set; }
        public int Extraticketoptions { get; set; }
        public bool TimeWorked { get; set; }
        public bool Initialpriority { get; set; }
        public bool Addccusers { get; set; }
        /// <summary>A type only agents may pick (htbltickettypes.agenttype); non-agents' filters leave it out.</summary>
        public bool AgentType { get; set; }
        public Dictionary<Language, string> NameTranslations { get; set; }

        /// <summary>Copy with its own custom field dictionary (fields cloned); the translations are shared.</summary>
        public TicketType Clone()
        {
            return new TicketType(TicketTypeID, Name, Color, Icon, AgentID, ReplacementID, Enabled, IgnoreDefaultState,
                CustomFields?.ToDictionary(x => x.Key, x => x.Value.Clone()), Initialdescription, Extraticketoptions, TimeWorked, Initialpriority, Addccusers, NameTranslations) { AgentType = AgentType };
        }

        /// <summary>The name in the given language (else the current user's); Name when that has none.</summary>
        public string GetNameTranslation(Language? lang = null)
        {
            return NameTranslations.TryGetValue(lang ?? User.Current().Lang, out string name) ? name : Name;
        }

        /// <summary>Json.NET skips the translations.</summary>
        public bool ShouldSerializeNameTranslations()
        {
            return false;
        }
    }
}
