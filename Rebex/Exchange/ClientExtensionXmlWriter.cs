using System;
using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes an add-in details object as child elements in the types namespace, skipping optional
	/// values whose paired flag is false.
	/// </summary>
	internal class ClientExtensionXmlWriter: XmlObjectWriter<ClientExtension>
	{
		
		public ClientExtensionXmlWriter(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static ClientExtensionXmlWriter GetWriter (string elementName, string xmlNamespace)
		{
			// Serializers are cached by namespace plus "/" plus element name, so each pair is
			// built once and reused for every call.
			ClientExtensionXmlWriter result = XmlWriterCache.Find<ClientExtensionXmlWriter>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new ClientExtensionXmlWriter(elementName, xmlNamespace);

				// The new instance is registered so the next lookup with the same key returns it.
				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, ClientExtension value)
		{
			// A null element name writes the fields without an enclosing element, so another
			// serializer can reuse them inside its own element.
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			
			// Each flag marks whether the value beside it was set. A false flag omits the element
			// rather than writing a default value.
			if (value.IsAvailableSpecified)
				ValueWriter.Write(writer, value.IsAvailable, "IsAvailable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.IsMandatorySpecified)
				ValueWriter.Write(writer, value.IsMandatory, "IsMandatory", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.IsEnabledByDefaultSpecified)
				ValueWriter.Write(writer, value.IsEnabledByDefault, "IsEnabledByDefault", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.ProvidedToSpecified)
				ValueWriter.Write(writer, value.ProvidedTo, "ProvidedTo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.TypeSpecified)
				ValueWriter.Write(writer, value.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.ScopeSpecified)
				ValueWriter.Write(writer, value.Scope, "Scope", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			// These values have no flag and go straight to the value writer, which decides what to
			// write for them.
			ValueWriter.Write(writer, value.MarketplaceAssetId, "MarketplaceAssetId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			
			ValueWriter.Write(writer, value.MarketplaceContentMarket, "MarketplaceContentMarket", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			
			ValueWriter.Write(writer, value.AppStatus, "AppStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			
			ValueWriter.Write(writer, value.Etoken, "Etoken", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			// A null user list writes no SpecificUsers element. An empty list still writes an
			// empty one.
			if (value.SpecificUsers != null)
			{
				writer.WriteStartElement ("t", "SpecificUsers", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (string user in value.SpecificUsers)
				{
					ValueWriter.Write(writer, user, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
					
				}
				
				
				writer.WriteEndElement ();
			}
			
            ValueWriter.Write(writer, value.Manifest, "Manifest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			
			// This closes the element only when one was opened above, so start and end stay
			// paired.
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}

		}
	}
}
