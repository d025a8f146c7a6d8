using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Shared helper that reads a field reference of one of three kinds into HVY; other elements
	/// are ignored.
	/// </summary>
	internal class OQC : HE
	{
		private DZ indexedFieldReader;
		private XV extendedFieldReader;
		private CZ fieldReader;
		public OQC(string name) : base(name)
		{
		}
		public static OQC UE(string name)
		{
			OQC a = ZE.R<OQC>(name);
			if (a == null)
			{
				a = new OQC(name);
				ZE.Q(a);
			}
			return a;
		}
		/// <summary>
		/// Called on nodes handed over by outer loops, so it must not move the reader past the node
		/// it was given unless it reads it.
		/// </summary>
		public void WE(System.Xml.XmlReader reader, HVY target)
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
					// All three kinds write target.D; the last one read takes effect.
					if (name == "IndexedFieldURI")
					{
						indexedFieldReader = DZ.UE("IndexedFieldURI");
						target.D = indexedFieldReader.WE(reader.ReadSubtree());
						TE(reader, "IndexedFieldURI");
					}
					else if (name == "ExtendedFieldURI")
					{
						extendedFieldReader = XV.UE("ExtendedFieldURI");
						target.D = extendedFieldReader.WE(reader.ReadSubtree());
						TE(reader, "ExtendedFieldURI");
					}
					else if (name == "FieldURI")
					{
						fieldReader = CZ.UE("FieldURI");
						target.D = fieldReader.WE(reader.ReadSubtree());
						TE(reader, "FieldURI");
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
