/*
 * Rights state for protected content: a decryption status, a template and a set of permission
 * flags. Every bool and the status int come with Specified flags, so a caller can tell a denied
 * permission (false) from one never given.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RightsManagementLicenseDataType {
        /// <summary>
        /// The status is a raw int rather than an enum.
        /// </summary>
        public int RightsManagedMessageDecryptionStatus;
        public bool RightsManagedMessageDecryptionStatusSpecified;
        public string RightsManagementTemplateId;
        public string TemplateName;
        public string TemplateDescription;
        public bool EditAllowed;
        public bool EditAllowedSpecified;
        public bool ReplyAllowed;
        public bool ReplyAllowedSpecified;
        public bool ReplyAllAllowed;
        public bool ReplyAllAllowedSpecified;
        public bool ForwardAllowed;
        public bool ForwardAllowedSpecified;
        public bool ModifyRecipientsAllowed;
        public bool ModifyRecipientsAllowedSpecified;
        public bool ExtractAllowed;
        public bool ExtractAllowedSpecified;
        public bool PrintAllowed;
        public bool PrintAllowedSpecified;
        public bool ExportAllowed;
        public bool ExportAllowedSpecified;
        public bool ProgrammaticAccessAllowed;
        public bool ProgrammaticAccessAllowedSpecified;
        public bool IsOwner;
        public bool IsOwnerSpecified;
        public string ContentOwner;
        /// <summary>
        /// ContentExpiryDate is a string, not a DateTime, so it is not parsed here.
        /// </summary>
        public string ContentExpiryDate;
        public RightsManagementLicenseDataType() {
        }
    }
}
