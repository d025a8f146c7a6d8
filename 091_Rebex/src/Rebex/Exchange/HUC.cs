using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an update request for inbox rules: the mailbox address, the flag for removing the rule
	/// blob, and an ordered list of rule operations.
	/// </summary>
	internal class HUC : Rebex.Exchange.BE<Rebex.Exchange.RPY> // UpdateInboxRulesRequest
	{
		private Rebex.Exchange.FQC baseSerializer;

		private Rebex.Exchange.DRC deleteRuleSerializer;

		private Rebex.Exchange.CRC setRuleSerializer;

		private Rebex.Exchange.WRC createRuleSerializer;

		public HUC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		public static Rebex.Exchange.HUC UE(string name)
		{
			Rebex.Exchange.HUC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.HUC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.HUC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.RPY request)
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
					if (localName == "MailboxSmtpAddress")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.VO = value;
						}
					}
					else if (localName == "RemoveOutlookRuleBlob")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.ZO = Convert.ToBoolean(value);
							request.HO = true;
						}
					}
					else if (localName == "Operations")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Delete, set and create operations are collected into one list in
						// document order, and each is cast to the common NSY type.
						List<Rebex.Exchange.NSY> list = new List<Rebex.Exchange.NSY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = xmlReader.LocalName;
								if (childName == "DeleteRuleOperation")
								{
									this.deleteRuleSerializer = Rebex.Exchange.DRC.UE("DeleteRuleOperation");
									// The cast to NSY throws InvalidCastException if the DRC
									// reader returns something that is not an NSY.
									list.Add((Rebex.Exchange.NSY)this.deleteRuleSerializer.WE(xmlReader.ReadSubtree()));
									base.TE(reader, "DeleteRuleOperation");
								}
								else if (childName == "SetRuleOperation")
								{
									this.setRuleSerializer = Rebex.Exchange.CRC.UE("SetRuleOperation");
									list.Add((Rebex.Exchange.NSY)this.setRuleSerializer.WE(xmlReader.ReadSubtree()));
									base.TE(reader, "SetRuleOperation");
								}
								else if (childName == "CreateRuleOperation")
								{
									this.createRuleSerializer = Rebex.Exchange.WRC.UE("CreateRuleOperation");
									list.Add((Rebex.Exchange.NSY)this.createRuleSerializer.WE(xmlReader.ReadSubtree()));
									base.TE(reader, "CreateRuleOperation");
								}
							}
							// Child elements with other names are passed over without being
							// recorded.
							base.AE(xmlReader);
						}
						// An Operations element with no recognised children yields an empty array.
						request.PO = list.ToArray();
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
