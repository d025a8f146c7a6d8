using System;
using System.IO;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Represents the header containing <c>message-id</c>, <c>X-Mailer</c>, etc.
	/// for which there is no other parsing class currently available in this library.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Class <see cref="Unparsed"/> represents the data from the header. For full fledged "MIME"
	/// header support, see <see cref="MimeHeader"/> class.
	/// </para>
	/// </remarks>
	/// <seealso cref="MimeHeader"/>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Unparsed : IHeader
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Unparsed"/> class,
		/// based on specified parameteres.
		/// </summary>
		/// <param name="value">The value of the header.</param>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="value"/> parameter is a null reference.</exception>
		/// <exception cref="ArgumentException">
		/// The <paramref name="value"/> contains illegal characters.</exception>
		public Unparsed(string value)
			: this(value, true)
		{
		}

		/// <summary>
		/// The parameter is named data, but exceptions report "value" to match the public
		/// constructor's parameter.
		/// </summary>
		private Unparsed(string data, bool verify)
		{
			if (data == null)
				throw new ArgumentNullException("value");

			if (verify)
				StringHelpers.VerifyStringIsPlainASCII(data, "value", true);

			this._data = data;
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
			// No verification on clone, since the text is either raw parsed input or already
			// checked by the public constructor.
			return new Unparsed(this._data, false);
		}

		#endregion

		#region Interface

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>String representation of this instance.</returns>
		public override string ToString()
		{
			return this._data;
		}

		/// <summary>
		/// Writes string representation of this header to <see cref="TextWriter"/>.
		/// </summary>
		/// <param name="writer"><see cref="TextWriter"/> which the output is written to.</param>
		public void Encode(TextWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			// Written unencoded, with 256 passed where Received passes 76.
			HeaderEncoder.WriteFolded(writer, _data, 256);
		}

		#endregion

		#region Helper methods

		/// <exclude/>
		internal static IHeader Parse(ColumnSeparatedSourceTextReader reader)
		{
			// The raw value is kept as read, without the ASCII check.
			string str = HeaderEncoder.Unfold(reader.SourceReader);
			return new Unparsed(str, false);
		}

		#endregion

		#region Fields

		private readonly string _data;

		#endregion
	}
}
