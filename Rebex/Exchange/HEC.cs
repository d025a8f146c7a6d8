using System;

namespace Rebex.Exchange
{
	/// <summary>
	/// Parses DistinguishedFolderIdNameType text (the well-known folder names of the EWS schema).
	/// </summary>
	internal static class HEC
	{
		public static DistinguishedFolderIdNameType Parse(string value)
		{
			return EnumText.Parse<DistinguishedFolderIdNameType>(value);
		}
	}
}
