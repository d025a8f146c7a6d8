using System;

namespace Rebex.Net
{
	/// <summary>
	/// Exceptions thrown by the EWS enum conversions (Net/EwsExtensions.cs).
	/// </summary>
	internal static class Error
	{
		public static ArgumentOutOfRangeException ArgumentOutOfRange(string paramName, object actualValue)
		{
			return Utils.CreateOutOfRangeException(paramName, actualValue, "Unexpected value.");
		}
	}
}
