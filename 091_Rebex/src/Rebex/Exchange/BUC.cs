using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a message-tracking search request with thirteen known element names, looked up through
	/// a cached table of indexes.
	/// </summary>
	internal class BUC : Rebex.Exchange.BE<Rebex.Exchange.UPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.JZ emailAddressSerializer;

		private Rebex.Exchange.YM trackingPropertySerializer;

		public BUC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.BUC UE(string name)
		{
			Rebex.Exchange.BUC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.BUC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.BUC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.UPY request)
		{
			if (base.OE(reader))
			{
				base.AE(reader);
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
						Dictionary<string, int> elementIndexes = Rebex.Exchange.IFY.QY;
						if (elementIndexes == null)
						{
							// The table is cached in IFY.QY on first use. A concurrent first call
							// may build it twice, each time with the same thirteen entries.
							elementIndexes = (Rebex.Exchange.IFY.QY = new Dictionary<string, int>(13)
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
							request.IO = text;
						}
						break;
					case 1:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.OA = text;
						}
						break;
					case 2:
						// The same field is reused for Sender, PurportedSender, Recipient and
						// FederatedDeliveryMailbox, but each name fetches its own cached instance
						// first.
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("Sender");
						request.AA = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "Sender");
						break;
					case 3:
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("PurportedSender");
						request.TA = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "PurportedSender");
						break;
					case 4:
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("Recipient");
						request.JA = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "Recipient");
						break;
					case 5:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.RA = text;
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
							request.L = Convert.ToDateTime(text);
							request.N = true;
						}
						break;
					case 7:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							// Z plays the same role for the end time that N plays for the start.
							request.V = Convert.ToDateTime(text);
							request.Z = true;
						}
						break;
					case 8:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.QA = text;
						}
						break;
					case 9:
						this.emailAddressSerializer = Rebex.Exchange.JZ.UE("FederatedDeliveryMailbox");
						request.KA = this.emailAddressSerializer.WE(reader.ReadSubtree());
						base.TE(reader, "FederatedDeliveryMailbox");
						break;
					case 10:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.WA = text;
						}
						break;
					case 11:
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							request.UA = text;
						}
						break;
					case 12:
					{
						XmlReader xmlReader = reader.ReadSubtree();
						List<Rebex.Exchange.VJY> list = new List<Rebex.Exchange.VJY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName;
								if ((childName = xmlReader.LocalName) != null && childName == "TrackingPropertyType")
								{
									this.trackingPropertySerializer = Rebex.Exchange.YM.UE("TrackingPropertyType");
									list.Add(this.trackingPropertySerializer.WE(xmlReader.ReadSubtree()));
									base.TE(reader, "TrackingPropertyType");
								}
							}
							base.AE(xmlReader);
						}
						// A Properties element with no TrackingPropertyType children yields an
						// empty array, not null.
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
