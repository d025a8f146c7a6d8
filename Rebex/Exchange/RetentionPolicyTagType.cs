/*
 * Policy tag description whose int, enum and bool fields all lack Specified flags, so zero and
 * false also stand for unset values.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RetentionPolicyTagType {
        public string DisplayName;
        public string RetentionId;
        public int RetentionPeriod;
        public Rebex.Exchange.ElcFolderType Type;
        public Rebex.Exchange.RetentionActionType RetentionAction;
        public string Description;
        public bool IsVisible;
        public bool OptedInto;
        public bool IsArchive;
        public RetentionPolicyTagType() {
        }
    }
}
