using System;
using System.IO;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Represents time and date when the message was received by the SMTP server.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Class <see cref="Received"/> represents the data from the <c>Received</c> header.
	/// For full fledged "MIME" header support, see <see cref="MimeHeader"/> class.
	/// </para>
	/// </remarks>
	/// <seealso cref="MimeHeader"/>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Received : IHeader
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Received"/> class
		/// based on specified data.
		/// </summary>
		/// <param name="data">String representation of a received header.</param>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="data"/> parameter is a null reference.</exception>
		/// <exception cref="ArgumentException">
		/// The <paramref name="data"/> contains illegal characters.</exception>
		public Received(string data)
			: this(data, true)
		{
		}

		/// <summary>
		/// Only the public constructor verifies plain ASCII. Parse and Clone pass false because
		/// their text is either raw header input or already held by an instance.
		/// </summary>
		private Received(string data, bool verify)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			if (verify)
				StringHelpers.VerifyStringIsPlainASCII(data, "data", true);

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
			return new Received(_data, false);
		}

		#endregion

		#region Interface

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>String representation of this instance.</returns>
		public override string ToString()
		{
			return _data;
		}

		/// <summary>
		/// Writes string representation of this header to <see cref="TextWriter"/>.
		/// </summary>
		/// <param name="writer"><see cref="TextWriter"/> which the output is written to.</param>
		public void Encode(TextWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			// The value is written as given rather than as encoded words, with 76 passed here
			// where Unparsed passes 256.
			HeaderEncoder.WriteFolded(writer, _data, 76);
		}

		#endregion

		#region Helper methods

		/// <exclude/>
		internal static IHeader Parse(ColumnSeparatedSourceTextReader reader)
		{
			// Takes the raw value straight from the underlying source reader. It is stored without
			// the ASCII check.
			string str = HeaderEncoder.Unfold(reader.SourceReader);
			return new Received(str, false);
		}

		#endregion

		#region Fields

		private readonly string _data;

		#endregion
	}
}
