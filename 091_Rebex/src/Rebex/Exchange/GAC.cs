using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Fills one free/busy response: the response message and the view that goes with it.
	/// </summary>
	internal class GAC : BE<CNY>
	{
		private CS responseMessageParser;
		private UAC freeBusyViewParser;

		public GAC(string name)
			: base(name)
		{
		}

		public static GAC UE(string name)
		{
			GAC parser = ZE.R<GAC>(name);
			if (parser == null)
			{
				parser = new GAC(name);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, CNY response)
		{
			if (OE(reader))
			{
				AE(reader);
			}

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						if (localName == "ResponseMessage")
						{
							this.responseMessageParser = CS.UE("ResponseMessage");
							// Both children are parsed through subtree readers. TE is then called
							// with the same name to continue after that element.
							response.D = this.responseMessageParser.WE(reader.ReadSubtree());
							TE(reader, "ResponseMessage");
						}
						else if (localName == "FreeBusyView")
						{
							// If FreeBusyView appears more than once, the last one wins, because
							// each parse overwrites the field.
							this.freeBusyViewParser = UAC.UE("FreeBusyView");
							response.C = this.freeBusyViewParser.WE(reader.ReadSubtree());
							TE(reader, "FreeBusyView");
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
