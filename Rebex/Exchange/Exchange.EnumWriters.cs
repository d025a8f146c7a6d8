/*
 * Turns enum values into the exact text that goes into an XML document, with one internal writer
 * class per enum type. Each class has an empty constructor and a static Write method. Write
 * switches over the enum members it knows, writes one fixed string for each through
 * XmlWriter.WriteValue, and then returns. Any value with no case is not written at all and throws
 * ArgumentOutOfRangeException instead. No class keeps any state, so callers never need an instance
 * or a set order of calls, beyond placing the writer where the text belongs.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
/// <summary>
/// Writes ResponseClassType values as the text Success, Warning or Error, with each string matching
/// its member name.
/// </summary>
internal class ResponseClassTypeWriter
{
 /// <summary>
 /// The constructor is empty and holds no state, because Write is static and is called without an
 /// instance.
 /// </summary>
 public ResponseClassTypeWriter()
 {
 }

 /// <summary>
 /// Writes only the text of the value, not an element or attribute around it, so the caller must
 /// already have the writer positioned on the element or attribute that should hold it.
 /// </summary>
 public static void Write(XmlWriter writer, ResponseClassType value)
 {
  // Cases match enum members, so any other value of the underlying integer type falls through to
  // the default branch.
  switch (value)
  {
   case ResponseClassType.Success:
    writer.WriteValue("Success");
    return 
;
   case ResponseClassType.Warning:
    writer.WriteValue("Warning");
    return 
;
   case ResponseClassType.Error:
    writer.WriteValue("Error");
    return 
;
   // Nothing reaches the writer on this path. For an undefined value such as
   // (ResponseClassType)42, the enum is formatted as its number, giving the message "Argument
   // value '42' is out of range of valid values."
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
/// <summary>
/// Writes UMMailboxTranscriptionEnabledSetting values as Disabled, Enabled or Unknown.
/// </summary>
internal class UMMailboxTranscriptionEnabledSettingWriter
{
 public UMMailboxTranscriptionEnabledSettingWriter()
 {
 }

 /// <summary>
 /// Works like the other Write methods: the text for a listed member, or
 /// ArgumentOutOfRangeException for anything else.
 /// </summary>
 public static void Write(XmlWriter writer, UMMailboxTranscriptionEnabledSetting value)
 {
  switch (value)
  {
   case UMMailboxTranscriptionEnabledSetting.Disabled:
    writer.WriteValue("Disabled");
    return 
;
   case UMMailboxTranscriptionEnabledSetting.Enabled:
    writer.WriteValue("Enabled");
    return 
;
   // Unknown is a real member that is written as the text "Unknown". It is not a fallback, because
   // values with no case still throw in the default branch.
   case UMMailboxTranscriptionEnabledSetting.Unknown:
    writer.WriteValue("Unknown");
    return 
;
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
/// <summary>
/// Writes each of the nine ClientIntentMeetingInquiryActionType members as text identical to its
/// member name.
/// </summary>
internal class ClientIntentMeetingInquiryActionTypeWriter
{
 public ClientIntentMeetingInquiryActionTypeWriter()
 {
 }

 /// <summary>
 /// The switch has no shared code between members, so adding a member to the enum also needs a
 /// matching case here or that member will throw.
 /// </summary>
 public static void Write(XmlWriter writer, ClientIntentMeetingInquiryActionType value)
 {
  switch (value)
  {
   case ClientIntentMeetingInquiryActionType.SendCancellation:
    writer.WriteValue("SendCancellation");
    return 
;
   case ClientIntentMeetingInquiryActionType.ReviveMeeting:
    writer.WriteValue("ReviveMeeting");
    return 
;
   case ClientIntentMeetingInquiryActionType.SendUpdateForMaster:
    writer.WriteValue("SendUpdateForMaster");
    return 
;
   case ClientIntentMeetingInquiryActionType.MeetingAlreadyExists:
    writer.WriteValue("MeetingAlreadyExists");
    return 
;
   case ClientIntentMeetingInquiryActionType.ExistingOccurrence:
    writer.WriteValue("ExistingOccurrence");
    return 
;
   case ClientIntentMeetingInquiryActionType.HasDelegates:
    writer.WriteValue("HasDelegates");
    return 
;
   case ClientIntentMeetingInquiryActionType.DeletedVersionNotFound:
    writer.WriteValue("DeletedVersionNotFound");
    return 
;
   case ClientIntentMeetingInquiryActionType.PairedCancellationFound:
    writer.WriteValue("PairedCancellationFound");
    return 
;
   case ClientIntentMeetingInquiryActionType.FailedToRevive:
    writer.WriteValue("FailedToRevive");
    return 
;
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
/// <summary>
/// Writes ElcFolderType values, from the standard folders such as Inbox through to NonIpmRoot, as
/// text equal to the member names.
/// </summary>
internal class ElcFolderTypeWriter
{
 public ElcFolderTypeWriter()
 {
 }

 /// <summary>
 /// Has nineteen cases, one per listed member, and each case returns right after writing.
 /// </summary>
 public static void Write(XmlWriter writer, ElcFolderType value)
 {
  switch (value)
  {
   case ElcFolderType.Calendar:
    writer.WriteValue("Calendar");
    return 
;
   case ElcFolderType.Contacts:
    writer.WriteValue("Contacts");
    return 
;
   case ElcFolderType.DeletedItems:
    writer.WriteValue("DeletedItems");
    return 
;
   case ElcFolderType.Drafts:
    writer.WriteValue("Drafts");
    return 
;
   case ElcFolderType.Inbox:
    writer.WriteValue("Inbox");
    return 
;
   case ElcFolderType.JunkEmail:
    writer.WriteValue("JunkEmail");
    return 
;
   case ElcFolderType.Journal:
    writer.WriteValue("Journal");
    return 
;
   case ElcFolderType.Notes:
    writer.WriteValue("Notes");
    return 
;
   case ElcFolderType.Outbox:
    writer.WriteValue("Outbox");
    return 
;
   case ElcFolderType.SentItems:
    writer.WriteValue("SentItems");
    return 
;
   case ElcFolderType.Tasks:
    writer.WriteValue("Tasks");
    return 
;
   // All is written as the plain string "All" like any other member. Nothing here expands it into
   // separate folders.
   case ElcFolderType.All:
    writer.WriteValue("All");
    return 
;
   case ElcFolderType.ManagedCustomFolder:
    writer.WriteValue("ManagedCustomFolder");
    return 
;
   case ElcFolderType.RssSubscriptions:
    writer.WriteValue("RssSubscriptions");
    return 
;
   case ElcFolderType.SyncIssues:
    writer.WriteValue("SyncIssues");
    return 
;
   case ElcFolderType.ConversationHistory:
    writer.WriteValue("ConversationHistory");
    return 
;
   case ElcFolderType.Personal:
    writer.WriteValue("Personal");
    return 
;
   case ElcFolderType.RecoverableItems:
    writer.WriteValue("RecoverableItems");
    return 
;
   case ElcFolderType.NonIpmRoot:
    writer.WriteValue("NonIpmRoot");
    return 
;
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
/// <summary>
/// Writes RetentionActionType values as text equal to the member names.
/// </summary>
internal class RetentionActionTypeWriter
{
 public RetentionActionTypeWriter()
 {
 }

 /// <summary>
 /// A caller that wants no action must still pass RetentionActionType.None. That writes text and is
 /// not the same as skipping the element.
 /// </summary>
 public static void Write(XmlWriter writer, RetentionActionType value)
 {
  switch (value)
  {
   // None produces the literal text "None" rather than empty output.
   case RetentionActionType.None:
    writer.WriteValue("None");
    return 
;
   case RetentionActionType.MoveToDeletedItems:
    writer.WriteValue("MoveToDeletedItems");
    return 
;
   case RetentionActionType.MoveToFolder:
    writer.WriteValue("MoveToFolder");
    return 
;
   case RetentionActionType.DeleteAndAllowRecovery:
    writer.WriteValue("DeleteAndAllowRecovery");
    return 
;
   case RetentionActionType.PermanentlyDelete:
    writer.WriteValue("PermanentlyDelete");
    return 
;
   case RetentionActionType.MarkAsPastRetentionLimit:
    writer.WriteValue("MarkAsPastRetentionLimit");
    return 
;
   case RetentionActionType.MoveToArchive:
    writer.WriteValue("MoveToArchive");
    return 
;
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
/// <summary>
/// Writes DistinguishedPropertySetType values, such as PublicStrings or InternetHeaders, as text
/// equal to the member names.
/// </summary>
internal class DistinguishedPropertySetTypeWriter
{
 public DistinguishedPropertySetTypeWriter()
 {
 }

 /// <summary>
 /// Same pattern as the other writers: one string per listed member, and an exception otherwise.
 /// </summary>
 public static void Write(XmlWriter writer, DistinguishedPropertySetType value)
 {
  switch (value)
  {
   case DistinguishedPropertySetType.Meeting:
    writer.WriteValue("Meeting");
    return 
;
   case DistinguishedPropertySetType.Appointment:
    writer.WriteValue("Appointment");
    return 
;
   case DistinguishedPropertySetType.Common:
    writer.WriteValue("Common");
    return 
;
   case DistinguishedPropertySetType.PublicStrings:
    writer.WriteValue("PublicStrings");
    return 
;
   case DistinguishedPropertySetType.Address:
    writer.WriteValue("Address");
    return 
;
   case DistinguishedPropertySetType.InternetHeaders:
    writer.WriteValue("InternetHeaders");
    return 
;
   case DistinguishedPropertySetType.CalendarAssistant:
    writer.WriteValue("CalendarAssistant");
    return 
;
   case DistinguishedPropertySetType.UnifiedMessaging:
    writer.WriteValue("UnifiedMessaging");
    return 
;
   case DistinguishedPropertySetType.Task:
    writer.WriteValue("Task");
    return 
;
   case DistinguishedPropertySetType.Sharing:
    writer.WriteValue("Sharing");
    return 
;
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
/// <summary>
/// Writes MapiPropertyTypeType values, covering each scalar type and its Array form, as text equal
/// to the member names.
/// </summary>
internal class MapiPropertyTypeTypeWriter
{
 public MapiPropertyTypeTypeWriter()
 {
 }

 /// <summary>
 /// Each scalar member and its Array member get separate cases. For example, Binary writes "Binary"
 /// and BinaryArray writes "BinaryArray", so the suffix is never built at run time.
 /// </summary>
 public static void Write(XmlWriter writer, MapiPropertyTypeType value)
 {
  switch (value)
  {
   case MapiPropertyTypeType.ApplicationTime:
    writer.WriteValue("ApplicationTime");
    return 
;
   case MapiPropertyTypeType.ApplicationTimeArray:
    writer.WriteValue("ApplicationTimeArray");
    return 
;
   case MapiPropertyTypeType.Binary:
    writer.WriteValue("Binary");
    return 
;
   case MapiPropertyTypeType.BinaryArray:
    writer.WriteValue("BinaryArray");
    return 
;
   case MapiPropertyTypeType.Boolean:
    writer.WriteValue("Boolean");
    return 
;
   case MapiPropertyTypeType.CLSID:
    writer.WriteValue("CLSID");
    return 
;
   case MapiPropertyTypeType.CLSIDArray:
    writer.WriteValue("CLSIDArray");
    return 
;
   case MapiPropertyTypeType.Currency:
    writer.WriteValue("Currency");
    return 
;
   case MapiPropertyTypeType.CurrencyArray:
    writer.WriteValue("CurrencyArray");
    return 
;
   case MapiPropertyTypeType.Double:
    writer.WriteValue("Double");
    return 
;
   case MapiPropertyTypeType.DoubleArray:
    writer.WriteValue("DoubleArray");
    return 
;
   // Writes the same text "Error" as ResponseClassType.Error. The text alone does not tell the two
   // enums apart; the method the caller picks does.
   case MapiPropertyTypeType.Error:
    writer.WriteValue("Error");
    return 
;
   case MapiPropertyTypeType.Float:
    writer.WriteValue("Float");
    return 
;
   case MapiPropertyTypeType.FloatArray:
    writer.WriteValue("FloatArray");
    return 
;
   case MapiPropertyTypeType.Integer:
    writer.WriteValue("Integer");
    return 
;
   case MapiPropertyTypeType.IntegerArray:
    writer.WriteValue("IntegerArray");
    return 
;
   case MapiPropertyTypeType.Long:
    writer.WriteValue("Long");
    return 
;
   case MapiPropertyTypeType.LongArray:
    writer.WriteValue("LongArray");
    return 
;
   case MapiPropertyTypeType.Null:
    writer.WriteValue("Null");
    return 
;
   case MapiPropertyTypeType.Object:
    writer.WriteValue("Object");
    return 
;
   case MapiPropertyTypeType.ObjectArray:
    writer.WriteValue("ObjectArray");
    return 
;
   case MapiPropertyTypeType.Short:
    writer.WriteValue("Short");
    return 
;
   case MapiPropertyTypeType.ShortArray:
    writer.WriteValue("ShortArray");
    return 
;
   case MapiPropertyTypeType.SystemTime:
    writer.WriteValue("SystemTime");
    return 
;
   case MapiPropertyTypeType.SystemTimeArray:
    writer.WriteValue("SystemTimeArray");
    return 
;
   case MapiPropertyTypeType.String:
    writer.WriteValue("String");
    return 
;
   case MapiPropertyTypeType.StringArray:
    writer.WriteValue("StringArray");
    return 
;
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
/// <summary>
/// Writes ExceptionPropertyURIType values as prefixed URI strings. Here the text differs from the
/// member name, so ToString on the enum would not give the right output.
/// </summary>
internal class ExceptionPropertyURITypeWriter
{
 public ExceptionPropertyURITypeWriter()
 {
 }

 /// <summary>
 /// Maps a flattened member name to its prefix and a colon plus the property name. For example,
 /// recurrenceDayOfWeekIndex writes "recurrence:DayOfWeekIndex".
 /// </summary>
 public static void Write(XmlWriter writer, ExceptionPropertyURIType value)
 {
  switch (value)
  {
   // The lowercase prefix of the member name becomes the part before the colon, so attachmentName
   // writes "attachment:Name".
   case ExceptionPropertyURIType.attachmentName:
    writer.WriteValue("attachment:Name");
    return 
;
   case ExceptionPropertyURIType.attachmentContentType:
    writer.WriteValue("attachment:ContentType");
    return 
;
   case ExceptionPropertyURIType.attachmentContent:
    writer.WriteValue("attachment:Content");
    return 
;
   case ExceptionPropertyURIType.recurrenceMonth:
    writer.WriteValue("recurrence:Month");
    return 
;
   case ExceptionPropertyURIType.recurrenceDayOfWeekIndex:
    writer.WriteValue("recurrence:DayOfWeekIndex");
    return 
;
   case ExceptionPropertyURIType.recurrenceDaysOfWeek:
    writer.WriteValue("recurrence:DaysOfWeek");
    return 
;
   case ExceptionPropertyURIType.recurrenceDayOfMonth:
    writer.WriteValue("recurrence:DayOfMonth");
    return 
;
   case ExceptionPropertyURIType.recurrenceInterval:
    writer.WriteValue("recurrence:Interval");
    return 
;
   case ExceptionPropertyURIType.recurrenceNumberOfOccurrences:
    writer.WriteValue("recurrence:NumberOfOccurrences");
    return 
;
   case ExceptionPropertyURIType.timezoneOffset:
    writer.WriteValue("timezone:Offset");
    return 
;
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
/// <summary>
/// Writes DictionaryURIType values as colon-separated URI strings, where some members expand to
/// three segments.
/// </summary>
internal class DictionaryURITypeWriter
{
 public DictionaryURITypeWriter()
 {
 }

 /// <summary>
 /// The written text comes only from these fixed literals. Renaming an enum member changes nothing
 /// in the output, but editing a literal changes the XML text directly.
 /// </summary>
 public static void Write(XmlWriter writer, DictionaryURIType value)
 {
  switch (value)
  {
   case DictionaryURIType.itemInternetMessageHeader:
    writer.WriteValue("item:InternetMessageHeader");
    return 
;
   case DictionaryURIType.contactsImAddress:
    writer.WriteValue("contacts:ImAddress");
    return 
;
   // Three-segment example: contactsPhysicalAddressStreet writes
   // "contacts:PhysicalAddress:Street", with a colon both before and after PhysicalAddress.
   case DictionaryURIType.contactsPhysicalAddressStreet:
    writer.WriteValue("contacts:PhysicalAddress:Street");
    return 
;
   case DictionaryURIType.contactsPhysicalAddressCity:
    writer.WriteValue("contacts:PhysicalAddress:City");
    return 
;
   case DictionaryURIType.contactsPhysicalAddressState:
    writer.WriteValue("contacts:PhysicalAddress:State");
    return 
;
   case DictionaryURIType.contactsPhysicalAddressCountryOrRegion:
    writer.WriteValue("contacts:PhysicalAddress:CountryOrRegion");
    return 
;
   case DictionaryURIType.contactsPhysicalAddressPostalCode:
    writer.WriteValue("contacts:PhysicalAddress:PostalCode");
    return 
;
   case DictionaryURIType.contactsPhoneNumber:
    writer.WriteValue("contacts:PhoneNumber");
    return 
;
   case DictionaryURIType.contactsEmailAddress:
    writer.WriteValue("contacts:EmailAddress");
    return 
;
   // Also three segments: distributionlistMembersMember writes "distributionlist:Members:Member".
   case DictionaryURIType.distributionlistMembersMember:
    writer.WriteValue("distributionlist:Members:Member");
    return 
;
   // As in every writer here, an unlisted value writes nothing and throws, naming "value" as the
   // parameter.
   default:
    throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
  }
 }
}
}
