/*
 * Reads an Excludes restriction from XML. The field path goes into Item, the mask goes into
 * Bitmask, and any other element goes to the general search-expression reader. ExcludesReader
 * walks the nodes of its element. For each path or Bitmask child it hands a subtree reader to the
 * matching cached reader and stores the object that comes back. ExcludesValueReader then fills the
 * mask's Value from its text. Both readers are obtained through GetReader, which reuses one
 * instance per reader type and element name through XmlReaderCache.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
		internal class ExcludesReader : XmlObjectReader<Excludes>
		{
			/// <summary>
			/// Reader for the parent search-expression type, fetched with a null element name;
			/// every child name the switch does not handle is passed to it with this same target.
			/// </summary>
			private SearchExpressionReader baseSerializer;
			private PathToIndexedFieldReader indexedFieldUriSerializer;
			private PathToUnindexedFieldReader fieldUriSerializer;
			private PathToExtendedFieldReader extendedFieldUriSerializer;
			private ExcludesValueReader bitmaskSerializer;

			public ExcludesReader(string elementName) : base(elementName)
			{
				this.baseSerializer = SearchExpressionReader.GetReader(null);
			}

			public static ExcludesReader GetReader(string elementName)
			{
				// Find-or-create: the first call for a name builds and registers a reader, and
				// later calls with that name get the same instance, so its fields are shared by
				// every caller.
				ExcludesReader instance = XmlReaderCache.Find<ExcludesReader>(elementName);
				if (instance == null)
				{
					instance = new ExcludesReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, Excludes target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						switch (reader.LocalName)
						{
							// FieldURI, IndexedFieldURI and ExtendedFieldURI all write Item, so
							// whichever path element comes last in the document wins.
							case "IndexedFieldURI":
								this.indexedFieldUriSerializer = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
								// ReadSubtree gives the nested reader a view limited to this
								// element, and SkipToEndElement is then called with the same name
								// before the loop continues.
								target.Item = this.indexedFieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "IndexedFieldURI");
								break;

							case "FieldURI":
								this.fieldUriSerializer = PathToUnindexedFieldReader.GetReader("FieldURI");
								target.Item = this.fieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "FieldURI");
								break;

							case "ExtendedFieldURI":
								this.extendedFieldUriSerializer = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
								target.Item = this.extendedFieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "ExtendedFieldURI");
								break;

							// The mask goes into Q, separate from the path in Item, so a path and a
							// mask can sit side by side in one target.
							case "Bitmask":
								this.bitmaskSerializer = ExcludesValueReader.GetReader("Bitmask");
								target.Bitmask = this.bitmaskSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "Bitmask");
								break;

							default:
								// Unknown names are not dropped here; the base reader decides
								// whether they fill an inherited field of the target.
								this.baseSerializer.Read(reader, target);
								break;
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		internal class ExcludesValueReader : XmlObjectReader<ExcludesValue>
		{
			public ExcludesValueReader(string elementName) : base(elementName)
			{
			}

			public static ExcludesValueReader GetReader(string elementName)
			{
				ExcludesValueReader instance = XmlReaderCache.Find<ExcludesValueReader>(elementName);
				if (instance == null)
				{
					instance = new ExcludesValueReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, ExcludesValue target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						// Names other than Value have no handler, so Value is the only field this
						// reader ever sets.
						if (reader.LocalName == "Value")
						{
							// ReadContentAsString joins text, CDATA and whitespace content into
							// one string. A repeated Value overwrites Value, so the last one wins.
							target.Value = reader.ReadContentAsString();
						}
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
	}
