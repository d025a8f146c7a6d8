using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a standard grouping; every element other than StandardGroupBy goes to the shared Order
	/// helper.
	/// </summary>
	internal class CQC : BE<SVY>
	{
		private DQC baseReader;
		public CQC(string name) : base(name)
		{
			// The helper is fetched with a null name, so every instance shares the same cached
			// unnamed helper.
			this.baseReader = DQC.UE(null);
		}
		public static CQC UE(string name)
		{
			CQC a = ZE.R<CQC>(name);
			if (a == null)
			{
				a = new CQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, SVY target)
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
					if (reader.LocalName == "StandardGroupBy")
					{
						// An empty StandardGroupBy is skipped, leaving target.C unset; otherwise
						// the next text node holds the value.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string groupBy = reader.Value;
							target.C = WHC.D(groupBy);
						}
					}
					else
					{
						this.baseReader.WE(reader, target);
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
