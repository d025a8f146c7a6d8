using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a reminder action request whose only own element is the ReminderItemActions list.
	/// </summary>
	internal class XUC : Rebex.Exchange.BE<Rebex.Exchange.LPY> // PerformReminderActionRequest
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.ORC reminderActionSerializer;

		public XUC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.XUC UE(string name)
		{
			Rebex.Exchange.XUC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.XUC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.XUC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.LPY request)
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
					if ((localName = reader.LocalName) != null && localName == "ReminderItemActions")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Each ReminderItemAction child is parsed through its own subtree, and the
						// results are kept in document order.
						List<Rebex.Exchange.HSY> list = new List<Rebex.Exchange.HSY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = xmlReader.LocalName;
								if (childName != null && childName == "ReminderItemAction")
								{
									this.reminderActionSerializer = Rebex.Exchange.ORC.UE("ReminderItemAction");
									list.Add(this.reminderActionSerializer.WE(xmlReader.ReadSubtree()));
									base.TE(reader, "ReminderItemAction");
								}
							}
							// Child elements with any other name are passed over without being
							// recorded.
							base.AE(xmlReader);
						}
						// With no matching children, EA is set to an empty array.
						request.EA = list.ToArray();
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
