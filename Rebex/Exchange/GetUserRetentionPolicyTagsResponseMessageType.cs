/*
 * Response carrying an array of RetentionPolicyTagType entries, each a full policy tag
 * description.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetUserRetentionPolicyTagsResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.RetentionPolicyTagType[] RetentionPolicyTags;
        public GetUserRetentionPolicyTagsResponseMessageType() {
        }
    }
}
