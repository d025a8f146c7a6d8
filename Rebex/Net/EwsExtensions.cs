/*
 * Translates the library's public enums to and from the generated Exchange schema types, as
 * extension methods. Each conversion is a switch with one case for each supported value. A public
 * value outside those cases throws an argument-out-of-range error. An unexpected value read back
 * from the server throws an EwsException marked as a parsing error. The indexed page view calls
 * the index-origin conversion in its constructor, so a bad origin fails when the view is built.
 */
using Rebex.Mail;

namespace Rebex.Net
{
    internal static class EwsExtensions
    {
        /// <summary>
        /// This is a one-to-one mapping. An integer cast to the enum that matches neither name
        /// falls to default and throws, rather than being sent.
        /// </summary>
        public static Exchange.FolderQueryTraversalType ConvertToEws(this EwsTraversalScope mode)
        {
            switch (mode)
            {
                case EwsTraversalScope.Shallow:
                    return Exchange.FolderQueryTraversalType.Shallow;

                case EwsTraversalScope.Deep:
                    return Exchange.FolderQueryTraversalType.Deep;

                default:
                    throw Error.ArgumentOutOfRange("mode", mode);
            }
        }

        /// <summary>
        /// Maps by matching name. Any other cast value throws, so only Low, Normal or High reach a
        /// request.
        /// </summary>
        public static Exchange.ImportanceChoicesType ConvertToEws(this MailPriority importance)
        {
            switch (importance)
            {
                case MailPriority.Low:
                    return Exchange.ImportanceChoicesType.Low;

                case MailPriority.Normal:
                    return Exchange.ImportanceChoicesType.Normal;

                case MailPriority.High:
                    return Exchange.ImportanceChoicesType.High;

                default:
                    throw Error.ArgumentOutOfRange("importance", importance);
            }
        }

        /// <summary>
        /// This is the reverse of the priority mapping and is used on data coming from the server.
        /// An unknown value means a malformed response, so it throws EwsException with ParsingError
        /// instead of an argument error.
        /// </summary>
        public static MailPriority ConvertFromEws(this Exchange.ImportanceChoicesType importance)
        {
            switch (importance)
            {
                case Exchange.ImportanceChoicesType.Low:
                    return MailPriority.Low;

                case Exchange.ImportanceChoicesType.Normal:
                    return MailPriority.Normal;

                case Exchange.ImportanceChoicesType.High:
                    return MailPriority.High;

                default:
                    throw new EwsException(
                        "Unexpected importance value received from the server.", EwsExceptionStatus.ParsingError);
            }
        }

        /// <summary>
        /// Most names map directly. Two public names differ from their wire names: Root becomes
        /// msgfolderroot and PublicFolders becomes publicfoldersroot.
        /// </summary>
        public static Exchange.DistinguishedFolderIdNameType ConvertToEws(this EwsSpecialFolder specialFolder)
        {
            switch (specialFolder)
            {
                case EwsSpecialFolder.Inbox:
                    return Exchange.DistinguishedFolderIdNameType.inbox;

                case EwsSpecialFolder.Root:
                    return Exchange.DistinguishedFolderIdNameType.msgfolderroot;

                case EwsSpecialFolder.Drafts:
                    return Exchange.DistinguishedFolderIdNameType.drafts;

                case EwsSpecialFolder.Calendar:
                    return Exchange.DistinguishedFolderIdNameType.calendar;

                case EwsSpecialFolder.Tasks:
                    return Exchange.DistinguishedFolderIdNameType.tasks;

                case EwsSpecialFolder.Contacts:
                    return Exchange.DistinguishedFolderIdNameType.contacts;

                case EwsSpecialFolder.DeletedItems:
                    return Exchange.DistinguishedFolderIdNameType.deleteditems;

                case EwsSpecialFolder.JunkEmail:
                    return Exchange.DistinguishedFolderIdNameType.junkemail;

                case EwsSpecialFolder.Outbox:
                    return Exchange.DistinguishedFolderIdNameType.outbox;

                case EwsSpecialFolder.SentItems:
                    return Exchange.DistinguishedFolderIdNameType.sentitems;

                case EwsSpecialFolder.PublicFolders:
                    return Exchange.DistinguishedFolderIdNameType.publicfoldersroot;

                default:
                    throw Error.ArgumentOutOfRange("specialFolder", specialFolder);
            }
        }

        /// <summary>
        /// The indexed page view constructor calls this. An invalid origin therefore throws when
        /// the view is created, not later when a request is built.
        /// </summary>
        public static Exchange.IndexBasePointType ConvertToEws(this EwsIndexOrigin indexOrigin)
        {
            switch (indexOrigin)
            {
                case EwsIndexOrigin.Beginning:
                    return Exchange.IndexBasePointType.Beginning;

                case EwsIndexOrigin.End:
                    return Exchange.IndexBasePointType.End;

                default:
                    throw Error.ArgumentOutOfRange("indexOrigin", indexOrigin);
            }
        }

        /// <summary>
        /// Text maps to Text, and Html maps to the schema's upper-case HTML.
        /// </summary>
        public static Exchange.BodyTypeType ConvertToEws(this EwsBodyFormat format)
        {
            switch (format)
            {
                case EwsBodyFormat.Text:
                    return Exchange.BodyTypeType.Text;

                case EwsBodyFormat.Html:
                    return Exchange.BodyTypeType.HTML;

                default:
                    throw Error.ArgumentOutOfRange("format", format);
            }
        }

        /// <summary>
        /// This is the inverse of the body-format mapping for values read from the server. Any
        /// other body type is reported as a parsing error.
        /// </summary>
        public static EwsBodyFormat ConvertFromEws(this Exchange.BodyTypeType format)
        {
            switch (format)
            {
                case Exchange.BodyTypeType.HTML:
                    return EwsBodyFormat.Html;

                case Exchange.BodyTypeType.Text:
                    return EwsBodyFormat.Text;

                default:
                    throw new EwsException(
                        "Unexpected body type value received from the server.", EwsExceptionStatus.ParsingError);
            }
        }

        /// <summary>
        /// Permanent maps to HardDelete. No other disposal type is ever produced here.
        /// </summary>
        public static Exchange.DisposalType ConvertToEws(this EwsDeleteMode deleteMode)
        {
            switch (deleteMode)
            {
                case EwsDeleteMode.MoveToDeletedItems:
                    return Exchange.DisposalType.MoveToDeletedItems;

                case EwsDeleteMode.Permanent:
                    return Exchange.DisposalType.HardDelete;

                default:
                    throw Error.ArgumentOutOfRange("deleteMode", deleteMode);
            }
        }

        /// <summary>
        /// Returns the enum's underlying integer as a decimal string; for example, a member whose
        /// value is 2 yields "2". Only the three named states pass, so the string always matches
        /// one of them, and anything else throws.
        /// </summary>
        public static string ConvertToEws(this EwsFlagStatus flagStatus)
        {
            switch (flagStatus)
            {
                case EwsFlagStatus.None:
                case EwsFlagStatus.Completed:
                case EwsFlagStatus.Flagged:
                    return ((int)flagStatus).ToString();

                default:
                    throw Error.ArgumentOutOfRange("flagStatus", flagStatus);
            }
        }
    }
}
