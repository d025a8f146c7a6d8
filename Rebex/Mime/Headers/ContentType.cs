using System;
using System.IO;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Value of a Content-Type header: "type/subtype" and parameters (RFC 2045, 5.1).
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ContentType : IHeader
	{
		private readonly string _mediaType;
		private readonly ParameterCollection _parameters;

		/// <summary>Creates the value from "type/subtype" (parameters may follow after ';').</summary>
		public ContentType(string mediaType)
		{
			if (mediaType == null) throw new ArgumentNullException(nameof(mediaType));
			var parser = new StringParser(mediaType);
			_parameters = new ParameterCollection();
			_mediaType = ReadMediaType(parser);
			if (_mediaType.IndexOf('/') <= 0) throw new ArgumentException(MimeErrorTexts.InvalidMediaType, nameof(mediaType));
			_parameters.Parse(parser);
		}

		private ContentType(string mediaType, ParameterCollection parameters)
		{
			_mediaType = mediaType;
			_parameters = parameters;
		}

		/// <summary>The media type, "type/subtype", in lower case.</summary>
		public string MediaType => _mediaType;

		public ParameterCollection Parameters => _parameters;

		public string Boundary
		{
			get => _parameters["boundary"];
			set => _parameters["boundary"] = value;
		}

		public string CharSet
		{
			get => _parameters["charset"];
			set => _parameters["charset"] = value;
		}

		public string Name
		{
			get => _parameters["name"];
			set => _parameters["name"] = value;
		}

		internal bool IsMultipart => _mediaType.StartsWith("multipart/", StringComparison.Ordinal);

		public IHeader Clone() => new ContentType(_mediaType, _parameters.Clone());

		public override string ToString()
		{
			var sw = new StringWriter();
			Encode(sw);
			return sw.ToString();
		}

		public void Encode(TextWriter writer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));
			writer.Write(_mediaType);
			_parameters.Encode(writer);
		}

		internal static string ReadMediaType(StringParser parser)
		{
			parser.SkipWhite();
			int start = parser.Index;
			while (!parser.IsFinished && parser.Char != ';' && parser.Char != ' ' && parser.Char != '\t' && parser.Char != '(')
				parser.Index++;
			string value = parser.Text.Substring(start, parser.Index - start).Trim('"');
			return value.ToLowerInvariant();
		}

		internal static IHeader Parse(StringParser parser)
		{
			string mediaType = ReadMediaType(parser);
			// A media type without a subtype is read as text/plain (RFC 2045, 5.2).
			if (mediaType.IndexOf('/') <= 0) mediaType = "text/plain";
			var parameters = new ParameterCollection();
			parameters.Parse(parser);
			return new ContentType(mediaType, parameters);
		}
	}
}
