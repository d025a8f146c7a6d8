namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PreviewItemBaseShapeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PreviewItemBaseShapeType
	{
		Default,
		Compact,
	}
}
