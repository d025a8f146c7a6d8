using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// What is retrieved for an EWS item. Envelope is the summary of a list (ids, addresses,
	/// subject, dates, flags); Info adds the remaining item properties; the body and attachment
	/// bits need a GetItem call.
	/// </summary>
	[Flags]
	[ComVisible(false)]
	public enum EwsItemFields
	{
		/// <summary>Ids, size, dates and flags.</summary>
		Fast = 0x1,
		/// <summary>Fast plus addresses and subject.</summary>
		Envelope = 0x3,
		/// <summary>Envelope plus the other item properties.</summary>
		Info = 0x7,
		/// <summary>The body in its stored format.</summary>
		Body = 0x8,
		/// <summary>The body as text.</summary>
		TextBody = 0x10,
		BodyAll = Body | TextBody,
		/// <summary>Names, types and sizes of the attachments.</summary>
		AttachmentInfo = 0x20,
		/// <summary>The attachments with their content.</summary>
		AttachmentAll = 0x60,
		/// <summary>What a list returns when no fields are given.</summary>
		Default = Envelope,
		Full = Info | BodyAll | AttachmentAll,
	}

	/// <summary>Format of a whole item when it is saved or loaded.</summary>
	[ComVisible(false)]
	public enum EwsItemFormat
	{
		/// <summary>The server's own export format (ExportItems, Exchange 2010 SP1 and later).</summary>
		Native,
		/// <summary>The item as a MIME message.</summary>
		Mime,
		/// <summary>The item properties as XML.</summary>
		Xml,
	}

	[ComVisible(false)]
	public enum EwsTraversalScope
	{
		Shallow,
		Deep,
	}

	/// <summary>The well-known folders (EWS DistinguishedFolderId).</summary>
	[ComVisible(false)]
	public enum EwsSpecialFolder
	{
		Root,
		Inbox,
		Outbox,
		SentItems,
		DeletedItems,
		Drafts,
		JunkEmail,
		Calendar,
		Contacts,
		Tasks,
		PublicFolders,
	}

	/// <summary>What emptying a folder removes.</summary>
	[ComVisible(false)]
	public enum EwsDeleteScope
	{
		ItemsOnly,
		ItemsAndSubfolders,
	}

	/// <summary>
	/// Follow-up flag state; the values are those of the MAPI flag status property (0, 1, 2).
	/// NoFlag (search only) stands for items without the property.
	/// </summary>
	[ComVisible(false)]
	public enum EwsFlagStatus
	{
		NoFlag = -1,
		None = 0,
		Completed = 1,
		Flagged = 2,
	}

	[ComVisible(false)]
	public enum EwsItemImportance
	{
		Low,
		Normal,
		High,
	}

	/// <summary>The end of a list an indexed page view counts from.</summary>
	[ComVisible(false)]
	public enum EwsIndexOrigin
	{
		Beginning,
		End,
	}

	[ComVisible(false)]
	public enum EwsExceptionStatus
	{
		UnclassifiableError,
		ConnectFailure,
		ConnectionClosed,
		SocketError,
		NameResolutionFailure,
		ProtocolError,
		OperationAborted,
		OperationFailure,
		Timeout,
		ServerProtocolViolation,
		Pending,
		AsyncError,
		ProxyNameResolutionFailure,
		LoginRequired,
		ParsingError,
		/// <summary>The server answered with a response of an unexpected kind.</summary>
		UnexpectedResponse,
	}

	/// <summary>The Exchange release of a server, from its version number.</summary>
	internal enum ExchangeVersion
	{
		Unknown,
		Exchange2007,
		Exchange2007_SP1,
		Exchange2007_SP2,
		Exchange2007_SP3,
		Exchange2010,
		Exchange2010_SP1,
		Exchange2010_SP2,
		Exchange2010_SP3,
		Exchange2013,
		Exchange2013_SP1,
		Exchange2016,
		ExchangeLater,
	}

	/// <summary>Sort direction of the message list comparers.</summary>
	[ComVisible(false)]
	public enum SortingOrder
	{
		Ascending,
		Descending,
	}

	/// <summary>Whether the bound of an open range of a message set is part of it.</summary>
	[ComVisible(false)]
	public enum IntervalBoundMode
	{
		Include,
		Exclude,
	}
}
