using System;

namespace Rebex.Mime
{
	/// <summary>
	/// Options of parsing and saving a MIME entity.
	/// </summary>
	[Flags]
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum MimeOptions
	{
		None = 0,
		/// <summary>A header value that can't be parsed is kept unparsed instead of failing.</summary>
		IgnoreUnparsableHeaders = 1,
		/// <summary>A signature that can't be read does not fail the parsing.</summary>
		IgnoreUnparsableSignatures = 2,
		/// <summary>The body of a multipart entity is kept as it is, not split into parts.</summary>
		DoNotParseMimeTree = 4,
		/// <summary>Only the headers are parsed; an unterminated last header line is accepted.</summary>
		OnlyParseHeaders = 8,
		/// <summary>Headers of an unknown charset are read with the entity's default charset.</summary>
		DefaultCharsetForInvalidCharset = 16,
	}
}
