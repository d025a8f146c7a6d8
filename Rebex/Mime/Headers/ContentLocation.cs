using System.Linq;
using System.Text;
using System.IO;
using System;
using System.Globalization;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Represents a Content-Location header containing an URI.
	/// </summary>
	/// <threadsafety instance="false" />
	[Serializable]
#if !NET_1_0
	[System.Runtime.InteropServices.ComVisible(false)]
#endif
	public class ContentLocation
#if !NET_1_0
		: IHeader
#endif
	{
		private readonly string _loc;

		/// <summary>
		/// Creates a new instance of the ContentLocation header.
		/// </summary>
		/// <param name="location">The location.</param>
		/// <exception cref="ArgumentNullException"><paramref name="location"/> is a null reference.</exception>
		/// <exception cref="MimeException"><paramref name="location"/> contains invalid characters.</exception>
		public ContentLocation(string location)
			: this(location, true)
		{
		}

		private ContentLocation(string location, bool validate)
		{
			if (location == null)
				throw new ArgumentNullException("location");
			if (validate)
				HeaderCharHelper.CheckHeaderValue(location, "location", false);
			_loc = location;
		}

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns>A copy of this header.</returns>
#if !NET_1_0
		public IHeader
#else
		virtual public object
#endif
			Clone()
		{
			return new ContentLocation(_loc, false);
		}

		/// <summary>
		/// Gets the URI placed in the header.
		/// </summary>
		/// <value>An URI.</value>
		public string Location
		{
			get { return _loc; }
		}

		/// <summary>
		/// Returns location specified in this header.
		/// </summary>
		/// <returns>A string.</returns>
		override public string ToString()
		{
			return _loc;
		}

		/// <summary>
		/// Encodes this <see cref="Rebex.Mime.Headers.Header"/> by formatting it using the format described in RFC 822.
		/// </summary>
		/// <param name="writer">A <see cref="System.IO.TextWriter"/> where the result will be written.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="writer"/> is a null reference.</exception>
		public void Encode(TextWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			HeaderEncoder.EncodeUnstructured(writer, _loc, true, false, 256);
		}

		/// <summary>
		/// Serves as a hash function.
		/// </summary>
		/// <returns>A 32-bit hash code.</returns>
		override public int GetHashCode()
		{
			return _loc.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">An object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		override public bool Equals(object obj)
		{
			ContentLocation other = obj as ContentLocation;
			if (other == null)
				return false;
			return _loc.Equals(other._loc);
		}

		/// <summary>
		/// Decodes the Content-Location header value from the string.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>Load result.</returns>
		internal static IHeader Parse(HeaderValueReader context)
		{
			StringBuilder locSB = new StringBuilder();

			// load until '('
			context.SkipWhitespace();
			char ch;
			while (!context.IsAtEnd)
			{
				ch = context.ReadChar();
				if (ch == '(')
					break;
				if (ch == '\t')
					continue;
				locSB.Append(ch);
			}

			string locStr = locSB.ToString();
			locStr = HeaderCharHelper.TrimWhitespace(locStr);

			if (locStr.Length > 2)
			{
				char firstChar = locStr[0], lastChar = locStr[locStr.Length - 1];
				if ((firstChar == '"' && lastChar == '"') || (firstChar == '<' && lastChar == '>'))
				{
					locStr = locStr.Substring(1, locStr.Length - 2);
				}
			}

			locSB = new StringBuilder();

			for (int i = 0; i < locStr.Length; i++)
			{
				int c = locStr[i];
				if (c <= 0x20 || c == 0x7f)
				{
					locSB.AppendFormat(CultureInfo.InvariantCulture, "%{0:X2}", c);
				}
				else
				{
					locSB.Append(locStr[i]);
				}
			}

			return new ContentLocation(locSB.ToString(), false);
		}
	}
}
