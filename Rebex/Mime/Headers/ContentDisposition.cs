using System;
using System.IO;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Value of a Content-Disposition header (RFC 2183): "inline" or "attachment" and parameters.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ContentDisposition : IHeader
	{
		private readonly string _type;
		private readonly ParameterCollection _parameters;

		public ContentDisposition(string disposition)
		{
			if (disposition == null) throw new ArgumentNullException(nameof(disposition));
			var parser = new StringParser(disposition);
			_type = ContentType.ReadMediaType(parser);
			_parameters = new ParameterCollection();
			_parameters.Parse(parser);
		}

		private ContentDisposition(string type, ParameterCollection parameters)
		{
			_type = type;
			_parameters = parameters;
		}

		public static ContentDisposition Inline => new ContentDisposition("inline");

		public static ContentDisposition Attachment => new ContentDisposition("attachment");

		/// <summary>The disposition type in lower case.</summary>
		public string Disposition => _type;

		public bool IsInline => _type == "inline";

		public bool IsAttachment => _type == "attachment";

		public ParameterCollection Parameters => _parameters;

		public string FileName
		{
			get => _parameters["filename"];
			set => _parameters["filename"] = value;
		}

		public IHeader Clone() => new ContentDisposition(_type, _parameters.Clone());

		public override string ToString()
		{
			var sw = new StringWriter();
			Encode(sw);
			return sw.ToString();
		}

		public void Encode(TextWriter writer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));
			writer.Write(_type);
			_parameters.Encode(writer);
		}

		internal static IHeader Parse(StringParser parser)
		{
			string type = ContentType.ReadMediaType(parser);
			if (type.Length == 0) type = "attachment";
			var parameters = new ParameterCollection();
			parameters.Parse(parser);
			return new ContentDisposition(type, parameters);
		}
	}
}
