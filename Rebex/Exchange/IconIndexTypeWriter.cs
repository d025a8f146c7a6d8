/*
 * Converts an IconIndexType value into XML text. The static Write has one case for each of
 * thirty-six handled members, and each case passes XmlWriter.WriteValue a literal string identical
 * to the member name. Values without a case throw before any output. Write reads no instance
 * state, so no instance is needed to call it.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes IconIndexType values as XML text.
	/// </summary>
	internal class IconIndexTypeWriter
	{
		/// <summary>
		/// Holds no fields; creating an instance has no effect on what Write produces.
		/// </summary>
		public IconIndexTypeWriter()
		{
		}

		/// <summary>
		/// Writes one text value per call and leaves opening and closing the surrounding element or
		/// attribute to the caller; for example, IconIndexType.MailRead produces the text MailRead
		/// inside whichever node is open.
		/// </summary>
		public static void Write(XmlWriter writer, IconIndexType value)
		{
			IconIndexType kind = value;
			switch (kind)
			{
			case IconIndexType.Default:
				writer.WriteValue("Default");
				break;
			case IconIndexType.PostItem:
				writer.WriteValue("PostItem");
				break;
			case IconIndexType.MailRead:
				writer.WriteValue("MailRead");
				break;
			case IconIndexType.MailUnread:
				writer.WriteValue("MailUnread");
				break;
			case IconIndexType.MailReplied:
				writer.WriteValue("MailReplied");
				break;
			case IconIndexType.MailForwarded:
				writer.WriteValue("MailForwarded");
				break;
			case IconIndexType.MailEncrypted:
				writer.WriteValue("MailEncrypted");
				break;
			case IconIndexType.MailSmimeSigned:
				writer.WriteValue("MailSmimeSigned");
				break;
			case IconIndexType.MailEncryptedReplied:
				writer.WriteValue("MailEncryptedReplied");
				break;
			case IconIndexType.MailSmimeSignedReplied:
				writer.WriteValue("MailSmimeSignedReplied");
				break;
			case IconIndexType.MailEncryptedForwarded:
				writer.WriteValue("MailEncryptedForwarded");
				break;
			case IconIndexType.MailSmimeSignedForwarded:
				writer.WriteValue("MailSmimeSignedForwarded");
				break;
			case IconIndexType.MailEncryptedRead:
				writer.WriteValue("MailEncryptedRead");
				break;
			case IconIndexType.MailSmimeSignedRead:
				writer.WriteValue("MailSmimeSignedRead");
				break;
			case IconIndexType.MailIrm:
				writer.WriteValue("MailIrm");
				break;
			case IconIndexType.MailIrmForwarded:
				writer.WriteValue("MailIrmForwarded");
				break;
			case IconIndexType.MailIrmReplied:
				writer.WriteValue("MailIrmReplied");
				break;
			// The strings are literals, so renaming an enum member leaves the emitted text
			// unchanged; a newly added member needs its own case here or it falls through to the
			// throwing default.
			case IconIndexType.SmsSubmitted:
				writer.WriteValue("SmsSubmitted");
				break;
			case IconIndexType.SmsRoutedToDeliveryPoint:
				writer.WriteValue("SmsRoutedToDeliveryPoint");
				break;
			case IconIndexType.SmsRoutedToExternalMessagingSystem:
				writer.WriteValue("SmsRoutedToExternalMessagingSystem");
				break;
			case IconIndexType.SmsDelivered:
				writer.WriteValue("SmsDelivered");
				break;
			case IconIndexType.OutlookDefaultForContacts:
				writer.WriteValue("OutlookDefaultForContacts");
				break;
			// The Appointment group that follows writes its strings exactly as spelled in the
			// member names, including the NY suffix of AppointmentMeetNY.
			case IconIndexType.AppointmentItem:
				writer.WriteValue("AppointmentItem");
				break;
			case IconIndexType.AppointmentRecur:
				writer.WriteValue("AppointmentRecur");
				break;
			case IconIndexType.AppointmentMeet:
				writer.WriteValue("AppointmentMeet");
				break;
			case IconIndexType.AppointmentMeetRecur:
				writer.WriteValue("AppointmentMeetRecur");
				break;
			case IconIndexType.AppointmentMeetNY:
				writer.WriteValue("AppointmentMeetNY");
				break;
			case IconIndexType.AppointmentMeetYes:
				writer.WriteValue("AppointmentMeetYes");
				break;
			case IconIndexType.AppointmentMeetNo:
				writer.WriteValue("AppointmentMeetNo");
				break;
			case IconIndexType.AppointmentMeetMaybe:
				writer.WriteValue("AppointmentMeetMaybe");
				break;
			case IconIndexType.AppointmentMeetCancel:
				writer.WriteValue("AppointmentMeetCancel");
				break;
			case IconIndexType.AppointmentMeetInfo:
				writer.WriteValue("AppointmentMeetInfo");
				break;
			case IconIndexType.TaskItem:
				writer.WriteValue("TaskItem");
				break;
			case IconIndexType.TaskRecur:
				writer.WriteValue("TaskRecur");
				break;
			case IconIndexType.TaskOwned:
				writer.WriteValue("TaskOwned");
				break;
			case IconIndexType.TaskDelegated:
				writer.WriteValue("TaskDelegated");
				break;
			// Reached for any value without a case above; the message interpolates the value, so
			// an undefined number cast to the enum appears as that number.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
