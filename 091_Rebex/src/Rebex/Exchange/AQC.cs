using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a field-deletion style update: only the field reference, through the shared helper.
	/// </summary>
	internal class AQC : BE<PVY>
	{
		private OQC baseReader;
		public AQC(string name) : base(name)
		{
			this.baseReader = OQC.UE(null);
		}
		public static AQC UE(string name)
		{
			AQC a = ZE.R<AQC>(name);
			if (a == null)
			{
				a = new AQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, PVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// Every element is handed on, so the helper decides what counts and ignores
					// the rest.
					this.baseReader.WE(reader, target);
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
