using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a message-tracking report request, covering scope, template, recipient filter, report
	/// id, flags and the list of tracking properties.
	/// </summary>
	internal class IUC : Rebex.Exchange.BE<Rebex.Exchange.KPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.JZ emailAddressSerializer;

		private Rebex.Exchange.YM trackingPropertySerializer;

		public IUC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.IUC UE(string name)
		{
			Rebex.Exchange.IUC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.IUC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.IUC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.KPY request)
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
					switch (localName)
					{
					case "Scope":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.IO = text;
						}
						break;
					case "ReportTemplate":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// The template text is converted to its enum by MessageTrackingReportTemplateTypeParser.Parse.
							request.BO = MessageTrackingReportTemplateTypeParser.Parse(text);
						}
						break;
					case "RecipientFilter":
						// Readers are looked up per element name, so every name gets its own
						// cached JZ instance.
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("RecipientFilter");
						// RecipientFilter is parsed from its own subtree. It is not skipped when
						// empty, because the child reader handles that case itself.
						request.FO = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "RecipientFilter");
						break;
					case "MessageTrackingReportId":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.XO = text;
						}
						break;
					case "ReturnQueueEvents":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.MO = Convert.ToBoolean(text);
							// DA records that ReturnQueueEvents was present, whichever boolean it
							// held.
							request.DA = true;
						}
						break;
					case "DiagnosticsLevel":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.WA = text;
						}
						break;
					case "Properties":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<Rebex.Exchange.VJY> list = new List<Rebex.Exchange.VJY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = xmlReader.LocalName;
								if (childName != null && childName == "TrackingPropertyType")
								{
									this.trackingPropertySerializer = Rebex.Exchange.YM.UE("TrackingPropertyType");
									list.Add(this.trackingPropertySerializer.WE(xmlReader.ReadSubtree()));
									base.TE(reader, "TrackingPropertyType");
								}
							}
							base.AE(xmlReader);
						}
						// Only TrackingPropertyType children are collected; an empty Properties
						// element gives an empty array.
						request.YA = list.ToArray();
						break;
					}
					default:
						this.baseSerializer.WE(reader, request);
						break;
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
