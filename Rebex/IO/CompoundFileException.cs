/*
 * Exception type for compound file format errors, built from a message, an inner exception, or a
 * format string with arguments.
 */
using System;

namespace Rebex.IO
{
	/// <summary>
	/// Represents compound file format exceptions.
	/// </summary>
	[Serializable]
	internal class CompoundFileException : Exception
	{
		public CompoundFileException(string message) : base(message)
		{
		}

		public CompoundFileException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Formats the message with string.Format, so unbalanced braces or missing arguments throw
		/// FormatException instead.
		/// </summary>
		internal CompoundFileException(string message, params object[] args) : base(string.Format(message, args))
		{
		}
	}
}
