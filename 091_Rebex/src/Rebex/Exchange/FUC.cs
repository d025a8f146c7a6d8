using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a service configuration request: the acting-as address, the list of requested
	/// configuration names and the request details.
	/// </summary>
	internal class FUC : Rebex.Exchange.BE<Rebex.Exchange.GPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.JZ emailAddressSerializer;

		private Rebex.Exchange.YRC configurationDetailsSerializer;

		public FUC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.FUC UE(string name)
		{
			Rebex.Exchange.FUC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.FUC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.FUC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.GPY request)
		{
			if (base.OE(reader))
			{
				base.AE(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName == "ActingAs")
					{
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("ActingAs");
						request.GA = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "ActingAs");
					}
					else if (localName == "RequestedConfiguration")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Each ConfigurationName text is converted by ServiceConfigurationTypeParser.Parse and the results are
						// kept in document order.
						List<Rebex.Exchange.ServiceConfigurationType> list = new List<Rebex.Exchange.ServiceConfigurationType>();
						while (JE(xmlReader))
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
							base.AE(xmlReader);
						}
						// If no ConfigurationName children appear, LA becomes an empty array.
						request.LA = list.ToArray();
					}
					else if (localName == "ConfigurationRequestDetails")
					{
						this.configurationDetailsSerializer = Rebex.Exchange.YRC.UE("ConfigurationRequestDetails");
						// The details are parsed from the element's own subtree by a YRC reader
						// registered under this name.
						request.NA = this.configurationDetailsSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "ConfigurationRequestDetails");
					}
					else
					{
						this.baseSerializer.WE(reader, request);
					}
				}
				if (YE)
				{
					base.AE(reader);
				}
				if (!base.RE(reader))
				{
					break;
				}
			}
		}
	}
}
