using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Handles no element itself. Every element is passed to UNC with the target cast to DFY, so
	/// CFY must derive from DFY.
	/// </summary>
	internal class GNC : BE<CFY>
	{
		// Fields
		private UNC baseReader;

		public GNC(String elementName) : base(elementName)
		{
			this.baseReader = UNC.UE(null);
		}

		public new static GNC UE(String elementName)
		{
			GNC instance = ZE.R<GNC>(elementName);
			if (instance == null)
			{
				instance = new GNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, CFY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.WE(reader, (DFY)target);
				}
				if (YE)
					AE(reader);
			} while (RE(reader));
		}
	} // (class) GNC
} // (ns) Rebex.Exchange
