using System;
using System.Xml;
using IO = System.IO;
namespace Rebex.Exchange
{
	/// <summary>
	/// Creates a GetOofSettings response in XML representation.
	///</summary>
	/// <remarks>	/// See XML reference for GetOofSettings response documentation.
	/// </remarks>
	///<exclude/>
	internal class XmlWriter_GetOofSettingsResponse : XmlObjectWriter<GetUserOofSettingsResponse>
	{
		/// <summary>
		/// These fields are reassigned from the cache on use.
		/// </summary>
		private ResponseMessageXmlWriter responseMessageWriter;
		private XmlWriter_OofSettings oofSettingsWriter;

		public XmlWriter_GetOofSettingsResponse(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
		}

		public static XmlWriter_GetOofSettingsResponse GetWriter(string elementName, string xmlNamespace)
		{
			// one instance for each elementName/xmlNamespace combination is cached
			// and used for all serializations

			string cacheKey = xmlNamespace + "/" + elementName;
			XmlWriter_GetOofSettingsResponse instance = XmlWriterCache.Find<XmlWriter_GetOofSettingsResponse>(cacheKey);
			if (instance == null)
			{
				instance = new XmlWriter_GetOofSettingsResponse(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}


		/// <summary>
		///	Writes XML representation of the given object.
		///</summary>
		/// <remarks>	/// See XML reference for GetOofSettings response documentation.
		/// </remarks>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="value">Object to serialize.</param>
		public override void Write(System.Xml.XmlWriter writer, GetUserOofSettingsResponse value)
		{
			if (this.ElementName != null)
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			// The children are written in this order: ResponseMessage, OofSettings, then
			// AllowExternalOof.
			if (value.ResponseMessage != null)
			{
				responseMessageWriter = ResponseMessageXmlWriter.GetWriter("ResponseMessage", "http://schemas.microsoft.com/exchange/services/2006/messages");
				responseMessageWriter.Write(writer, value.ResponseMessage);
			}
			if (value.OofSettings != null)
			{
				// Only an exact MailboxOofSettings is written, and other types are skipped
				// silently.
				if (value.OofSettings.GetType() == typeof(UserOofSettings))
				{
					oofSettingsWriter = XmlWriter_OofSettings.GetWriter("OofSettings", "http://schemas.microsoft.com/exchange/services/2006/types");
					oofSettingsWriter.Write(writer, value.OofSettings);
				}
			}
			// AllowExternalOof is written only when it was marked as specified, and it goes in the
			// messages namespace.
			if (value.AllowExternalOofSpecified)
				ValueWriter.Write(writer, value.AllowExternalOof, "AllowExternalOof", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
				writer.WriteEndElement();
		}
	}
}
