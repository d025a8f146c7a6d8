using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a service configuration request: the acting-as address, the list of requested
	/// configuration names and the request details.
	/// </summary>
	internal class GetServiceConfigurationRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.GetServiceConfigurationType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.EmailAddressTypeReader emailAddressSerializer;

		private Rebex.Exchange.ConfigurationRequestDetailsReader configurationDetailsSerializer;

		public GetServiceConfigurationRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.GetServiceConfigurationRequestReader GetReader(string name)
		{
			Rebex.Exchange.GetServiceConfigurationRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.GetServiceConfigurationRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.GetServiceConfigurationRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.GetServiceConfigurationType request)
		{
			if (base.IsAtStart(reader))
			{
				base.Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "ActingAs")
					{
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("ActingAs");
						request.ActingAs = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "ActingAs");
					}
					else if (localName == "RequestedConfiguration")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Each ConfigurationName text is converted by ServiceConfigurationTypeParser.Parse and the results are
						// kept in document order.
						List<Rebex.Exchange.ServiceConfigurationType> list = new List<Rebex.Exchange.ServiceConfigurationType>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = xmlReader.LocalName;
								if (childName != null && childName == "ConfigurationName")
								{
									// Reads the child's first text node. Converting an empty
									// ConfigurationName depends on how ServiceConfigurationTypeParser.Parse treats that value.
									xmlReader.Read();
									string value = xmlReader.Value;
									list.Add(ServiceConfigurationTypeParser.Parse(value));
								}
							}
							base.Advance(xmlReader);
						}
						// If no ConfigurationName children appear, LA becomes an empty array.
						request.RequestedConfiguration = list.ToArray();
					}
					else if (localName == "ConfigurationRequestDetails")
					{
						this.configurationDetailsSerializer = Rebex.Exchange.ConfigurationRequestDetailsReader.GetReader("ConfigurationRequestDetails");
						// The details are parsed from the element's own subtree by a ConfigurationRequestDetailsReader reader
						// registered under this name.
						request.ConfigurationRequestDetails = this.configurationDetailsSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "ConfigurationRequestDetails");
					}
					else
					{
						this.baseSerializer.Read(reader, request);
					}
				}
				if (NeedsAdvance)
				{
					base.Advance(reader);
				}
				if (!base.HasMoreNodes(reader))
				{
					break;
				}
			}
		}
	}
}
