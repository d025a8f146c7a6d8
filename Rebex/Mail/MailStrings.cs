/*
 * Holds the constant English message texts for errors in the mail code. They cover argument and
 * collection checks, pickup directories, UUEncode lines, read-only and embedded messages, TNEF and
 * MSG parsing, and signing and encryption. As const strings they are compiled into each place that
 * uses them, so a changed text takes effect only where the callers are rebuilt.
 */
namespace Rebex.Mail
{
	/// <summary>
	/// Sealed and internal, so the texts are visible only inside this assembly and the class cannot
	/// be extended.
	/// </summary>
	internal sealed class MailStrings
	{
		public const string InvalidArgumentType = "Invalid argument type.";

		public const string InvalidItemType = "Invalid item type in the collection.";

		public const string NullItemInCollection = "Null item is present in the collection.";

		public const string PickupDirectoryUndetermined = "Unable to determine pickup directory. Please specify it manually.";

		/// <summary>
		/// Contains a {0} placeholder, so it has to be formatted with one argument before use; the
		/// other placeholder texts below follow the same rule.
		/// </summary>
		public const string PickupDirectoryNotFound = "Pickup directory '{0}' not found.";

		/// <summary>
		/// Here {0} stands for a position, so a numeric argument fits.
		/// </summary>
		public const string InvalidCharacterAtPosition = "Invalid character at position {0}.";

		public const string StreamNotWritable = "Stream is not writable.";

		/// <summary>
		/// In both UUEncode texts the {0} slot is where the offending line is quoted.
		/// </summary>
		public const string UUEncodeLengthNotEncoded = "Invalid UUEncode line '{0}'. Declared data length not encoded.";

		public const string UUEncodeLengthNotMultipleOfFour = "Invalid UUEncode line '{0}'. Data length is not a multiple of 4.";

		public const string UnspecifiedMailError = "Unspecified mail error.";

		public const string ServerTypeNotSpecified = "Server type not specified.";

		public const string ReadOnlyMessage = "Cannot change read-only message.";

		public const string CircularEmbeddedMessage = "Adding this embedded message to the list would lead to circular dependency.";

		public const string EmbeddedMessageStreamNotSupported = "Accessing writable content stream of attached embedded message is not supported.";

		public const string MessageNotParsed = "Modifying message content is not possible for messages loaded without parsing the MIME tree.";

		public const string InvalidTnefMessage = "Invalid TNEF message.";

		public const string InvalidTnefMessagePart = "Invalid TNEF message part.";

		public const string TnefAttachmentDataTooShort = "Invalid TNEF message (not enough data of attachment part).";

		public const string UnknownTnefEmbeddedObject = "Unknown TNEF embedded object.";

		public const string UnknownTnefType = "Unknown TNEF type.";

		public const string InvalidTnefMultiValue = "Invalid TNEF multi value.";

		/// <summary>
		/// Unlike the other TNEF texts, this one reports an unsupported value kind rather than
		/// malformed data.
		/// </summary>
		public const string TnefOleDateNotSupported = "TNEF OLE DATE not supported yet.";

		public const string UnknownTnefCompressionTag = "Unknown TNEF compression type tag.";

		public const string MsgConstructionError = "Error while constructing compound MSG file.";

		public const string MsgParsingError = "Error while parsing compound MSG file.";

		public const string InvalidSignatureStyle = "Invalid signature style.";

		public const string CannotValidateUnsignedMessage = "Cannot validate a message that is not signed.";

		public const string MessageNotSigned = "The message is not signed.";

		public const string MessageAlreadySigned = "The message has already been signed.";

		public const string MessageNotEncrypted = "The message is not encrypted.";

		public const string MessageAlreadyEncrypted = "The message has already been encrypted.";

		public const string SignedContentModified = "Cannot save or encrypt the message because the signed content has been modified. Remove the signature first.";

		public const string NoRecipientsForEncryption = "One or more recipients have to be specified to be able to encrypt the message.";

		public const string NoSignersForSigning = "One or more signers have to be specified to be able to sign the message.";

		public const string InvalidEncryptionAlgorithm = "Invalid encryption algorithm.";

		public const string MissingEnvelopedContentInfo = "Missing enveloped content info. This should never happen.";

		/// <summary>
		/// The private constructor, with the class sealed, stops any instance or subclass, so
		/// members are reached only through the type name.
		/// </summary>
		private MailStrings()
		{
		}
	}
}
