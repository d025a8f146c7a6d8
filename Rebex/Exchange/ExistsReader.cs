using System;
using System.Xml;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
		/// <summary>
		/// Reads an element whose field path may take any of three forms. All three forms store
		/// into Item, so only the last one read is kept.
		/// </summary>
		internal class ExistsReader : XmlObjectReader<Exists>
		{
			private SearchExpressionReader baseSerializer;
			private PathToExtendedFieldReader extendedFieldUriSerializer;
			private PathToUnindexedFieldReader fieldUriSerializer;
			private PathToIndexedFieldReader indexedFieldUriSerializer;

			public ExistsReader(string elementName) : base(elementName)
			{
				this.baseSerializer = SearchExpressionReader.GetReader(null);
			}

			public static ExistsReader GetReader(string elementName)
			{
				ExistsReader instance = XmlReaderCache.Find<ExistsReader>(elementName);
				if (instance == null)
				{
					instance = new ExistsReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, Exists target)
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
							case "ExtendedFieldURI":
								this.extendedFieldUriSerializer = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
								target.Item = this.extendedFieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "ExtendedFieldURI");
								break;

							case "FieldURI":
								this.fieldUriSerializer = PathToUnindexedFieldReader.GetReader("FieldURI");
								target.Item = this.fieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "FieldURI");
								break;

							case "IndexedFieldURI":
								this.indexedFieldUriSerializer = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
								target.Item = this.indexedFieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "IndexedFieldURI");
								break;

							// Names other than the three paths go to the shared base reader, which
							// fills the same target.
							default:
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
	}
