namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration IconIndexType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum IconIndexType
	{
		Default,
		PostItem,
		MailRead,
		MailUnread,
		MailReplied,
		MailForwarded,
		MailEncrypted,
		MailSmimeSigned,
		MailEncryptedReplied,
		MailSmimeSignedReplied,
		MailEncryptedForwarded,
		MailSmimeSignedForwarded,
		MailEncryptedRead,
		MailSmimeSignedRead,
		MailIrm,
		MailIrmForwarded,
		MailIrmReplied,
		SmsSubmitted,
		SmsRoutedToDeliveryPoint,
		SmsRoutedToExternalMessagingSystem,
		SmsDelivered,
		OutlookDefaultForContacts,
		AppointmentItem,
		AppointmentRecur,
		AppointmentMeet,
		AppointmentMeetRecur,
		AppointmentMeetNY,
		AppointmentMeetYes,
		AppointmentMeetNo,
		AppointmentMeetMaybe,
		AppointmentMeetCancel,
		AppointmentMeetInfo,
		TaskItem,
		TaskRecur,
		TaskOwned,
		TaskDelegated,
	}
}
