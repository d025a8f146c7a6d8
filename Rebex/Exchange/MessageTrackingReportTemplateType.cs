namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MessageTrackingReportTemplateType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MessageTrackingReportTemplateType
	{
		Summary,
		RecipientPath,
	}
}
