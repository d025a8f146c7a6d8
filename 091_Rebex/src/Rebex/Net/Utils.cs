global using Tools = Rebex.Net.Utils;
using System;
using System.Globalization;

namespace Rebex.Net
{
	internal static class Utils
	{
		/// <summary>
		/// An ArgumentOutOfRangeException naming the parameter and its value.
		/// </summary>
		public static ArgumentOutOfRangeException CreateOutOfRangeException(string paramName, object actualValue, string message)
		{
			return new ArgumentOutOfRangeException(paramName, actualValue, message);
		}
	}
}
