/*
 * Turns enum values into the exact text of XML content. Each static Write method switches on its
 * own enum type, passes the matching fixed label to XmlWriter.WriteValue, and throws
 * ArgumentOutOfRangeException for any value it has no case for. The classes share no state and
 * never call one another, and their public constructors do nothing, so callers use only the static
 * methods. A caller must already have the writer positioned where text may go, such as inside an
 * open element or attribute, and closes that node itself after Write returns. The throw comes
 * before any write, so a rejected value leaves the writer's output untouched.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Maps the three extension actions to labels spelled like the member names. The output comes
	/// from the string literals, not from the member names, so renaming a member leaves the written
	/// text unchanged, while editing a literal changes it.
	/// </summary>
	internal class SetClientExtensionActionIdTypeWriter
	{
		public SetClientExtensionActionIdTypeWriter()
		{
		}

		/// <summary>
		/// The writer argument is never checked. With a null writer and a listed value, the call
		/// fails with NullReferenceException at WriteValue. With an unlisted value,
		/// ArgumentOutOfRangeException is thrown first and the writer is never touched.
		/// </summary>
		public static void Write(XmlWriter writer, SetClientExtensionActionIdType value)
		{
			switch (value)
			{
			case SetClientExtensionActionIdType.Install:
				writer.WriteValue("Install");
				return;
			case SetClientExtensionActionIdType.Uninstall:
				writer.WriteValue("Uninstall");
				return;
			case SetClientExtensionActionIdType.Configure:
				writer.WriteValue("Configure");
				return;
			// An enum variable can hold any integer, so a cast such as
			// (SetClientExtensionActionIdType)7 lands here. string.Format then prints the raw
			// number, giving "Argument value '7' is out of range of valid values.", and the
			// parameter name "value" matches this method's parameter.
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Accepts only the two preview shapes, Default and Compact. Every other value, including any
	/// member added to the enum later without a case here, throws before output.
	/// </summary>
	internal class PreviewItemBaseShapeTypeWriter
	{
		public PreviewItemBaseShapeTypeWriter()
		{
		}

		/// <summary>
		/// The switch has one return per case, so exactly one WriteValue call happens per
		/// successful call. Each of the other writers in the file follows the same rule.
		/// </summary>
		public static void Write(XmlWriter writer, PreviewItemBaseShapeType value)
		{
			switch (value)
			{
			case PreviewItemBaseShapeType.Default:
				writer.WriteValue("Default");
				return;
			case PreviewItemBaseShapeType.Compact:
				writer.WriteValue("Compact");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes "Dismiss" or "Snooze". Every other value, including any member added to the enum
	/// later without a case here, throws without writing.
	/// </summary>
	internal class ReminderActionTypeWriter
	{
		public ReminderActionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ReminderActionType value)
		{
			switch (value)
			{
			case ReminderActionType.Dismiss:
				writer.WriteValue("Dismiss");
				return;
			case ReminderActionType.Snooze:
				writer.WriteValue("Snooze");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Covers five attendee roles, from Organizer through Resource. Each is written with the same
	/// capitalisation as its member name, because XML text comparison is case-sensitive.
	/// </summary>
	internal class MeetingAttendeeTypeWriter
	{
		public MeetingAttendeeTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, MeetingAttendeeType value)
		{
			switch (value)
			{
			case MeetingAttendeeType.Organizer:
				writer.WriteValue("Organizer");
				return;
			case MeetingAttendeeType.Required:
				writer.WriteValue("Required");
				return;
			case MeetingAttendeeType.Optional:
				writer.WriteValue("Optional");
				return;
			case MeetingAttendeeType.Room:
				writer.WriteValue("Room");
				return;
			case MeetingAttendeeType.Resource:
				writer.WriteValue("Resource");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Maps seven notification kinds, and each label keeps its "Event" suffix. For example,
	/// CreatedEvent is written as "CreatedEvent", not trimmed to "Created".
	/// </summary>
	internal class NotificationEventTypeTypeWriter
	{
		public NotificationEventTypeTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, NotificationEventTypeType value)
		{
			switch (value)
			{
			case NotificationEventTypeType.CopiedEvent:
				writer.WriteValue("CopiedEvent");
				return;
			case NotificationEventTypeType.CreatedEvent:
				writer.WriteValue("CreatedEvent");
				return;
			case NotificationEventTypeType.DeletedEvent:
				writer.WriteValue("DeletedEvent");
				return;
			case NotificationEventTypeType.ModifiedEvent:
				writer.WriteValue("ModifiedEvent");
				return;
			case NotificationEventTypeType.MovedEvent:
				writer.WriteValue("MovedEvent");
				return;
			case NotificationEventTypeType.NewMailEvent:
				writer.WriteValue("NewMailEvent");
				return;
			case NotificationEventTypeType.FreeBusyChangedEvent:
				writer.WriteValue("FreeBusyChangedEvent");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes Best, HTML or Text. HTML stays fully uppercase, so changing the literal to "Html"
	/// would produce different text in the document.
	/// </summary>
	internal class BodyTypeResponseTypeWriter
	{
		public BodyTypeResponseTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, BodyTypeResponseType value)
		{
			switch (value)
			{
			case BodyTypeResponseType.Best:
				writer.WriteValue("Best");
				return;
			case BodyTypeResponseType.HTML:
				writer.WriteValue("HTML");
				return;
			case BodyTypeResponseType.Text:
				writer.WriteValue("Text");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// None is an ordinary case here and is written as the text "None" rather than being skipped.
	/// Only values outside the four listed members reach the throw.
	/// </summary>
	internal class ModernGroupTypeTypeWriter
	{
		public ModernGroupTypeTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ModernGroupTypeType value)
		{
			switch (value)
			{
			case ModernGroupTypeType.None:
				writer.WriteValue("None");
				return;
			case ModernGroupTypeType.Private:
				writer.WriteValue("Private");
				return;
			case ModernGroupTypeType.Secret:
				writer.WriteValue("Secret");
				return;
			case ModernGroupTypeType.Public:
				writer.WriteValue("Public");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Emits one of three shape names: IdOnly, Default or AllProperties.
	/// </summary>
	internal class DefaultShapeNamesTypeWriter
	{
		public DefaultShapeNamesTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, DefaultShapeNamesType value)
		{
			switch (value)
			{
			case DefaultShapeNamesType.IdOnly:
				writer.WriteValue("IdOnly");
				return;
			case DefaultShapeNamesType.Default:
				writer.WriteValue("Default");
				return;
			case DefaultShapeNamesType.AllProperties:
				writer.WriteValue("AllProperties");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Handles nine conversation actions, the largest switch among the action writers. Adding a
	/// member to ConversationActionTypeType without a matching case here makes Write throw for that
	/// member.
	/// </summary>
	internal class ConversationActionTypeTypeWriter
	{
		public ConversationActionTypeTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ConversationActionTypeType value)
		{
			switch (value)
			{
			case ConversationActionTypeType.AlwaysCategorize:
				writer.WriteValue("AlwaysCategorize");
				return;
			case ConversationActionTypeType.AlwaysDelete:
				writer.WriteValue("AlwaysDelete");
				return;
			case ConversationActionTypeType.AlwaysMove:
				writer.WriteValue("AlwaysMove");
				return;
			case ConversationActionTypeType.Delete:
				writer.WriteValue("Delete");
				return;
			case ConversationActionTypeType.Move:
				writer.WriteValue("Move");
				return;
			case ConversationActionTypeType.Copy:
				writer.WriteValue("Copy");
				return;
			case ConversationActionTypeType.SetReadState:
				writer.WriteValue("SetReadState");
				return;
			case ConversationActionTypeType.SetRetentionPolicy:
				writer.WriteValue("SetRetentionPolicy");
				return;
			case ConversationActionTypeType.Flag:
				writer.WriteValue("Flag");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes one of three disposal labels: HardDelete, SoftDelete or MoveToDeletedItems.
	/// </summary>
	internal class DisposalTypeWriter
	{
		public DisposalTypeWriter()
		{
		}

		/// <summary>
		/// Two labels differ only by the Hard or Soft prefix, so mistyping one literal would
		/// quietly switch the written value, not raise an error.
		/// </summary>
		public static void Write(XmlWriter writer, DisposalType value)
		{
			switch (value)
			{
			case DisposalType.HardDelete:
				writer.WriteValue("HardDelete");
				return;
			case DisposalType.SoftDelete:
				writer.WriteValue("SoftDelete");
				return;
			case DisposalType.MoveToDeletedItems:
				writer.WriteValue("MoveToDeletedItems");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Accepts only Delete and Archive.
	/// </summary>
	internal class RetentionTypeWriter
	{
		public RetentionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, RetentionType value)
		{
			switch (value)
			{
			case RetentionType.Delete:
				writer.WriteValue("Delete");
				return;
			case RetentionType.Archive:
				writer.WriteValue("Archive");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Accepts only Ascending and Descending. Any other integer cast to SortDirectionType throws,
	/// so there is no default direction.
	/// </summary>
	internal class SortDirectionTypeWriter
	{
		public SortDirectionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, SortDirectionType value)
		{
			switch (value)
			{
			case SortDirectionType.Ascending:
				writer.WriteValue("Ascending");
				return;
			case SortDirectionType.Descending:
				writer.WriteValue("Descending");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes "Minimum" or "Maximum". No other aggregate value is accepted.
	/// </summary>
	internal class AggregateTypeWriter
	{
		public AggregateTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, AggregateType value)
		{
			switch (value)
			{
			case AggregateType.Minimum:
				writer.WriteValue("Minimum");
				return;
			case AggregateType.Maximum:
				writer.WriteValue("Maximum");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Only a single member is accepted, so an if statement takes the place of a switch. Every
	/// other value, including any member added later, falls through to the throw.
	/// </summary>
	internal class StandardGroupByTypeWriter
	{
		public StandardGroupByTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, StandardGroupByType value)
		{
			if (value == StandardGroupByType.ConversationTopic)
			{
				writer.WriteValue("ConversationTopic");
				return;
			}
			throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
		}
	}
	/// <summary>
	/// Writes the base point as "Beginning" or "End".
	/// </summary>
	internal class IndexBasePointTypeWriter
	{
		public IndexBasePointTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, IndexBasePointType value)
		{
			switch (value)
			{
			case IndexBasePointType.Beginning:
				writer.WriteValue("Beginning");
				return;
			case IndexBasePointType.End:
				writer.WriteValue("End");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Maps three create actions, from CreateNew through UpdateOrCreate. UpdateOrCreate is a label
	/// of its own, not a combination of the other two.
	/// </summary>
	internal class CreateActionTypeWriter
	{
		public CreateActionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, CreateActionType value)
		{
			switch (value)
			{
			case CreateActionType.CreateNew:
				writer.WriteValue("CreateNew");
				return;
			case CreateActionType.Update:
				writer.WriteValue("Update");
				return;
			case CreateActionType.UpdateOrCreate:
				writer.WriteValue("UpdateOrCreate");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes one of three grouping labels: Day, Month or Total.
	/// </summary>
	internal class UMCDRGroupByTypeWriter
	{
		public UMCDRGroupByTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, UMCDRGroupByType value)
		{
			switch (value)
			{
			case UMCDRGroupByType.Day:
				writer.WriteValue("Day");
				return;
			case UMCDRGroupByType.Month:
				writer.WriteValue("Month");
				return;
			case UMCDRGroupByType.Total:
				writer.WriteValue("Total");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes "FilterByUser" or "FilterByDate", keeping the FilterBy prefix in the text itself.
	/// </summary>
	internal class UMCDRFilterByTypeWriter
	{
		public UMCDRFilterByTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, UMCDRFilterByType value)
		{
			switch (value)
			{
			case UMCDRFilterByType.FilterByUser:
				writer.WriteValue("FilterByUser");
				return;
			case UMCDRFilterByType.FilterByDate:
				writer.WriteValue("FilterByDate");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Covers nine square sizes, each written as "HR" plus width, a lowercase x and height. For
	/// example, HR96x96 becomes "HR96x96", and a size without a member, such as 80x80, cannot be
	/// written at all.
	/// </summary>
	internal class UserPhotoSizeTypeWriter
	{
		public UserPhotoSizeTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, UserPhotoSizeType value)
		{
			switch (value)
			{
			case UserPhotoSizeType.HR48x48:
				writer.WriteValue("HR48x48");
				return;
			case UserPhotoSizeType.HR64x64:
				writer.WriteValue("HR64x64");
				return;
			case UserPhotoSizeType.HR96x96:
				writer.WriteValue("HR96x96");
				return;
			case UserPhotoSizeType.HR120x120:
				writer.WriteValue("HR120x120");
				return;
			case UserPhotoSizeType.HR240x240:
				writer.WriteValue("HR240x240");
				return;
			case UserPhotoSizeType.HR360x360:
				writer.WriteValue("HR360x360");
				return;
			case UserPhotoSizeType.HR432x432:
				writer.WriteValue("HR432x432");
				return;
			case UserPhotoSizeType.HR504x504:
				writer.WriteValue("HR504x504");
				return;
			case UserPhotoSizeType.HR648x648:
				writer.WriteValue("HR648x648");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Four labels. NoReason is written as real text rather than left out, like None in the
	/// group-type writer.
	/// </summary>
	internal class DisableReasonTypeWriter
	{
		public DisableReasonTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, DisableReasonType value)
		{
			switch (value)
			{
			case DisableReasonType.NoReason:
				writer.WriteValue("NoReason");
				return;
			case DisableReasonType.OutlookClientPerformance:
				writer.WriteValue("OutlookClientPerformance");
				return;
			case DisableReasonType.OWAClientPerformance:
				writer.WriteValue("OWAClientPerformance");
				return;
			case DisableReasonType.MobileClientPerformance:
				writer.WriteValue("MobileClientPerformance");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// The four labels pair Tree or Date ordering with Ascending or Descending. For example,
	/// DateOrderDescending is written as "DateOrderDescending".
	/// </summary>
	internal class ConversationNodeSortOrderWriter
	{
		public ConversationNodeSortOrderWriter()
		{
		}

		public static void Write(XmlWriter writer, ConversationNodeSortOrder value)
		{
			switch (value)
			{
			case ConversationNodeSortOrder.TreeOrderAscending:
				writer.WriteValue("TreeOrderAscending");
				return;
			case ConversationNodeSortOrder.TreeOrderDescending:
				writer.WriteValue("TreeOrderDescending");
				return;
			case ConversationNodeSortOrder.DateOrderAscending:
				writer.WriteValue("DateOrderAscending");
				return;
			case ConversationNodeSortOrder.DateOrderDescending:
				writer.WriteValue("DateOrderDescending");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes "Previous" or "Next". No other paging direction is accepted.
	/// </summary>
	internal class SearchPageDirectionTypeWriter
	{
		public SearchPageDirectionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, SearchPageDirectionType value)
		{
			switch (value)
			{
			case SearchPageDirectionType.Previous:
				writer.WriteValue("Previous");
				return;
			case SearchPageDirectionType.Next:
				writer.WriteValue("Next");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Maps three hold actions: Create, Update and Remove.
	/// </summary>
	internal class HoldActionTypeWriter
	{
		public HoldActionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, HoldActionType value)
		{
			switch (value)
			{
			case HoldActionType.Create:
				writer.WriteValue("Create");
				return;
			case HoldActionType.Update:
				writer.WriteValue("Update");
				return;
			case HoldActionType.Remove:
				writer.WriteValue("Remove");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Covers twelve item kinds. The literals keep their own casing, such as "Im" and "Rssfeeds",
	/// so that exact text is what appears in the output.
	/// </summary>
	internal class SearchItemKindTypeWriter
	{
		public SearchItemKindTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, SearchItemKindType value)
		{
			switch (value)
			{
			case SearchItemKindType.Email:
				writer.WriteValue("Email");
				return;
			case SearchItemKindType.Meetings:
				writer.WriteValue("Meetings");
				return;
			case SearchItemKindType.Tasks:
				writer.WriteValue("Tasks");
				return;
			case SearchItemKindType.Notes:
				writer.WriteValue("Notes");
				return;
			case SearchItemKindType.Docs:
				writer.WriteValue("Docs");
				return;
			case SearchItemKindType.Journals:
				writer.WriteValue("Journals");
				return;
			case SearchItemKindType.Contacts:
				writer.WriteValue("Contacts");
				return;
			case SearchItemKindType.Im:
				writer.WriteValue("Im");
				return;
			case SearchItemKindType.Voicemail:
				writer.WriteValue("Voicemail");
				return;
			case SearchItemKindType.Faxes:
				writer.WriteValue("Faxes");
				return;
			case SearchItemKindType.Posts:
				writer.WriteValue("Posts");
				return;
			case SearchItemKindType.Rssfeeds:
				writer.WriteValue("Rssfeeds");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes "Summary" or "RecipientPath".
	/// </summary>
	internal class MessageTrackingReportTemplateTypeWriter
	{
		public MessageTrackingReportTemplateTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, MessageTrackingReportTemplateType value)
		{
			switch (value)
			{
			case MessageTrackingReportTemplateType.Summary:
				writer.WriteValue("Summary");
				return;
			case MessageTrackingReportTemplateType.RecipientPath:
				writer.WriteValue("RecipientPath");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Maps four configuration kinds. Each call writes exactly one label, so asking for several
	/// kinds means the caller calls Write once per value.
	/// </summary>
	internal class ServiceConfigurationTypeWriter
	{
		public ServiceConfigurationTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ServiceConfigurationType value)
		{
			switch (value)
			{
			case ServiceConfigurationType.MailTips:
				writer.WriteValue("MailTips");
				return;
			case ServiceConfigurationType.UnifiedMessagingConfiguration:
				writer.WriteValue("UnifiedMessagingConfiguration");
				return;
			case ServiceConfigurationType.ProtectionRules:
				writer.WriteValue("ProtectionRules");
				return;
			case ServiceConfigurationType.PolicyNudges:
				writer.WriteValue("PolicyNudges");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Accepts All, Current and Old. All is a label of its own rather than a combination of the
	/// other two.
	/// </summary>
	internal class GetRemindersTypeReminderTypeWriter
	{
		public GetRemindersTypeReminderTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, GetRemindersTypeReminderType value)
		{
			switch (value)
			{
			case GetRemindersTypeReminderType.All:
				writer.WriteValue("All");
				return;
			case GetRemindersTypeReminderType.Current:
				writer.WriteValue("Current");
				return;
			case GetRemindersTypeReminderType.Old:
				writer.WriteValue("Old");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes one of four lifecycle states, with PendingDelete as one word.
	/// </summary>
	internal class TeamMailboxLifecycleStateTypeWriter
	{
		public TeamMailboxLifecycleStateTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, TeamMailboxLifecycleStateType value)
		{
			switch (value)
			{
			case TeamMailboxLifecycleStateType.Active:
				writer.WriteValue("Active");
				return;
			case TeamMailboxLifecycleStateType.Closed:
				writer.WriteValue("Closed");
				return;
			case TeamMailboxLifecycleStateType.Unlinked:
				writer.WriteValue("Unlinked");
				return;
			case TeamMailboxLifecycleStateType.PendingDelete:
				writer.WriteValue("PendingDelete");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Five property selectors, one of which is All. As in the other writers, each call writes a
	/// single label, so a caller needing several selectors calls Write once for each.
	/// </summary>
	internal class UserConfigurationPropertyTypeWriter
	{
		public UserConfigurationPropertyTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, UserConfigurationPropertyType value)
		{
			switch (value)
			{
			case UserConfigurationPropertyType.All:
				writer.WriteValue("All");
				return;
			case UserConfigurationPropertyType.Id:
				writer.WriteValue("Id");
				return;
			case UserConfigurationPropertyType.Dictionary:
				writer.WriteValue("Dictionary");
				return;
			case UserConfigurationPropertyType.XmlData:
				writer.WriteValue("XmlData");
				return;
			case UserConfigurationPropertyType.BinaryData:
				writer.WriteValue("BinaryData");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Accepts only Calendar and Contacts.
	/// </summary>
	internal class SharingDataTypeWriter
	{
		public SharingDataTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, SharingDataType value)
		{
			switch (value)
			{
			case SharingDataType.Calendar:
				writer.WriteValue("Calendar");
				return;
			case SharingDataType.Contacts:
				writer.WriteValue("Contacts");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes "NormalItems" or "NormalAndAssociatedItems".
	/// </summary>
	internal class SyncFolderItemsScopeTypeWriter
	{
		public SyncFolderItemsScopeTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, SyncFolderItemsScopeType value)
		{
			switch (value)
			{
			case SyncFolderItemsScopeType.NormalItems:
				writer.WriteValue("NormalItems");
				return;
			case SyncFolderItemsScopeType.NormalAndAssociatedItems:
				writer.WriteValue("NormalAndAssociatedItems");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Four scopes, where the order of words matters. ActiveDirectoryContacts and
	/// ContactsActiveDirectory are separate members with separate labels, so the two must not be
	/// swapped.
	/// </summary>
	internal class ResolveNamesSearchScopeTypeWriter
	{
		public ResolveNamesSearchScopeTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ResolveNamesSearchScopeType value)
		{
			switch (value)
			{
			case ResolveNamesSearchScopeType.ActiveDirectory:
				writer.WriteValue("ActiveDirectory");
				return;
			case ResolveNamesSearchScopeType.ActiveDirectoryContacts:
				writer.WriteValue("ActiveDirectoryContacts");
				return;
			case ResolveNamesSearchScopeType.Contacts:
				writer.WriteValue("Contacts");
				return;
			case ResolveNamesSearchScopeType.ContactsActiveDirectory:
				writer.WriteValue("ContactsActiveDirectory");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Conversation traversal accepts only Shallow and Deep. Unlike the folder traversal writer, it
	/// has no SoftDeleted case.
	/// </summary>
	internal class ConversationQueryTraversalTypeWriter
	{
		public ConversationQueryTraversalTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ConversationQueryTraversalType value)
		{
			switch (value)
			{
			case ConversationQueryTraversalType.Shallow:
				writer.WriteValue("Shallow");
				return;
			case ConversationQueryTraversalType.Deep:
				writer.WriteValue("Deep");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Maps ten view filters, including the task states and the Clutter and NoClutter pair. Each
	/// label comes straight from its own case.
	/// </summary>
	internal class ViewFilterTypeWriter
	{
		public ViewFilterTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ViewFilterType value)
		{
			switch (value)
			{
			case ViewFilterType.All:
				writer.WriteValue("All");
				return;
			case ViewFilterType.Flagged:
				writer.WriteValue("Flagged");
				return;
			case ViewFilterType.HasAttachment:
				writer.WriteValue("HasAttachment");
				return;
			case ViewFilterType.ToOrCcMe:
				writer.WriteValue("ToOrCcMe");
				return;
			case ViewFilterType.Unread:
				writer.WriteValue("Unread");
				return;
			case ViewFilterType.TaskActive:
				writer.WriteValue("TaskActive");
				return;
			case ViewFilterType.TaskOverdue:
				writer.WriteValue("TaskOverdue");
				return;
			case ViewFilterType.TaskCompleted:
				writer.WriteValue("TaskCompleted");
				return;
			case ViewFilterType.NoClutter:
				writer.WriteValue("NoClutter");
				return;
			case ViewFilterType.Clutter:
				writer.WriteValue("Clutter");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Item traversal accepts Shallow, SoftDeleted and Associated but not Deep. Each traversal enum
	/// is a separate type, so these three writers cannot accept each other's values.
	/// </summary>
	internal class ItemQueryTraversalTypeWriter
	{
		public ItemQueryTraversalTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ItemQueryTraversalType value)
		{
			switch (value)
			{
			case ItemQueryTraversalType.Shallow:
				writer.WriteValue("Shallow");
				return;
			case ItemQueryTraversalType.SoftDeleted:
				writer.WriteValue("SoftDeleted");
				return;
			case ItemQueryTraversalType.Associated:
				writer.WriteValue("Associated");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Three send options for creating or deleting calendar items. The two labels that mention
	/// changed attendees exist only in the update writer, because this enum type has no such
	/// members.
	/// </summary>
	internal class CalendarItemCreateOrDeleteOperationTypeWriter
	{
		public CalendarItemCreateOrDeleteOperationTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, CalendarItemCreateOrDeleteOperationType value)
		{
			switch (value)
			{
			case CalendarItemCreateOrDeleteOperationType.SendToNone:
				writer.WriteValue("SendToNone");
				return;
			case CalendarItemCreateOrDeleteOperationType.SendOnlyToAll:
				writer.WriteValue("SendOnlyToAll");
				return;
			case CalendarItemCreateOrDeleteOperationType.SendToAllAndSaveCopy:
				writer.WriteValue("SendToAllAndSaveCopy");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Writes "AllOccurrences" or "SpecifiedOccurrenceOnly".
	/// </summary>
	internal class AffectedTaskOccurrencesTypeWriter
	{
		public AffectedTaskOccurrencesTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, AffectedTaskOccurrencesType value)
		{
			switch (value)
			{
			case AffectedTaskOccurrencesType.AllOccurrences:
				writer.WriteValue("AllOccurrences");
				return;
			case AffectedTaskOccurrencesType.SpecifiedOccurrenceOnly:
				writer.WriteValue("SpecifiedOccurrenceOnly");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Maps three conflict policies, from NeverOverwrite through AlwaysOverwrite.
	/// </summary>
	internal class ConflictResolutionTypeWriter
	{
		public ConflictResolutionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ConflictResolutionType value)
		{
			switch (value)
			{
			case ConflictResolutionType.NeverOverwrite:
				writer.WriteValue("NeverOverwrite");
				return;
			case ConflictResolutionType.AutoResolve:
				writer.WriteValue("AutoResolve");
				return;
			case ConflictResolutionType.AlwaysOverwrite:
				writer.WriteValue("AlwaysOverwrite");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Three dispositions, where SendAndSaveCopy is a label of its own rather than SendOnly plus
	/// SaveOnly.
	/// </summary>
	internal class MessageDispositionTypeWriter
	{
		public MessageDispositionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, MessageDispositionType value)
		{
			switch (value)
			{
			case MessageDispositionType.SaveOnly:
				writer.WriteValue("SaveOnly");
				return;
			case MessageDispositionType.SendOnly:
				writer.WriteValue("SendOnly");
				return;
			case MessageDispositionType.SendAndSaveCopy:
				writer.WriteValue("SendAndSaveCopy");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Five send options. Compared with the create-or-delete writer, it adds SendOnlyToChanged and
	/// SendToChangedAndSaveCopy, and the labels the two writers share are spelled the same.
	/// </summary>
	internal class CalendarItemUpdateOperationTypeWriter
	{
		public CalendarItemUpdateOperationTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, CalendarItemUpdateOperationType value)
		{
			switch (value)
			{
			case CalendarItemUpdateOperationType.SendToNone:
				writer.WriteValue("SendToNone");
				return;
			case CalendarItemUpdateOperationType.SendOnlyToAll:
				writer.WriteValue("SendOnlyToAll");
				return;
			case CalendarItemUpdateOperationType.SendOnlyToChanged:
				writer.WriteValue("SendOnlyToChanged");
				return;
			case CalendarItemUpdateOperationType.SendToAllAndSaveCopy:
				writer.WriteValue("SendToAllAndSaveCopy");
				return;
			case CalendarItemUpdateOperationType.SendToChangedAndSaveCopy:
				writer.WriteValue("SendToChangedAndSaveCopy");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Folder traversal accepts Shallow, Deep and SoftDeleted.
	/// </summary>
	internal class FolderQueryTraversalTypeWriter
	{
		public FolderQueryTraversalTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, FolderQueryTraversalType value)
		{
			switch (value)
			{
			case FolderQueryTraversalType.Shallow:
				writer.WriteValue("Shallow");
				return;
			case FolderQueryTraversalType.Deep:
				writer.WriteValue("Deep");
				return;
			case FolderQueryTraversalType.SoftDeleted:
				writer.WriteValue("SoftDeleted");
				return;
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
	/// <summary>
	/// Seven version labels. Service-pack members keep their underscore, so Exchange2010_SP1 is
	/// written as "Exchange2010_SP1". The labels hold only letters, digits and underscores, so
	/// WriteValue has nothing to escape and writes them unchanged.
	/// </summary>
	internal class ExchangeVersionTypeWriter
	{
		public ExchangeVersionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ExchangeVersionType value)
		{
			switch (value)
			{
			case ExchangeVersionType.Exchange2007:
				writer.WriteValue("Exchange2007");
				return;
			case ExchangeVersionType.Exchange2007_SP1:
				writer.WriteValue("Exchange2007_SP1");
				return;
			case ExchangeVersionType.Exchange2010:
				writer.WriteValue("Exchange2010");
				return;
			case ExchangeVersionType.Exchange2010_SP1:
				writer.WriteValue("Exchange2010_SP1");
				return;
			case ExchangeVersionType.Exchange2010_SP2:
				writer.WriteValue("Exchange2010_SP2");
				return;
			case ExchangeVersionType.Exchange2013:
				writer.WriteValue("Exchange2013");
				return;
			case ExchangeVersionType.Exchange2013_SP1:
				writer.WriteValue("Exchange2013_SP1");
				return;
			// A version newer than the last case, added to the enum without a matching case here,
			// reaches this throw. No fallback to a nearby version is written.
			default:
				throw new ArgumentOutOfRangeException("value", string.Format("Argument value '{0}' is out of range of valid values.", value));
			}
		}
	}
}
