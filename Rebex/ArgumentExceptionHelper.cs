using System;
using System.Collections;
using System.Collections.Generic;

namespace Rebex
{
	/// <summary>
	/// Builds argument exceptions.
	/// </summary>
	internal static class ArgumentExceptionHelper
	{
		/// <summary>
		/// An ArgumentOutOfRangeException for the parameter and its value.
		/// </summary>
		public static ArgumentOutOfRangeException CreateOutOfRange(string paramName, object actualValue, string message)
		{
			return new ArgumentOutOfRangeException(paramName, actualValue, message);
		}
	}

	/// <summary>
	/// Enumerator helpers.
	/// </summary>
	internal static class EnumeratorHelper
	{
		/// <summary>
		/// A typed view of an untyped enumerator.
		/// </summary>
		public static IEnumerator<T> CastEnumerator<T>(IEnumerator enumerator)
		{
			while (enumerator.MoveNext())
				yield return (T)enumerator.Current;
		}
	}
}
