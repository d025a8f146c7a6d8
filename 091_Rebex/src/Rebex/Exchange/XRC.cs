using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one sort entry: a field reference of one of three kinds, plus its sort order.
	/// </summary>
	internal class XRC : BE<LVY>
	{
		private XV extendedFieldReader;
		private CZ fieldReader;
		private DZ indexedFieldReader;
		public XRC(string name) : base(name)
		{
		}
		public static XRC UE(string name)
		{
			XRC a = ZE.R<XRC>(name);
			if (a == null)
			{
				a = new XRC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, LVY target)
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
					// The three field kinds all write target.D, so when more than one is present
					// the last one in document order wins.
					if (name == "ExtendedFieldURI")
					{
						extendedFieldReader = XV.UE("ExtendedFieldURI");
						target.D = extendedFieldReader.WE(reader.ReadSubtree());
						// ReadSubtree leaves the outer reader on the child's start tag; TE is
						// called after it with the element name so the outer loop carries on past
						// that element.
						TE(reader, "ExtendedFieldURI");
					}
					else if (name == "FieldURI")
					{
						fieldReader = CZ.UE("FieldURI");
						target.D = fieldReader.WE(reader.ReadSubtree());
						TE(reader, "FieldURI");
					}
					else if (name == "IndexedFieldURI")
					{
						indexedFieldReader = DZ.UE("IndexedFieldURI");
						target.D = indexedFieldReader.WE(reader.ReadSubtree());
						TE(reader, "IndexedFieldURI");
					}
					else if (name == "Order")
					{
						string order = reader.ReadContentAsString();
						// The order text is turned into a value by SortDirectionTypeParser.Parse, so unknown text follows
						// that method's rules.
						target.C = SortDirectionTypeParser.Parse(order);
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
