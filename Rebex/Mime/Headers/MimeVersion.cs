using System;
using System.IO;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Represents simple version of MIME specification.
	/// </summary>
	/// <remarks>
	/// Class <see cref="MimeVersion"/> can contain MIME version only in <c>1.0</c> format.
	/// For full fledged "MIME" header support, see <see cref="MimeHeader"/> class.
	/// </remarks>
	/// <seealso cref="MimeHeader"/>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MimeVersion : IHeader
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MimeVersion"/> class based on specified version.
		/// </summary>
		/// <param name="major">Major version number.</param>
		/// <param name="minor">Minor version number.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="major"/> parameter is out of range.</exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="minor"/> parameter is out of range.</exception>
		public MimeVersion(int major, int minor)
		{
			// Both numbers must be single digits, the only form Parse can produce; major 0 is
			// rejected but minor 0 is allowed, so (1, 0) prints as "1.0".
			if (major < 1 || major > 9)
				throw new ArgumentOutOfRangeException("major");
			if (minor < 0 || minor > 9)
				throw new ArgumentOutOfRangeException("minor");

			this._major = major;
			this._minor = minor;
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
			return new MimeVersion(this._major, this._minor);
		}

		#endregion

		#region Interface

		/// <summary>
		/// Gets the major MIME version number.
		/// </summary>
		/// <value>major MIME version number.</value>
		public int Major
		{
			get { return this._major; }
		}

		/// <summary>
		/// Gets the minor MIME version number.
		/// </summary>
		/// <value>The minor MIME version number.</value>
		public int Minor
		{
			get { return this._minor; }
		}

		/// <summary>
		/// Gets string representation of the MIME version in <c>major.minor</c> format.
		/// </summary>
		/// <returns>
		/// String representation of the MIME version in <c>major.minor</c> format.</returns>
		public override string ToString()
		{
			return this._major.ToString() + '.' + this._minor.ToString();
		}

		/// <summary>
		/// Writes string representation of this version to <see cref="TextWriter"/>.
		/// </summary>
		/// <param name="writer"><see cref="TextWriter"/> which the output is written to.</param>
		public void Encode(TextWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			writer.Write(ToString());
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Reads the header value as a phrase and expects exactly one dot, throwing MimeException
		/// for any other shape.
		/// </summary>
		internal static IHeader Parse(ColumnSeparatedSourceTextReader reader)
		{
			Phrase phrase = Phrase.Parse(reader);
			string str = phrase.ToString();
			string[] parts = str.Split('.');

			if (parts.Length != 2)
				throw MimeException.Create(MimeExceptionStatus.UnknownError, BadVersionHeaderFormatMsg);

			// Trimming drops any spaces the phrase puts around the dot when it joins its words.
			string strMajor = parts[0].Trim();
			string strMinor = parts[1].Trim();
			// Major must be exactly one character, but minor only needs one. Only its first digit
			// is kept, so "1.25" gives version 1.2.
			if (strMajor.Length != 1 || strMinor.Length < 1)
				throw MimeException.Create(MimeExceptionStatus.UnknownError, BadVersionHeaderFormatMsg);
			if ((strMajor[0] < '1' || strMajor[0] > '9') || (strMinor[0] < '0' || strMinor[0] > '9'))
				throw MimeException.Create(MimeExceptionStatus.UnknownError, BadVersionHeaderFormatMsg);

			// Subtracting '0' turns a digit character into its value, e.g. '1' - '0' = 1.
			return new MimeVersion(strMajor[0] - '0', strMinor[0] - '0');
		}

		#endregion

		#region Fields

		private const string BadVersionHeaderFormatMsg = "Invalid MIME version header.";

		private int _major;
		private int _minor;

		#endregion
	}
}
