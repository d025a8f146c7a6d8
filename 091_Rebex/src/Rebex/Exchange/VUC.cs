using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a request element whose own children are SearchFilter and ExpandGroupMembership; every
	/// other element goes to the shared FQC reader.
	/// </summary>
	internal class VUC : Rebex.Exchange.BE<Rebex.Exchange.TPY>
	{
		private Rebex.Exchange.FQC baseSerializer;

		public VUC(string name) : base(name)
		{
			this.baseSerializer = Rebex.Exchange.FQC.UE(null);
		}

		/// <summary>
		/// Returns the reader cached under this name in ZE, creating and registering one the first
		/// time the name is seen.
		/// </summary>
		public static Rebex.Exchange.VUC UE(string name)
		{
			Rebex.Exchange.VUC instance = Rebex.Exchange.ZE.R<Rebex.Exchange.VUC>(name);
			if (instance == null)
			{
				instance = new Rebex.Exchange.VUC(name);
				Rebex.Exchange.ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, Rebex.Exchange.TPY request)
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
					if (localName == "SearchFilter")
					{
						// An empty element leaves the field unset, since there is no text node to
						// read.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							request.WO = value;
						}
					}
					else if (localName == "ExpandGroupMembership")
					{
						// The paired flag is set only when the value was actually present, so a
						// parsed false can be told apart from an absent element.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							// Convert.ToBoolean accepts "true" or "false" in any letter case; "1",
							// "0" or an empty string throw FormatException.
							request.PY = Convert.ToBoolean(value);
							request.IY = true;
						}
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
