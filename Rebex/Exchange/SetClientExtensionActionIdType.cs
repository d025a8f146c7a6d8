namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SetClientExtensionActionIdType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SetClientExtensionActionIdType
	{
		Install,
		Uninstall,
		Configure,
	}
}
