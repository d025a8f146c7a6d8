using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Shared helper for the group and aggregate readers; it reads only Order and ignores every
	/// other element.
	/// </summary>
	internal class DQC : HE
	{
		public DQC(string name) : base(name)
		{
		}
		public static DQC UE(string name)
		{
			DQC a = ZE.R<DQC>(name);
			if (a == null)
			{
				a = new DQC(name);
				ZE.Q(a);
			}
			return a;
		}
		/// <summary>
		/// Callers hand their own reader and target to this method, so it must leave the reader
		/// where the caller's loop expects it.
		/// </summary>
		public void WE(System.Xml.XmlReader reader, EVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					if (reader.LocalName == "Order")
					{
						string order = reader.ReadContentAsString();
						target.D = SortDirectionTypeParser.Parse(order);
					}
				}
				if (YE)
				{
					AE(reader);
				}
				more = RE(reader);
			}
			while (more);
		}
	}
}
