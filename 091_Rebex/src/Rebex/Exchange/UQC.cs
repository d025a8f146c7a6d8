using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item field deletion; it holds only a field reference, so everything goes to the
	/// base reader.
	/// </summary>
	internal class UQC : BE<DZY>
	{
		private AQC baseReader;
		public UQC(string name) : base(name)
		{
			this.baseReader = AQC.UE(null);
		}
		public static UQC UE(string name)
		{
			UQC a = ZE.R<UQC>(name);
			if (a == null)
			{
				a = new UQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, DZY target)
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
					// DZY is cast to PVY so the shared item-update reader can fill it.
					this.baseReader.WE(reader, (PVY)target);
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
