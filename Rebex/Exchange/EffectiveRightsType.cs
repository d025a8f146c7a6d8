/*
 * Set of permission flags; only ViewPrivateItems has a Specified flag, so the other six read as
 * false unless set.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EffectiveRightsType {
        public bool CreateAssociated;
        public bool CreateContents;
        public bool CreateHierarchy;
        public bool Delete;
        public bool Modify;
        public bool Read;
        public bool ViewPrivateItems;
        public bool ViewPrivateItemsSpecified;
        public EffectiveRightsType() {
        }
    }
}
