using System;
using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes an add-in details object as child elements in the types namespace, skipping optional
	/// values whose paired flag is false.
	/// </summary>
	internal class PFC: XmlObjectWriter<DWY>
	{
		
		public PFC(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static PFC YE (string elementName, string xmlNamespace)
		{
			// Serializers are cached by namespace plus "/" plus element name, so each pair is
			// built once and reused for every call.
			PFC result = XmlWriterCache.Find<PFC>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new PFC(elementName, xmlNamespace);

				// The new instance is registered so the next lookup with the same key returns it.
				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, DWY value)
		{
			// A null element name writes the fields without an enclosing element, so another
			// serializer can reuse them inside its own element.
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			
			// Each flag marks whether the value beside it was set. A false flag omits the element
			// rather than writing a default value.
			if (value.A)
				ValueWriter.Write(writer, value.O, "IsAvailable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.J)
				ValueWriter.Write(writer, value.T, "IsMandatory", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.Q)
				ValueWriter.Write(writer, value.R, "IsEnabledByDefault", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.L)
				ValueWriter.Write(writer, value.U, "ProvidedTo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.V)
				ValueWriter.Write(writer, value.N, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			if (value.I)
				ValueWriter.Write(writer, value.Z, "Scope", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			
			// These values have no flag and go straight to the value writer, which decides what to
			// write for them.
			ValueWriter.Write(writer, value.B, "MarketplaceAssetId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			
			ValueWriter.Write(writer, value.M, "MarketplaceContentMarket", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			
			ValueWriter.Write(writer, value.DC, "AppStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			
			ValueWriter.Write(writer, value.WC, "Etoken", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			// A null user list writes no SpecificUsers element. An empty list still writes an
			// empty one.
			if (value.D != null)
			{
				writer.WriteStartElement ("t", "SpecificUsers", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (string user in value.D)
				{
					ValueWriter.Write(writer, user, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
					
				}
				
				
				writer.WriteEndElement ();
			}
			
            ValueWriter.Write(writer, value.C, "Manifest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			
			// This closes the element only when one was opened above, so start and end stay
			// paired.
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}

		}
	}
}
