using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an update request for inbox rules: the mailbox address, the flag for removing the rule
	/// blob, and an ordered list of rule operations.
	/// </summary>
	internal class UpdateInboxRulesRequestReader : Rebex.Exchange.XmlObjectReader<Rebex.Exchange.UpdateInboxRulesType> // UpdateInboxRulesRequest
	{
		private Rebex.Exchange.BaseRequestReader baseSerializer;

		private Rebex.Exchange.DeleteRuleOperationReader deleteRuleSerializer;

		private Rebex.Exchange.SetRuleOperationReader setRuleSerializer;

		private Rebex.Exchange.CreateRuleOperationReader createRuleSerializer;

		public UpdateInboxRulesRequestReader(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.BaseRequestReader.GetReader(null);
		}

		public static Rebex.Exchange.UpdateInboxRulesRequestReader GetReader(string name)
		{
			Rebex.Exchange.UpdateInboxRulesRequestReader instance = Rebex.Exchange.XmlReaderCache.Find<Rebex.Exchange.UpdateInboxRulesRequestReader>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.UpdateInboxRulesRequestReader(name);
				Rebex.Exchange.XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Rebex.Exchange.UpdateInboxRulesType request)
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
					if (localName == "MailboxSmtpAddress")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.MailboxSmtpAddress = value;
						}
					}
					else if (localName == "RemoveOutlookRuleBlob")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.RemoveOutlookRuleBlob = Convert.ToBoolean(value);
							request.RemoveOutlookRuleBlobSpecified = true;
						}
					}
					else if (localName == "Operations")
					{
						XmlReader xmlReader = reader.ReadSubtree();
						// Delete, set and create operations are collected into one list in
						// document order, and each is cast to the common RuleOperationType type.
						List<Rebex.Exchange.RuleOperationType> list = new List<Rebex.Exchange.RuleOperationType>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								string childName = xmlReader.LocalName;
								if (childName == "DeleteRuleOperation")
								{
									this.deleteRuleSerializer = Rebex.Exchange.DeleteRuleOperationReader.GetReader("DeleteRuleOperation");
									// The cast to RuleOperationType throws InvalidCastException if the DeleteRuleOperationReader
									// reader returns something that is not an RuleOperationType.
									list.Add(this.deleteRuleSerializer.Read(xmlReader.ReadSubtree()));
									base.SkipToEndElement(reader, "DeleteRuleOperation");
								}
								else if (childName == "SetRuleOperation")
								{
									this.setRuleSerializer = Rebex.Exchange.SetRuleOperationReader.GetReader("SetRuleOperation");
									list.Add(this.setRuleSerializer.Read(xmlReader.ReadSubtree()));
									base.SkipToEndElement(reader, "SetRuleOperation");
								}
								else if (childName == "CreateRuleOperation")
								{
									this.createRuleSerializer = Rebex.Exchange.CreateRuleOperationReader.GetReader("CreateRuleOperation");
									list.Add(this.createRuleSerializer.Read(xmlReader.ReadSubtree()));
									base.SkipToEndElement(reader, "CreateRuleOperation");
								}
							}
							// Child elements with other names are passed over without being
							// recorded.
							base.Advance(xmlReader);
						}
						// An Operations element with no recognised children yields an empty array.
						request.Operations = list.ToArray();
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
