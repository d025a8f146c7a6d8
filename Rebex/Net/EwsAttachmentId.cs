using System;
using System.Linq;
using Rebex.Exchange;

namespace Rebex.Net
{
	/// <summary>
	/// Represents unique attachment identifier.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsAttachmentId
	{
		/// <summary>
		/// Parsed once at construction and never changed.
		/// </summary>
		private readonly ExchangeId id;

		/// <summary>
		/// Initializes the <see cref="EwsAttachmentId"/> class.
		/// </summary>
		/// <param name="id">Attachment identifier.</param>
		public EwsAttachmentId(string id)
			: this(id, null)
		{
		}

		/// <summary>
		/// Initializes the <see cref="EwsAttachmentId"/> class.
		/// </summary>
		/// <param name="id">Attachment identifier.</param>
		/// <param name="changeKey">Change key. May be <c>null</c>.</param>
		public EwsAttachmentId(string id, string changeKey)
		{
			// Checked here so a null id gets this message before ExchangeId validates it.
			if (id == null)
				throw new ArgumentNullException("id", "Id cannot be null.");

			try
			{
				// ExchangeId throws ArgumentException for empty, "-" or mismatched values; only
				// FormatException from bad Base64 is rewrapped.
				this.id = new ExchangeId(id, changeKey);
			}
			catch (FormatException e)
			{
				throw new ArgumentException("Id or change key has invalid value.", e);
			}
		}

		/// <summary>
		/// Gets the immutable identifier.
		/// </summary>
		/// <returns>Immutable attachment identifier in encoded form used by Exchange web services natively.</returns>
		public string GetNativeValue()
		{
			// Immutable form is standard Base64 as the service sends it.
			return this.id.OriginalEncodedId;
		}

		/// <summary>
		/// Gets the immutable change key.
		/// </summary>
		/// <returns>Immutable change key in encoded form used by Exchange web services natively.</returns>
		public string GetNativeChangeKey()
		{
			return this.id.OriginalEncodedChangeKey;
		}

		/// <summary>
		/// Gets the mutable attachment identifier.
		/// </summary>
		public string Value
		{
			// Mutable form is URL-safe Base64 with a trailing '-' marker, as built in ExchangeId.
			get { return this.id.EncodedId; }
		}

		/// <summary>
		/// Gets the mutable change key.
		/// </summary>
		public string ChangeKey
		{
			get { return this.id.EncodedChangeKey; }
		}
		
		/// <summary>
		/// Performs an implicit conversion from <see cref="System.String"/> to <see cref="EwsAttachmentId"/>.
		/// </summary>
		/// <param name="value">Attachment identifier.</param>
		/// <returns>Attachment identifier.</returns>
		public static implicit operator EwsAttachmentId(string value)
		{
			return new EwsAttachmentId(value);
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="EwsAttachmentId"/> to <see cref="System.String"/>.
		/// </summary>
		/// <param name="value">Attachment identifier.</param>
		/// <returns>Attachment identifier.</returns>
		public static implicit operator string(EwsAttachmentId value)
		{
			// A null EwsAttachmentId throws NullReferenceException here.
			return value.Value;
		}

		/// <summary>
		/// Returns a System.String that represents the EwsAttachmentId.
		/// </summary>
		/// <returns>Mutable attachment identifier.</returns>
		public override string ToString()
		{
			// Uses the string conversion, so it returns Value.
			return this; // implicitly converted
		}
	}
}
