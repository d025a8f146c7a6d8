using System;
using System.Xml;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
		/// <summary>
		/// Reads an element whose field path may take any of three forms. All three forms store
		/// into C, so only the last one read is kept.
		/// </summary>
		internal class AWC : BE<Exists>
		{
			private FCC baseSerializer;
			private XV extendedFieldUriSerializer;
			private CZ fieldUriSerializer;
			private DZ indexedFieldUriSerializer;

			public AWC(string elementName) : base(elementName)
			{
				this.baseSerializer = FCC.UE(null);
			}

			public static AWC UE(string elementName)
			{
				AWC instance = ZE.R<AWC>(elementName);
				if (instance == null)
				{
					instance = new AWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, Exists target)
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
							case "ExtendedFieldURI":
								this.extendedFieldUriSerializer = XV.UE("ExtendedFieldURI");
								target.LSD = this.extendedFieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "ExtendedFieldURI");
								break;

							case "FieldURI":
								this.fieldUriSerializer = CZ.UE("FieldURI");
								target.LSD = this.fieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "FieldURI");
								break;

							case "IndexedFieldURI":
								this.indexedFieldUriSerializer = DZ.UE("IndexedFieldURI");
								target.LSD = this.indexedFieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "IndexedFieldURI");
								break;

							// Names other than the three paths go to the shared base reader, which
							// fills the same target.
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
	}
