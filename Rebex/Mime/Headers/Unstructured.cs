using System;
using System.IO;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Represents a header whose value does not require any special format.
	/// </summary>
	/// <remarks>
	/// Class <see cref="Unstructured"/> is used for values like <c>Organization</c>
	/// or <c>Subject</c>. For full fledged "MIME" header support, see
	/// <see cref="MimeHeader"/> class.
	/// </remarks>
	/// <seealso cref="MimeHeader"/>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Unstructured : IHeader
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Unstructured"/> class,
		/// based on specified string.
		/// </summary>
		/// <param name="value">String to initialize the new instance of this class.</param>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="value"/> parameter is a null reference.</exception>
		/// <exception cref="ArgumentException">
		/// The <paramref name="value"/> contains illegal characters.</exception>
		public Unstructured(string value)
			: this(value, true)
		{
		}

		private Unstructured(string data, bool verify)
		{
			if (data == null)
				throw new ArgumentNullException("value");

			// Verified input is stored as given. Parsed and cloned text has every CR removed and
			// every LF turned into CRLF: "a\r\nb" stays "a\r\nb", and a lone "\r" vanishes.
			// Re-running this on a clone leaves the text unchanged.
			if (verify)
				StringHelpers.VerifyString(data, "value", true);
			else
				data = data.Replace("\r", "").Replace("\n", "\r\n");

			this._val = data;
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
			return new Unstructured(this._val, false);
		}

		#endregion

		#region Interface

		/// <summary>
		/// Gets the string representation of value of this instance.
		/// </summary>
		/// <value>The string representation of value of this instance.</value>
		public string Value
		{
			get { return this._val; }
		}

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>String representation of this instance.</returns>
		public override string ToString()
		{
			return this._val;
		}

		/// <summary>
		/// Writes string representation of this header to <see cref="TextWriter"/>.
		/// </summary>
		/// <param name="writer"><see cref="TextWriter"/> which the output is written to.</param>
		public void Encode(TextWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			HeaderEncoder.EncodeUnstructured(writer, _val, true, false, 108);
		}

		#endregion

		#region Helper methods

		/// <exclude/>
		internal static IHeader Parse(ColumnSeparatedSourceTextReader reader)
		{
			// The whole line is taken and only its outer spaces are trimmed.
			string value = reader.EntireLine;
			value = StringHelpers.TrimStringSpaces(value);
			return new Unstructured(value, false);
		}

		#endregion

		#region Fields

		private readonly string _val;

		#endregion
	}
}
