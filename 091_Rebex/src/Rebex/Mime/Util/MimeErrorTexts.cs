namespace Rebex.Mime.Util
{
	/// <summary>
	/// Message texts for MIME errors. Entries with {n} are composite format strings, so callers
	/// must pass arguments in index order. As consts, these values are copied into calling code at
	/// compile time, and a change takes effect only where callers are rebuilt.
	/// </summary>
	internal sealed class MimeErrorTexts
	{
		public const string D = "Cannot resolve relative URL, because no parent entitiy has a Content-Location header.";
		public const string InvalidMediaType = "Media type is not valid.";
		public const string O = "Cannot construct URL from '{0}' and '{1}'.";
		public const string A = "Value '{0}' is not a valid URL.";
		public const string UnknownTransferEncoding = "Unknown transfer encoding.";
		public const string J = "Invalid argument type.";
		public const string R = "Invalid item type in the collection.";
		public const string Q = "Null item is present in the collection.";
		public const string EmptyParameterName = "Parameter name is empty.";
		public const string DuplicateParameter = "Parameter '{0}' already exists.";
		public const string InvalidCharacter = "Invalid character.";
		public const string V = "Invalid MIME version header.";
		public const string Z = "Header ends prematurely.";
		public const string I = "Digit expected.";
		public const string B = "Header ends prematurely while character '{0}' was expected.";
		/// <summary>
		/// Argument 0 is the character that was read and argument 1 is the one expected.
		/// </summary>
		public const string M = "Character '{0}' read instead of expected character '{1}'.";
		public const string DC = "Base64 decoding error.";
		public const string WC = "Quoted-printable decoding error.";
		public const string YC = "Unable to parse mail message, headers contains a line that is too long.";
		public const string OC = "Unable to parse mail message, headers end with an invalid line.";
		public const string AC = "Unable to parse mail message, no body was found.";
		public const string TC = "Unable to parse mail message, no headers and no body found.";
		public const string JC = "The mail message is not in MIME format, but uses Outlook .MSG format. Use MailMessage object instead.";
		public const string RC = "Unknown message item encountered.";
		public const string QC = "Header name is empty.";
		public const string KC = "Enumerated list has been changed.";
		public const string UC = "MoveNext has not been called yet on this enumerator.";
		public const string GC = "Cannot add a subpart to an entity of type '{0}'.";
		public const string LC = "Adding this entity to the list would lead to circular dependency.";
		public const string NC = "The entity is already a child of another parent.";
		public const string EC = "The entity is already a child of this parent.";
		public const string SC = "Not an ASCII string.";
		public const string VC = "Missing boundary parameter.";
		public const string ZC = "Cannot use '{0}' encoding for '{1}' entity.";
		public const string HC = "Body contains characters that are invalid for text.";
		public const string PC = "Body contains characters that cannot be encoded by the selected transfer encoding. Consider using Base64 or QuotedPrintable transfer encoding.";
		public const string IC = "Body contains lines that are too long. Consider using Base64 or QuotedPrintable transfer encoding.";
		public const string BC = "Media type '{0}' is not appropriate for text.";
		public const string FC = "Invalid character in envelope ID at position {0}.";
		/// <summary>
		/// The 100 is fixed text. Argument 0 is how far the ID goes over it, so a 105-character ID
		/// gives 5.
		/// </summary>
		public const string XC = "Supplied envelope ID exceeds the maximum allowed length (100) by {0} characters.";
		/// <summary>
		/// Argument 0 is the position and argument 1 is the character code, printed as two
		/// uppercase hex digits. For example, 10 and 7 give "Invalid character (0x07) at position
		/// 10."
		/// </summary>
		public const string MC = "Invalid character (0x{1:X2}) at position {0}.";
		public const string DW = "Unknown charset.";
		public const string CW = "Path is empty.";
		public const string WW = "Unspecified MIME error.";
		public const string YW = "Cannot change read-only message.";
		public const string OW = "Accessing content stream of non-leaf entities is not supported.";
		public const string AW = "Cannot access entity content stream because it is currently in use. Make sure to call the Close method on streams returned by MimeEntity.GetContentStream.";
		public const string TW = "File-based content is not writable.";
		public const string JW = "Content is not writable.";
		public const string RW = "Signed message is always read-only.";
		public const string QW = "Signature for one or more signed entities is missing. Make sure to call the Sign method prior to saving or sending the message.";
		public const string KW = "One or more entities to be encrypted were not encrypted yet. Make sure to call the Encrypt method prior to saving or sending the message.";
		public const string UW = "Specified signature style is not valid for the this entity.";
		public const string GW = "Specified signature style is unknown.";
		public const string LW = "Unable to encrypt or decrypt an entity that does not have encrypted content.";
		public const string NW = "Unable to sign or validate entity that does not have signed content.";
		public const string EW = "The content of this entity is already signed.";
		public const string SW = "The content of this entity is already encrypted.";
		public const string VW = "The content of this entity is not encrypted.";
		public const string ZW = "One or more recipients have to be specified to be able to encrypt the message.";
		public const string HW = "One or more signers have to be specified to be able to sign the message.";
		public const string PW = "DSA certificate cannot be used to encrypt data.";
		public const string IW = "Unsupported certificate key type.";
		public const string BW = "The {0} signature algorithm cannot be used with {1} certificate.";
		public const string FW = "Unable to combine GOST certificates and non-GOST encryption algorithms in a single encrypted message.";
		public const string XW = "Unable to combine RSA certificates and GOST encryption algorithms in a single encrypted message.";
		/// <summary>
		/// Private constructor: the class only holds constants and is never instantiated.
		/// </summary>
		private MimeErrorTexts()
		{
		}
	}
}
