using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a message-tracking report request, covering scope, template, recipient filter, report
	/// id, flags and the list of tracking properties.
	/// </summary>
	internal class GetMessageTrackingReportRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.GetMessageTrackingReportRequestType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.EmailAddressTypeReader emailAddressSerializer;

		private Rebex.Exchange.TrackingPropertyReader trackingPropertySerializer;

		public GetMessageTrackingReportRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.GetMessageTrackingReportRequestReader GetReader(string name)
		{
			Rebex.Exchange.GetMessageTrackingReportRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.GetMessageTrackingReportRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.GetMessageTrackingReportRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.GetMessageTrackingReportRequestType request)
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
					switch (localName)
					{
					case "Scope":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.Scope = text;
						}
						break;
					case "ReportTemplate":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// The template text is converted to its enum by MessageTrackingReportTemplateTypeParser.Parse.
							request.ReportTemplate = MessageTrackingReportTemplateTypeParser.Parse(text);
						}
						break;
					case "RecipientFilter":
						// Readers are looked up per element name, so every name gets its own
						// cached EmailAddressTypeReader instance.
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("RecipientFilter");
						// RecipientFilter is parsed from its own subtree. It is not skipped when
						// empty, because the child reader handles that case itself.
						request.RecipientFilter = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "RecipientFilter");
						break;
					case "MessageTrackingReportId":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.MessageTrackingReportId = text;
						}
						break;
					case "ReturnQueueEvents":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.ReturnQueueEvents = Convert.ToBoolean(text);
							// DA records that ReturnQueueEvents was present, whichever boolean it
							// held.
							request.ReturnQueueEventsSpecified = true;
						}
						break;
					case "DiagnosticsLevel":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.DiagnosticsLevel = text;
						}
						break;
					case "Properties":
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<Rebex.Exchange.TrackingProperty> list = new List<Rebex.Exchange.TrackingProperty>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = xmlReader.LocalName;
								if (childName != null && childName == "TrackingPropertyType")
								{
									this.trackingPropertySerializer = Rebex.Exchange.TrackingPropertyReader.GetReader("TrackingPropertyType");
									list.Add(this.trackingPropertySerializer.Read(xmlReader.ReadSubtree()));
									base.SkipToEndElement(reader, "TrackingPropertyType");
								}
							}
							base.Advance(xmlReader);
						}
						// Only TrackingPropertyType children are collected; an empty Properties
						// element gives an empty array.
						request.Properties = list.ToArray();
						break;
					}
					default:
						this.baseSerializer.Read(reader, request);
						break;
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
