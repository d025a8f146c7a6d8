using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a reminder action request whose only own element is the ReminderItemActions list.
	/// </summary>
	internal class PerformReminderActionRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.PerformReminderActionType> // PerformReminderActionRequest
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.ReminderItemActionReader reminderActionSerializer;

		public PerformReminderActionRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.PerformReminderActionRequestReader GetReader(string name)
		{
			Rebex.Exchange.PerformReminderActionRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.PerformReminderActionRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.PerformReminderActionRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.PerformReminderActionType request)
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
					if ((localName = reader.LocalName) != null && localName == "ReminderItemActions")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Each ReminderItemAction child is parsed through its own subtree, and the
						// results are kept in document order.
						List<Rebex.Exchange.ReminderItemActionType> list = new List<Rebex.Exchange.ReminderItemActionType>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = xmlReader.LocalName;
								if (childName != null && childName == "ReminderItemAction")
								{
									this.reminderActionSerializer = Rebex.Exchange.ReminderItemActionReader.GetReader("ReminderItemAction");
									list.Add(this.reminderActionSerializer.Read(xmlReader.ReadSubtree()));
									base.SkipToEndElement(reader, "ReminderItemAction");
								}
							}
							// Child elements with any other name are passed over without being
							// recorded.
							base.Advance(xmlReader);
						}
						// With no matching children, EA is set to an empty array.
						request.ReminderItemActions = list.ToArray();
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
