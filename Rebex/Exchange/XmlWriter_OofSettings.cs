using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a OofSettings in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for OofSettings documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_OofSettings : XmlObjectWriter<UserOofSettings>
	{
		/// <summary>
		/// durationWriter is fetched from the cache on each call.
		/// </summary>
		private DurationSerializer durationWriter;

		/// <summary>
		/// One field serves both replies, each fetched under its own element name.
		/// </summary>
		private ReplyBodySerializer replyWriter;

		public XmlWriter_OofSettings(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_OofSettings GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_OofSettings instance = XmlWriterCache.Find<XmlWriter_OofSettings>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_OofSettings(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for OofSettings documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, UserOofSettings value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// OofState and ExternalAudience are always written, and the child elements after them
			// are optional.
			ValueWriter.Write(writer, value.OofState, "OofState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ExternalAudience, "ExternalAudience", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.Duration != null)
			{
				durationWriter = DurationSerializer.GetInstance("Duration", "http://schemas.microsoft.com/exchange/services/2006/types");
				durationWriter.Write(writer, value.Duration);
			}
			if (value.InternalReply != null)
			{
				// The element name selects a separate cached instance for InternalReply and for
				// ExternalReply.
				replyWriter = ReplyBodySerializer.GetInstance("InternalReply", "http://schemas.microsoft.com/exchange/services/2006/types");
				replyWriter.Write(writer, value.InternalReply);
			}
			// A missing reply is omitted rather than written as an empty element.
			if (value.ExternalReply != null)
			{
				replyWriter = ReplyBodySerializer.GetInstance("ExternalReply", "http://schemas.microsoft.com/exchange/services/2006/types");
				replyWriter.Write(writer, value.ExternalReply);
			}
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
