using System;
using System.Xml;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
		/// <summary>
		/// Reads one restriction element that holds a single field path plus a bit mask. Any other
		/// child goes to the shared base reader, which fills the same target.
		/// </summary>
		internal class YWC : BE<ZKY>
		{
			private FCC baseSerializer;
			private DZ indexedFieldUriSerializer;
			private CZ fieldUriSerializer;
			private XV extendedFieldUriSerializer;
			private OWC bitmaskSerializer;

			public YWC(string elementName) : base(elementName)
			{
				this.baseSerializer = FCC.UE(null);
			}

			public static YWC UE(string elementName)
			{
				YWC instance = ZE.R<YWC>(elementName);
				if (instance == null)
				{
					instance = new YWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, ZKY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						switch (reader.LocalName)
						{
							// FieldURI, IndexedFieldURI and ExtendedFieldURI all write C, so
							// whichever path element comes last in the document wins.
							case "IndexedFieldURI":
								this.indexedFieldUriSerializer = DZ.UE("IndexedFieldURI");
								// ReadSubtree limits the child reader to this element, so the
								// nested reader cannot consume siblings that belong to this loop.
								target.C = this.indexedFieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "IndexedFieldURI");
								break;

							case "FieldURI":
								this.fieldUriSerializer = CZ.UE("FieldURI");
								target.C = this.fieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "FieldURI");
								break;

							case "ExtendedFieldURI":
								this.extendedFieldUriSerializer = XV.UE("ExtendedFieldURI");
								target.C = this.extendedFieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "ExtendedFieldURI");
								break;

							// The mask goes into Q, separate from the path in C, so a path and a
							// mask can sit side by side in one target.
							case "Bitmask":
								this.bitmaskSerializer = OWC.UE("Bitmask");
								target.Q = this.bitmaskSerializer.WE(reader.ReadSubtree());
								TE(reader, "Bitmask");
								break;

							default:
								this.baseSerializer.WE(reader, target);
								break;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Reads a bit mask element. Only a child named Value is kept; every other node is passed
		/// over without error.
		/// </summary>
		internal class OWC : BE<HKY>
		{
			public OWC(string elementName) : base(elementName)
			{
			}

			public static OWC UE(string elementName)
			{
				OWC instance = ZE.R<OWC>(elementName);
				if (instance == null)
				{
					instance = new OWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, HKY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						if (reader.LocalName == "Value")
						{
							// ReadContentAsString joins text, CDATA and whitespace content into
							// one string. A repeated Value overwrites D, so the last one wins.
							target.D = reader.ReadContentAsString();
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
	}
