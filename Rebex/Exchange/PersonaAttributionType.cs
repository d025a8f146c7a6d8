/*
 * One attribution source of a persona: an Id, a SourceId, a display name and a FolderId, with
 * three bool flags each gated by a Specified flag.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PersonaAttributionType {
        public string Id;
        public Rebex.Exchange.ItemIdType SourceId;
        public string DisplayName;
        public bool IsWritable;
        public bool IsWritableSpecified;
        public bool IsQuickContact;
        public bool IsQuickContactSpecified;
        public bool IsHidden;
        public bool IsHiddenSpecified;
        public Rebex.Exchange.FolderIdType FolderId;
        public PersonaAttributionType() {
        }
    }
}
