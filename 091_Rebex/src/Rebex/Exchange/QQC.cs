using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder field deletion; it adds nothing over the base folder-field reader.
	/// </summary>
	internal class QQC : BE<XVY>
	{
		private JQC baseReader;
		public QQC(string name) : base(name)
		{
			this.baseReader = JQC.UE(null);
		}
		public static QQC UE(string name)
		{
			QQC a = ZE.R<QQC>(name);
			if (a == null)
			{
				a = new QQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, XVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// The cast lets XVY reuse the BVY reader, which needs XVY to derive from BVY.
					this.baseReader.WE(reader, (BVY)target);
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
