using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the field an aggregate applies to, plus the aggregate kind; it mirrors the sort-entry
	/// reader but fills NVY.
	/// </summary>
	internal class MRC : BE<NVY>
	{
		private XV extendedFieldReader;
		private DZ indexedFieldReader;
		private CZ fieldReader;
		public MRC(string name) : base(name)
		{
		}
		public static MRC UE(string name)
		{
			MRC a = ZE.R<MRC>(name);
			if (a == null)
			{
				a = new MRC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, NVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					// Field kinds can appear in any order; whichever is read last overwrites
					// target.D.
					if (name == "ExtendedFieldURI")
					{
						extendedFieldReader = XV.UE("ExtendedFieldURI");
						target.D = extendedFieldReader.WE(reader.ReadSubtree());
						TE(reader, "ExtendedFieldURI");
					}
					else if (name == "IndexedFieldURI")
					{
						indexedFieldReader = DZ.UE("IndexedFieldURI");
						target.D = indexedFieldReader.WE(reader.ReadSubtree());
						TE(reader, "IndexedFieldURI");
					}
					else if (name == "FieldURI")
					{
						fieldReader = CZ.UE("FieldURI");
						target.D = fieldReader.WE(reader.ReadSubtree());
						TE(reader, "FieldURI");
					}
					else if (name == "Aggregate")
					{
						string aggregate = reader.ReadContentAsString();
						// The aggregate text is converted by CHC.D; the reader itself does no
						// validation.
						target.C = CHC.D(aggregate);
					}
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
