using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder field reference; all elements are passed to the shared field helper.
	/// </summary>
	internal class JQC : BE<BVY>
	{
		private OQC baseReader;
		public JQC(string name) : base(name)
		{
			this.baseReader = OQC.UE(null);
		}
		public static JQC UE(string name)
		{
			JQC a = ZE.R<JQC>(name);
			if (a == null)
			{
				a = new JQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, BVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// BVY goes to the HVY helper, so BVY must derive from HVY for this call to
					// compile.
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
