using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a field grouping: the field to group on, optional AggregateOn details, and through the
	/// helper the Order.
	/// </summary>
	internal class WQC : BE<VVY>
	{
		private DQC baseReader;
		private CZ fieldReader;
		private XV extendedFieldReader;
		private DZ indexedFieldReader;
		private MRC aggregateOnReader;
		public WQC(string name) : base(name)
		{
			this.baseReader = DQC.UE(null);
		}
		public static WQC UE(string name)
		{
			WQC a = ZE.R<WQC>(name);
			if (a == null)
			{
				a = new WQC(name);
				ZE.Q(a);
			}
			return a;
		}
		public override void WE(System.Xml.XmlReader reader, VVY target)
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
					// FieldURI, ExtendedFieldURI and IndexedFieldURI all write target.O, so only
					// the last one read is kept.
					if (name == "FieldURI")
					{
						this.fieldReader = CZ.UE("FieldURI");
						target.O = this.fieldReader.WE(reader.ReadSubtree());
						TE(reader, "FieldURI");
					}
					else if (name == "ExtendedFieldURI")
					{
						extendedFieldReader = XV.UE("ExtendedFieldURI");
						target.O = extendedFieldReader.WE(reader.ReadSubtree());
						TE(reader, "ExtendedFieldURI");
					}
					else if (name == "IndexedFieldURI")
					{
						this.indexedFieldReader = DZ.UE("IndexedFieldURI");
						target.O = this.indexedFieldReader.WE(reader.ReadSubtree());
						TE(reader, "IndexedFieldURI");
					}
					else if (name == "AggregateOn")
					{
						// AggregateOn is passed to its own reader and stored in target.A, separate
						// from the grouping field.
						aggregateOnReader = MRC.UE("AggregateOn");
						target.A = aggregateOnReader.WE(reader.ReadSubtree());
						TE(reader, "AggregateOn");
					}
					else
					{
						// Unmatched elements go to the shared helper, so Order is read here even
						// though this loop never names it.
						this.baseReader.WE(reader, target);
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
