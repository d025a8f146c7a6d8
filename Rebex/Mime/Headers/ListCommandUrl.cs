using System.Linq;
using System.Text;
using System.IO;
using System;

using Rebex.Mime.Util;
using System.Globalization;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Represents the URL containing help for certain list-command in text format.
	/// </summary>
	/// <threadsafety instance="false"/>
	[Serializable]
#if !NET_1_0
	[System.Runtime.InteropServices.ComVisible(false)]
#endif
	public class ListCommandUrl
#if !NET_1_0
		: IHeader
#endif
	{
		private readonly string _url;

		/// <summary>
		/// Creates a new instance of the ListCommandUrl header.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <exception cref="ArgumentNullException"><paramref name="url"/> is a null reference.</exception>
		/// <exception cref="MimeException"><paramref name="url"/> contains invalid characters.</exception>
		public ListCommandUrl(Uri url)
		{
			if (url == null)
				throw new ArgumentNullException("url");
			string b64 = url.AbsoluteUri;
			HeaderCharHelper.CheckHeaderValue(b64, "url", false);
			_url = b64;
		}

		/// <summary>
		/// Creates a new instance of the ListCommandUrl header.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <exception cref="ArgumentNullException"><paramref name="url"/> is a null reference.</exception>
		/// <exception cref="MimeException"><paramref name="url"/> contains invalid characters.</exception>
		public ListCommandUrl(string url)
			: this(url, true)
		{
		}

		private ListCommandUrl(string url, bool validate)
		{
			if (validate)
			{
				if (url == null)
					throw new ArgumentNullException("url");
				HeaderCharHelper.CheckHeaderValue(url, "url", false);
			}
			_url = url;
		}

		/// <summary>
		/// Converts Uri to ListCommandUrl implicitly.
		/// </summary>
		public static implicit operator ListCommandUrl(System.Uri url) => new ListCommandUrl(url);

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
			return new ListCommandUrl(_url, false);
		}

		/// <summary>
		/// Gets the URL placed in the header.
		/// </summary>
		/// <value>An URI.</value>
		public string Url
		{
			get { return _url; }
		}

		/// <summary>
		/// Returns URL specified in this header.
		/// </summary>
		/// <returns>A string.</returns>
		override public string ToString()
		{
			return _url;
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

			writer.Write("<" + _url + ">");
		}

		internal static ListCommandUrl Parse(HeaderValueReader context)
		{
			context.SkipWhitespace();
			StringBuilder str = new StringBuilder();

			while (!context.IsAtEnd)
			{
				char ch = context.ReadChar();
				if (ch == '>')
					break;
				if (ch == '\t')
					continue;
				if (ch == '<')
				{
					str.Length = 0;
					continue;
				}

				if (ch <= 0x20 || ch == 0x7f)
				{
					str.AppendFormat(CultureInfo.InvariantCulture, "%{0:X2}", (byte)ch);
				}
				else
				{
					str.Append(ch);
				}
			}

			return new ListCommandUrl(str.ToString(), false);
		}
	}
}
