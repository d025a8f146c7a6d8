namespace Rebex.Exchange
{
	/// <summary>
	/// TokenRequestType of GetClientAccessToken: the app id, the token type and the scope.
	/// </summary>
	internal class WVY
	{
		public string Id;
		public ClientAccessTokenTypeType TokenType;
		public string Scope;
	}

	/// <summary>
	/// AttachmentShapeType of GetAttachment: D IncludeMimeContent, C FilterHtmlContent, the body type and additional
	/// properties (read by UserConfigurationPropertiesMode, RebexExchange.cs).
	/// </summary>
	internal class YVY
	{
		public bool D;
		public bool IncludeMimeContentSpecified;
		public BodyTypeResponseType BodyType;
		public bool BodyTypeSpecified;
		public bool C;
		public bool FilterHtmlContentSpecified;
		public GDY[] AdditionalProperties;
	}

	/// <summary>
	/// Fields every subscription request of Subscribe has.
	/// </summary>
	internal abstract class SubscriptionRequestBase
	{
		public bool SubscribeToAllFolders;
		public bool SubscribeToAllFoldersSpecified;
		public XDY[] FolderIds;
		public NotificationEventTypeType[] EventTypes;
		public string Watermark;
	}

	/// <summary>
	/// PushSubscriptionRequestType: the server posts notifications to Url.
	/// </summary>
	internal class CVY : SubscriptionRequestBase
	{
		public int StatusFrequency;
		public string Url;
		public string CallerData;
	}

	/// <summary>
	/// PullSubscriptionRequestType: the client polls with GetEvents before Timeout minutes pass.
	/// </summary>
	internal class DVY : SubscriptionRequestBase
	{
		public int Timeout;
	}

	/// <summary>
	/// StreamingSubscriptionRequestType.
	/// </summary>
	internal class XSY : SubscriptionRequestBase
	{
	}
}
