using System;
using System.IO;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Represents the path through the routers back from the recipient
	/// to the sender.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Class <see cref="ReturnPath"/> represents the data from the <c>Return-Path</c> header.
	/// For full fledged "MIME" header support, see <see cref="MimeHeader"/> class.
	/// </para>
	/// </remarks>
	/// <seealso cref="MimeHeader"/>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ReturnPath : IHeader
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ReturnPath"/> class based
		/// on specified <i>return address</i>.
		/// </summary>
		/// <param name="address">The return address to parse and use to
		/// initialize this new instance.</param>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="address"/> parameter is a null reference.</exception>
		/// <exception cref="ArgumentException">
		/// The <paramref name="address"/> contains illegal characters.</exception>
		public ReturnPath(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");

			// The string is parsed into an AddrSpec only after the null check, so a null address
			// always gives ArgumentNullException.
			this._address = new AddrSpec(address);
		}

		private ReturnPath(AddrSpec address)
		{
			this._address = address;
		}
		#endregion

		#region IHeader Members

		/// <summary>
		/// Returns a copy of this instance.
		/// </summary>
		/// <returns>A copy of this instance..</returns>
		/// <remarks>Creates a copy of this instance which is safe to modify.</remarks>
		public IHeader Clone()
		{
			// The clone holds the same AddrSpec instance as this one.
			return new ReturnPath(this._address);
		}

		#endregion

		#region Interface

		#region Properties
		/// <summary>
		/// Gets the return e-mail address of this instance as a string.
		/// </summary>
		/// <value>The return address of this instance as a string.</value>
		public string Address
		{
			get { return _address.ToString(); }
		}

		/// <summary>
		/// Gets the user name of this return address.
		/// </summary>
		/// <value>The user name.</value>
		/// <example>
		/// For e-mail address <c>user@mail.example</c> the user name is <c>user</c>.
		/// </example>
		public string User
		{
			get
			{
				// An address without a local part yields an empty string here, never null; Host
				// does the same for a missing domain.
				if (_address.LocalPart == null)
					return "";

				return _address.LocalPart;
			}
		}

		/// <summary>
		/// Gets the host name of this return address.
		/// </summary>
		/// <value>The host name.</value>
		/// <example>
		/// For e-mail address <c>user@mail.example</c> the host name is <c>mail.example</c>.
		/// </example>
		public string Host
		{
			get
			{
				if (_address.Domain == null)
					return "";

				return _address.Domain;
			}
		}
		#endregion

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>String representation of this instance.</returns>
		public override string ToString()
		{
			return _address.ToString();
		}

		/// <summary>
		/// Writes string representation of this header to <see cref="TextWriter"/>.
		/// </summary>
		/// <param name="writer"><see cref="TextWriter"/> which the output is written to.</param>
		public void Encode(TextWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			_address.EncodeInternal(writer, true);
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Parses a full mail address from the reader but keeps only its AddrSpec, so any display
		/// name is dropped.
		/// </summary>
		private static AddrSpec ParseAddress(ColumnSeparatedSourceTextReader reader)
		{
			MailAddress ma;
			ma = new MailAddress(reader);

			return ma.AddrSpec;
		}

		/// <exclude/>
		internal static IHeader Parse(ColumnSeparatedSourceTextReader reader)
		{
			return new ReturnPath(ParseAddress(reader));
		}

		#endregion

		#region Fields

		private readonly AddrSpec _address;

		#endregion
	}
}
