namespace Rebex.Exchange
{
	/// <summary>
	/// TokenRequestType of GetClientAccessToken: the app id, the token type and the scope.
	/// </summary>
	internal class TokenRequestType
	{
		public string Id;
		public ClientAccessTokenTypeType TokenType;
		public string Scope;
	}

	/// <summary>
	/// AttachmentShapeType of GetAttachment: IncludeMimeContent, FilterHtmlContent, the body type and additional
	/// properties (read by UserConfigurationPropertiesMode, SubscriptionGroupAndShapeRequestReaders.cs).
	/// </summary>
	internal class AttachmentShapeType
	{
		public bool IncludeMimeContent;
		public bool IncludeMimeContentSpecified;
		public BodyTypeResponseType BodyType;
		public bool BodyTypeSpecified;
		public bool FilterHtmlContent;
		public bool FilterHtmlContentSpecified;
		public BasePathToElement[] AdditionalProperties;
	}

	/// <summary>
	/// Fields every subscription request of Subscribe has.
	/// </summary>
	internal abstract class SubscriptionRequestBase
	{
		public bool SubscribeToAllFolders;
		public bool SubscribeToAllFoldersSpecified;
		public BaseFolderId[] FolderIds;
		public NotificationEventTypeType[] EventTypes;
		public string Watermark;
	}

	/// <summary>
	/// PushSubscriptionRequestType: the server posts notifications to Url.
	/// </summary>
	internal class PushSubscriptionRequestType : SubscriptionRequestBase
	{
		public int StatusFrequency;
		public string Url;
		public string CallerData;
	}

	/// <summary>
	/// PullSubscriptionRequestType: the client polls with GetEvents before Timeout minutes pass.
	/// </summary>
	internal class PullSubscriptionRequestType : SubscriptionRequestBase
	{
		public int Timeout;
	}

	/// <summary>
	/// StreamingSubscriptionRequestType.
	/// </summary>
	internal class StreamingSubscriptionRequestType : SubscriptionRequestBase
	{
	}
}
