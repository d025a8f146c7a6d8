using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a message-tracking search request with thirteen known element names, looked up through
	/// a cached table of indexes.
	/// </summary>
	internal class FindMessageTrackingReportRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.FindMessageTrackingReportRequestType>
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.EmailAddressTypeReader emailAddressSerializer;

		private Rebex.Exchange.TrackingPropertyReader trackingPropertySerializer;

		public FindMessageTrackingReportRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.FindMessageTrackingReportRequestReader GetReader(string name)
		{
			Rebex.Exchange.FindMessageTrackingReportRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.FindMessageTrackingReportRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.FindMessageTrackingReportRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.FindMessageTrackingReportRequestType request)
		{
			if (base.IsAtStart(reader))
			{
				base.Advance(reader);
			}
			while (true)
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName;
					// -1 means the name is unknown and the element falls through to the base
					// reader.
					int value = -1;
					if ((localName = reader.LocalName) != null)
					{
						Dictionary<string, int> elementIndexes = Rebex.Exchange.StringSwitchTables.FindMessageTrackingReportRequestElements;
						if (elementIndexes == null)
						{
							// The table is cached in StringSwitchTables.FindMessageTrackingReportRequestElements on first use. A concurrent first call
							// may build it twice, each time with the same thirteen entries.
							elementIndexes = (Rebex.Exchange.StringSwitchTables.FindMessageTrackingReportRequestElements = new Dictionary<string, int>(13)
							{
								{
									"Scope",
									0
								},
								{
									"Domain",
									1
								},
								{
									"Sender",
									2
								},
								{
									"PurportedSender",
									3
								},
								{
									"Recipient",
									4
								},
								{
									"Subject",
									5
								},
								{
									"StartDateTime",
									6
								},
								{
									"EndDateTime",
									7
								},
								{
									"MessageId",
									8
								},
								{
									"FederatedDeliveryMailbox",
									9
								},
								{
									"DiagnosticsLevel",
									10
								},
								{
									"ServerHint",
									11
								},
								{
									"Properties",
									12
								}
							});
						}
						if (!elementIndexes.TryGetValue(localName, out value))
						{
							value = -1;
						}
					}
					switch (value)
					{
					case 0:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.Scope = text;
						}
						break;
					case 1:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.Domain = text;
						}
						break;
					case 2:
						// The same field is reused for Sender, PurportedSender, Recipient and
						// FederatedDeliveryMailbox, but each name fetches its own cached instance
						// first.
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("Sender");
						request.Sender = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "Sender");
						break;
					case 3:
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("PurportedSender");
						request.PurportedSender = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "PurportedSender");
						break;
					case 4:
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("Recipient");
						request.Recipient = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "Recipient");
						break;
					case 5:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.Subject = text;
						}
						break;
					case 6:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// Parsed with the current culture through Convert.ToDateTime. N
							// records that a start time was given, so DateTime.MinValue is never
							// read as a real start.
							request.StartDateTime = Convert.ToDateTime(text);
							request.StartDateTimeSpecified = true;
						}
						break;
					case 7:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// Z plays the same role for the end time that N plays for the start.
							request.EndDateTime = Convert.ToDateTime(text);
							request.EndDateTimeSpecified = true;
						}
						break;
					case 8:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.MessageId = text;
						}
						break;
					case 9:
						this.emailAddressSerializer = Rebex.Exchange.EmailAddressTypeReader.GetReader("FederatedDeliveryMailbox");
						request.FederatedDeliveryMailbox = this.emailAddressSerializer.Read(reader.ReadSubtree());
						base.SkipToEndElement(reader, "FederatedDeliveryMailbox");
						break;
					case 10:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.DiagnosticsLevel = text;
						}
						break;
					case 11:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.ServerHint = text;
						}
						break;
					case 12:
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<Rebex.Exchange.TrackingProperty> list = new List<Rebex.Exchange.TrackingProperty>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = xmlReader.LocalName) != null && childName == "TrackingPropertyType")
								{
									this.trackingPropertySerializer = Rebex.Exchange.TrackingPropertyReader.GetReader("TrackingPropertyType");
									list.Add(this.trackingPropertySerializer.Read(xmlReader.ReadSubtree()));
									base.SkipToEndElement(reader, "TrackingPropertyType");
								}
							}
							base.Advance(xmlReader);
						}
						// A Properties element with no TrackingPropertyType children yields an
						// empty array, not null.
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
