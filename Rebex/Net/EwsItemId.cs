using System;
using System.Linq;
using Rebex.Exchange;

namespace Rebex.Net
{
	/// <summary>
	/// Represents unique item identifier.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsItemId
	{
		/// <summary>
		/// Shared as is with instances created by the copy constructor.
		/// </summary>
		private readonly ExchangeId id;

		/// <summary>
		/// Initializes the <see cref="EwsItemId"/> class.
		/// </summary>
		/// <param name="id">Item identifier.</param>
		public EwsItemId(string id)
			: this(id, null)
		{
		}

		/// <summary>
		/// Initializes the <see cref="EwsItemId"/> class.
		/// </summary>
		/// <param name="id">Item identifier.</param>
		/// <param name="changeKey">Change key. May be <c>null</c>.</param>
		public EwsItemId(string id, string changeKey)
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
		/// Copies the reference to the parsed ID without parsing it again.
		/// </summary>
		internal EwsItemId(EwsItemId other)
		{
			this.id = other.id;
		}

		/// <summary>
		/// Gets the immutable identifier.
		/// </summary>
		/// <returns>Immutable item identifier in encoded form used by Exchange web services natively.</returns>
		public string GetNativeValue()
		{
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
		/// Gets the mutable item identifier.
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
		/// Performs an implicit conversion from <see cref="System.String"/> to <see cref="EwsItemId"/>.
		/// </summary>
		/// <param name="value">Item identifier.</param>
		/// <returns>Item identifier.</returns>
		public static implicit operator EwsItemId(string value)
		{
			return new EwsItemId(value);
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="EwsItemId"/> to <see cref="System.String"/>.
		/// </summary>
		/// <param name="value">Item identifier.</param>
		/// <returns>Item identifier.</returns>
		public static implicit operator string(EwsItemId value)
		{
			// A null EwsItemId throws NullReferenceException here.
			return value.Value;
		}

		/// <summary>
		/// Returns a System.String that represents the EwsItemId.
		/// </summary>
		/// <returns>Mutable item identifier.</returns>
		public override string ToString()
		{
			// Uses the string conversion, so it returns Value.
			return this; // implicitly converted
		}
	}
}
