using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item-creation element into a BBY. Other elements go to the shared FQC reader.
	/// </summary>
	internal class JNC : BE<BBY>
	{
		// Fields
		private FQC baseReader;
		private XX targetFolderReader;
		private SH itemsReader;

		public JNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static JNC UE(String elementName)
		{
			JNC instance = ZE.R<JNC>(elementName);
			if (instance == null)
			{
				instance = new JNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, BBY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "SavedItemFolderId":
						{
							targetFolderReader = XX.UE("SavedItemFolderId");
							target.DQ = targetFolderReader.WE(reader.ReadSubtree());
							TE(reader, "SavedItemFolderId");
							break;
						}

						case "Items":
						{
							itemsReader = SH.UE("Items");
							// The whole Items subtree goes to the SH reader, which fills IQ in one
							// call.
							target.IQ = itemsReader.WE(reader.ReadSubtree());
							TE(reader, "Items");
							break;
						}

						case "MessageDisposition":
						{
							target.VQ = MessageDispositionTypeParser.Parse(reader.ReadContentAsString());
							// Each optional enum is paired with a flag (ZQ, FQ) set true once the
							// value is read.
							target.ZQ = true;
							break;
						}

						case "SendMeetingInvitations":
						{
							target.BQ = CalendarItemCreateOrDeleteOperationTypeParser.Parse(reader.ReadContentAsString());
							target.FQ = true;
							break;
						}

						default:
						{
							baseReader.WE(reader, target);
							break;
						}
					}
				}
				if (YE)
					AE(reader);
			} while (RE(reader));
		}
	} // (class) JNC
} // (ns) Rebex.Exchange
