using System;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the view-option flags into GVY; each flag read also sets a companion field, so a flag
	/// present as false stays distinct from one never sent.
	/// </summary>
	internal class FRC : BE<GVY>
	{
		public FRC(string name) : base(name)
		{
		}
		public static FRC UE(string name)
		{
			FRC a = ZE.R<FRC>(name);
			if (a == null)
			{
				a = new FRC(name);
				ZE.Q(a);
			}
			return a;
		}
		/// <summary>
		/// If the first node is a wrapper, it is skipped before the loop, so element and attribute
		/// names are matched at the same level.
		/// </summary>
		public override void WE(System.Xml.XmlReader reader, GVY target)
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
					string name = reader.LocalName;
					if (name == "ResetCache")
					{
						target.D = reader.ReadContentAsBoolean();
						target.C = true;
					}
					else if (name == "ReturnHighlightTerms")
					{
						target.O = reader.ReadContentAsBoolean();
						target.A = true;
					}
					else if (name == "ReturnDeletedItems")
					{
						target.T = reader.ReadContentAsBoolean();
						target.J = true;
					}
				}
				// Text content is stored as it arrives; if several text nodes occur, only the last
				// one is kept.
				if (reader.NodeType == System.Xml.XmlNodeType.Text)
				{
					target.R = reader.Value;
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
