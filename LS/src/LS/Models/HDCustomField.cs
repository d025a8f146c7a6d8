using System.Collections.Generic;
using System.Linq;
using LS.Enums;

namespace LS.Models
{
    /// <summary>A helpdesk custom field as placed on a ticket type, with its values and per-language name and label.</summary>
    public class HDCustomField
    {
        public HDCustomField(int customFieldId, string name, CustomFieldType type, string labelText, bool editable, bool showInOverview, string data,
            int ticketTypeCustomFieldId, byte orderIndex, bool linked, bool requiredOnCreation, bool requiredOnClosing, bool agentOnly, int parentFieldId,
            Dictionary<int, CustomFieldValue> values, Dictionary<Language, string> nameTranslations, Dictionary<Language, string> labelTextTranslations)
        {
            HDCustomFieldID = customFieldId;
            Name = name;
            Type = type;
            LabelText = labelText;
            Editable = editable;
            ShowInOverview = showInOverview;
            Data = data;
            TypeCustomFieldID = ticketTypeCustomFieldId;
            OrderIndex = orderIndex;
            Linked = linked;
            Required = requiredOnCreation;
            RequiredOnClosing = requiredOnClosing;
            AgentsOnly = agentOnly;
            ParentID = parentFieldId;
            Values = values;
            NameTranslations = nameTranslations;
            LabelTextTranslations = labelTextTranslations;
        }

        public int HDCustomFieldID { get; set; }
        public string Name { get; set; }
        public CustomFieldType Type { get; set; }
        public string LabelText { get; set; }
        public bool Editable { get; set; }
        public bool ShowInOverview { get; set; }
        public string Data { get; set; }
        public int TypeCustomFieldID { get; set; }
        public byte OrderIndex { get; set; }
        public bool Linked { get; set; }
        public bool Required { get; set; }
        public bool RequiredOnClosing { get; set; }
        public bool AgentsOnly { get; set; }
        public int ParentID { get; set; }
        public Dictionary<int, CustomFieldValue> Values { get; set; }
        public Dictionary<Language, string> NameTranslations { get; set; }
        public Dictionary<Language, string> LabelTextTranslations { get; set; }

        /// <summary>Copy with its own value dictionary (values cloned); the translations are shared.</summary>
        public HDCustomField Clone()
        {
            return new HDCustomField(HDCustomFieldID, Name, Type, LabelText, Editable, ShowInOverview, Data, TypeCustomFieldID, OrderIndex, Linked,
                Required, RequiredOnClosing, AgentsOnly, ParentID, Values?.ToDictionary(x => x.Key, x => x.Value.Clone()), NameTranslations, LabelTextTranslations);
        }

        public string GetNameTranslation(Language? lang = null)
        {
            return NameTranslations.TryGetValue(lang ?? User.Current().Lang, out string name) ? name : Name;
        }

        public string GetLabelTextTranslation(Language? lang = null)
        {
            return LabelTextTranslations.TryGetValue(lang ?? User.Current().Lang, out string label) ? label : LabelText;
        }

        public bool ShouldSerializeNameTranslations()
        {
            return false;
        }

        public bool ShouldSerializeLabelTextTranslations()
        {
            return false;
        }
    }
}
