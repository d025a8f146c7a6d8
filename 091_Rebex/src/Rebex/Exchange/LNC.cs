using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Like GNC, this passes every element to UNC with the target cast to DFY, so WFY must derive
	/// from DFY.
	/// </summary>
	internal class LNC : BE<WFY>
	{
		// Fields
		private UNC baseReader;

		public LNC(String elementName) : base(elementName)
		{
			this.baseReader = UNC.UE(null);
		}

		public new static LNC UE(String elementName)
		{
			LNC instance = ZE.R<LNC>(elementName);
			if (instance == null)
			{
				instance = new LNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, WFY target)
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
	} // (class) LNC
} // (ns) Rebex.Exchange
