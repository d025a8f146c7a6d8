namespace Rebex.Mime.Util
{
	/// <summary>
	/// Message texts for MIME errors. Entries with {n} are composite format strings, so callers
	/// must pass arguments in index order. As consts, these values are copied into calling code at
	/// compile time, and a change takes effect only where callers are rebuilt.
	/// </summary>
	internal sealed class MimeErrorTexts
	{
		public const string CannotResolveRelativeUrl = "Cannot resolve relative URL, because no parent entitiy has a Content-Location header.";
		public const string InvalidMediaType = "Media type is not valid.";
		public const string CannotConstructUrl = "Cannot construct URL from '{0}' and '{1}'.";
		public const string InvalidUrl = "Value '{0}' is not a valid URL.";
		public const string UnknownTransferEncoding = "Unknown transfer encoding.";
		public const string InvalidArgumentType = "Invalid argument type.";
		public const string InvalidCollectionItemType = "Invalid item type in the collection.";
		public const string NullCollectionItem = "Null item is present in the collection.";
		public const string EmptyParameterName = "Parameter name is empty.";
		public const string DuplicateParameter = "Parameter '{0}' already exists.";
		public const string InvalidCharacter = "Invalid character.";
		public const string InvalidMimeVersion = "Invalid MIME version header.";
		public const string HeaderEndsPrematurely = "Header ends prematurely.";
		public const string DigitExpected = "Digit expected.";
		public const string HeaderEndsBeforeExpectedCharacter = "Header ends prematurely while character '{0}' was expected.";
		/// <summary>
		/// Argument 0 is the character that was read and argument 1 is the one expected.
		/// </summary>
		public const string UnexpectedCharacter = "Character '{0}' read instead of expected character '{1}'.";
		public const string Base64DecodingError = "Base64 decoding error.";
		public const string QuotedPrintableDecodingError = "Quoted-printable decoding error.";
		public const string HeaderLineTooLong = "Unable to parse mail message, headers contains a line that is too long.";
		public const string InvalidHeaderEnd = "Unable to parse mail message, headers end with an invalid line.";
		public const string NoBodyFound = "Unable to parse mail message, no body was found.";
		public const string NoHeadersAndNoBody = "Unable to parse mail message, no headers and no body found.";
		public const string OutlookMsgFormat = "The mail message is not in MIME format, but uses Outlook .MSG format. Use MailMessage object instead.";
		public const string UnknownMessageItem = "Unknown message item encountered.";
		public const string EmptyHeaderName = "Header name is empty.";
		public const string EnumeratedListChanged = "Enumerated list has been changed.";
		public const string MoveNextNotCalled = "MoveNext has not been called yet on this enumerator.";
		public const string CannotAddSubpart = "Cannot add a subpart to an entity of type '{0}'.";
		public const string CircularDependency = "Adding this entity to the list would lead to circular dependency.";
		public const string EntityHasOtherParent = "The entity is already a child of another parent.";
		public const string EntityAlreadyChild = "The entity is already a child of this parent.";
		public const string NotAsciiString = "Not an ASCII string.";
		public const string MissingBoundary = "Missing boundary parameter.";
		public const string EncodingNotAllowedForEntity = "Cannot use '{0}' encoding for '{1}' entity.";
		public const string InvalidTextCharacters = "Body contains characters that are invalid for text.";
		public const string CharactersNotEncodable = "Body contains characters that cannot be encoded by the selected transfer encoding. Consider using Base64 or QuotedPrintable transfer encoding.";
		public const string LinesTooLong = "Body contains lines that are too long. Consider using Base64 or QuotedPrintable transfer encoding.";
		public const string MediaTypeNotText = "Media type '{0}' is not appropriate for text.";
		public const string InvalidEnvelopeIdCharacter = "Invalid character in envelope ID at position {0}.";
		/// <summary>
		/// The 100 is fixed text. Argument 0 is how far the ID goes over it, so a 105-character ID
		/// gives 5.
		/// </summary>
		public const string EnvelopeIdTooLong = "Supplied envelope ID exceeds the maximum allowed length (100) by {0} characters.";
		/// <summary>
		/// Argument 0 is the position and argument 1 is the character code, printed as two
		/// uppercase hex digits. For example, 10 and 7 give "Invalid character (0x07) at position
		/// 10."
		/// </summary>
		public const string InvalidCharacterAtPosition = "Invalid character (0x{1:X2}) at position {0}.";
		public const string UnknownCharset = "Unknown charset.";
		public const string EmptyPath = "Path is empty.";
		public const string UnspecifiedMimeError = "Unspecified MIME error.";
		public const string ReadOnlyMessage = "Cannot change read-only message.";
		public const string NonLeafContentStream = "Accessing content stream of non-leaf entities is not supported.";
		public const string ContentStreamInUse = "Cannot access entity content stream because it is currently in use. Make sure to call the Close method on streams returned by MimeEntity.GetContentStream.";
		public const string FileContentNotWritable = "File-based content is not writable.";
		public const string ContentNotWritable = "Content is not writable.";
		public const string SignedMessageReadOnly = "Signed message is always read-only.";
		public const string SignatureMissing = "Signature for one or more signed entities is missing. Make sure to call the Sign method prior to saving or sending the message.";
		public const string EntitiesNotEncrypted = "One or more entities to be encrypted were not encrypted yet. Make sure to call the Encrypt method prior to saving or sending the message.";
		public const string InvalidSignatureStyle = "Specified signature style is not valid for the this entity.";
		public const string UnknownSignatureStyle = "Specified signature style is unknown.";
		public const string NoEncryptedContent = "Unable to encrypt or decrypt an entity that does not have encrypted content.";
		public const string NoSignedContent = "Unable to sign or validate entity that does not have signed content.";
		public const string AlreadySigned = "The content of this entity is already signed.";
		public const string AlreadyEncrypted = "The content of this entity is already encrypted.";
		public const string NotEncrypted = "The content of this entity is not encrypted.";
		public const string NoRecipients = "One or more recipients have to be specified to be able to encrypt the message.";
		public const string NoSigners = "One or more signers have to be specified to be able to sign the message.";
		public const string DsaCannotEncrypt = "DSA certificate cannot be used to encrypt data.";
		public const string UnsupportedKeyType = "Unsupported certificate key type.";
		public const string SignatureAlgorithmNotForCertificate = "The {0} signature algorithm cannot be used with {1} certificate.";
		public const string GostCertificatesWithNonGostAlgorithm = "Unable to combine GOST certificates and non-GOST encryption algorithms in a single encrypted message.";
		public const string RsaCertificatesWithGostAlgorithm = "Unable to combine RSA certificates and GOST encryption algorithms in a single encrypted message.";
		/// <summary>
		/// Private constructor: the class only holds constants and is never instantiated.
		/// </summary>
		private MimeErrorTexts()
		{
		}
	}
}
