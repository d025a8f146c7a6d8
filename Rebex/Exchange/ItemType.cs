/*
 * Base of MessageType, CalendarItemType, ContactItemType, PostItemType and TaskType, gathering
 * ids, bodies, attachments, headers, reminders, retention and prediction data common to items.
 * Every value-type field has a Specified twin, since DateTime, bool, int and enum fields cannot be
 * null; references and arrays are null when absent.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ItemType {
        /// <summary>
        /// MimeContent carries the MIME text as a string with its CharacterSet, apart from the Body
        /// objects.
        /// </summary>
        public Rebex.Exchange.MimeContentType MimeContent;
        public Rebex.Exchange.ItemIdType ItemId;
        public Rebex.Exchange.FolderIdType ParentFolderId;
        public string ItemClass;
        public string Subject;
        public Rebex.Exchange.SensitivityChoicesType Sensitivity;
        public bool SensitivitySpecified;
        /// <summary>
        /// Body, UniqueBody, NormalizedBody and TextBody are independent BodyType fields; setting
        /// one fills none of the others.
        /// </summary>
        public Rebex.Exchange.BodyType Body;
        /// <summary>
        /// Attachments is typed by the base AttachmentType, so elements may be file, item or
        /// reference attachments and need a type test.
        /// </summary>
        public Rebex.Exchange.AttachmentType[] Attachments;
        public System.DateTime DateTimeReceived;
        public bool DateTimeReceivedSpecified;
        /// <summary>
        /// SizeSpecified is needed because an empty item and an unset size both read as 0.
        /// </summary>
        public int Size;
        public bool SizeSpecified;
        public string[] Categories;
        public Rebex.Exchange.ImportanceChoicesType Importance;
        public bool ImportanceSpecified;
        public string InReplyTo;
        public bool IsSubmitted;
        public bool IsSubmittedSpecified;
        public bool IsDraft;
        public bool IsDraftSpecified;
        public bool IsFromMe;
        public bool IsFromMeSpecified;
        public bool IsResend;
        public bool IsResendSpecified;
        public bool IsUnmodified;
        public bool IsUnmodifiedSpecified;
        public Rebex.Exchange.InternetHeaderType[] InternetMessageHeaders;
        public System.DateTime DateTimeSent;
        public bool DateTimeSentSpecified;
        public System.DateTime DateTimeCreated;
        public bool DateTimeCreatedSpecified;
        /// <summary>
        /// Response objects derive from MessageType and so from ItemType, so one item can nest
        /// complete item objects.
        /// </summary>
        public Rebex.Exchange.ResponseObjectType[] ResponseObjects;
        public System.DateTime ReminderDueBy;
        public bool ReminderDueBySpecified;
        public bool ReminderIsSet;
        public bool ReminderIsSetSpecified;
        public System.DateTime ReminderNextTime;
        public bool ReminderNextTimeSpecified;
        /// <summary>
        /// ReminderMinutesBeforeStart is a string, not an int, so no numeric check happens here.
        /// </summary>
        public string ReminderMinutesBeforeStart;
        /// <summary>
        /// DisplayCc and DisplayTo are flat strings, separate from any recipient arrays.
        /// </summary>
        public string DisplayCc;
        public string DisplayTo;
        public bool HasAttachments;
        public bool HasAttachmentsSpecified;
        /// <summary>
        /// Each ExtendedProperty element carries an object Value that callers must type-test.
        /// </summary>
        public Rebex.Exchange.ExtendedPropertyType[] ExtendedProperty;
        public string Culture;
        public Rebex.Exchange.EffectiveRightsType EffectiveRights;
        public string LastModifiedName;
        public System.DateTime LastModifiedTime;
        public bool LastModifiedTimeSpecified;
        public bool IsAssociated;
        public bool IsAssociatedSpecified;
        public string WebClientReadFormQueryString;
        public string WebClientEditFormQueryString;
        public Rebex.Exchange.ItemIdType ConversationId;
        public Rebex.Exchange.BodyType UniqueBody;
        public Rebex.Exchange.FlagType Flag;
        /// <summary>
        /// StoreEntryId and InstanceKey are opaque byte arrays.
        /// </summary>
        public byte[] StoreEntryId;
        public byte[] InstanceKey;
        public Rebex.Exchange.BodyType NormalizedBody;
        public Rebex.Exchange.EntityExtractionResultType EntityExtractionResult;
        public Rebex.Exchange.RetentionTagType PolicyTag;
        public Rebex.Exchange.RetentionTagType ArchiveTag;
        public System.DateTime RetentionDate;
        public bool RetentionDateSpecified;
        public string Preview;
        public Rebex.Exchange.RightsManagementLicenseDataType RightsManagementLicenseData;
        public Rebex.Exchange.PredictedMessageActionType PredictedAction;
        public bool PredictedActionSpecified;
        public Rebex.Exchange.PredictedMessageActionType GroupingAction;
        public bool GroupingActionSpecified;
        public Rebex.Exchange.PredictedActionReasonType[] PredictedActionReasons;
        public bool IsClutter;
        public bool IsClutterSpecified;
        public bool BlockStatus;
        public bool BlockStatusSpecified;
        public bool HasBlockedImages;
        public bool HasBlockedImagesSpecified;
        public Rebex.Exchange.BodyType TextBody;
        public Rebex.Exchange.IconIndexType IconIndex;
        public bool IconIndexSpecified;
        public ItemType() {
        }
    }
}
