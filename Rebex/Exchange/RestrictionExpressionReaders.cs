/*
 * Reads search restrictions from XML: comparisons between a field path and a second operand, an Or
 * of several expressions, and a deleted-folder entry from a hierarchy sync. Each comparison
 * reader, such as IsEqualTo or IsLessThan, passes every element node to one
 * TwoOperandExpressionReader. That reader puts the field path in Item, the second operand in
 * FieldURIOrConstant, and anything else through the search-expression base reader.
 * FieldURIOrConstantReader reads the second operand as either another path or a constant. Every
 * reader comes from GetReader, which caches one instance per type and element name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
		/// <summary>
		/// Shared reader for comparison restrictions. It exposes no override, so the wrappers below
		/// call it by passing their own targets as TwoOperandExpression.
		/// </summary>
		internal class TwoOperandExpressionReader : XmlObjectReader
		{
			/// <summary>
			/// Receives every name the switch does not handle, with the same target.
			/// </summary>
			private SearchExpressionReader baseSerializer;
			private PathToUnindexedFieldReader fieldUriSerializer;
			private PathToIndexedFieldReader indexedFieldUriSerializer;
			private PathToExtendedFieldReader extendedFieldUriSerializer;
			/// <summary>
			/// Kept apart from the path readers because its result goes to U, the right-hand side
			/// of a comparison, rather than to Item.
			/// </summary>
			private FieldURIOrConstantReader fieldUriOrConstantSerializer;

			public TwoOperandExpressionReader(string elementName) : base(elementName)
			{
				this.baseSerializer = SearchExpressionReader.GetReader(null);
			}

			/// <summary>
			/// Each comparison wrapper calls this with a null name, so they all ask for the entry
			/// stored under that same key.
			/// </summary>
			public static TwoOperandExpressionReader GetReader(string elementName)
			{
				TwoOperandExpressionReader instance = XmlReaderCache.Find<TwoOperandExpressionReader>(elementName);
				if (instance == null)
				{
					instance = new TwoOperandExpressionReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			/// <summary>
			/// Takes the shared TwoOperandExpression type, so each wrapper can pass its own target;
			/// which comparison was read is known only from the target's runtime type.
			/// </summary>
			public void Read(XmlReader reader, TwoOperandExpression target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						// The path and the second operand write separate fields, so their order in
						// the XML does not matter; only two elements writing the same field
						// overwrite each other.
						switch (reader.LocalName)
						{
							// The three path forms all land in Item, so a second path element
							// replaces the first.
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

							case "ExtendedFieldURI":
								this.extendedFieldUriSerializer = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
								target.Item = this.extendedFieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "ExtendedFieldURI");
								break;

							// The nested reader may return a path or a constant. Either way it is
							// stored in U and never touches Item.
							case "FieldURIOrConstant":
								this.fieldUriOrConstantSerializer = FieldURIOrConstantReader.GetReader("FieldURIOrConstant");
								target.FieldURIOrConstant = this.fieldUriOrConstantSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "FieldURIOrConstant");
								break;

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
		/// <summary>
		/// Reads an IsEqualTo restriction. It reads nothing itself and leaves both operands to the
		/// shared two-operand reader.
		/// </summary>
		internal class IsEqualToReader : XmlObjectReader<IsEqualTo>
		{
			private TwoOperandExpressionReader baseSerializer;

			public IsEqualToReader(string elementName) : base(elementName)
			{
				this.baseSerializer = TwoOperandExpressionReader.GetReader(null);
			}

			public static IsEqualToReader GetReader(string elementName)
			{
				IsEqualToReader instance = XmlReaderCache.Find<IsEqualToReader>(elementName);
				if (instance == null)
				{
					instance = new IsEqualToReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, IsEqualTo target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						// Every element or attribute node, whatever its name, goes to the shared
						// reader, because the comparison element has no fields of its own.
						this.baseSerializer.Read(reader, target);
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Reads the right-hand side of a comparison. Every form, including Constant, writes Item, so
		/// only the last one read survives.
		/// </summary>
		internal class FieldURIOrConstantReader : XmlObjectReader<FieldURIOrConstant>
		{
			private BasePathToElementReader pathSerializer;
			private PathToExtendedFieldReader extendedFieldUriSerializer;
			private PathToIndexedFieldReader indexedFieldUriSerializer;
			private PathToUnindexedFieldReader fieldUriSerializer;
			private ConstantValueReader constantSerializer;

			public FieldURIOrConstantReader(string elementName) : base(elementName)
			{
			}

			/// <summary>
			/// The path readers fetched below use the same types and names that
			/// TwoOperandExpressionReader asks for, so both readers get their instances from the
			/// same cache entries.
			/// </summary>
			public static FieldURIOrConstantReader GetReader(string elementName)
			{
				FieldURIOrConstantReader instance = XmlReaderCache.Find<FieldURIOrConstantReader>(elementName);
				if (instance == null)
				{
					instance = new FieldURIOrConstantReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			/// <summary>
			/// Unlike the readers above, there is no default branch here. Unknown names are skipped
			/// silently and leave Item unchanged.
			/// </summary>
			public override void Read(XmlReader reader, FieldURIOrConstant target)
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

							case "IndexedFieldURI":
								this.indexedFieldUriSerializer = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
								target.Item = this.indexedFieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "IndexedFieldURI");
								break;

							case "FieldURI":
								this.fieldUriSerializer = PathToUnindexedFieldReader.GetReader("FieldURI");
								target.Item = this.fieldUriSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "FieldURI");
								break;

							// A constant shares Item with the path forms, so a consumer has to check
							// the runtime type of Item to tell them apart.
							case "Constant":
								this.constantSerializer = ConstantValueReader.GetReader("Constant");
								target.Item = this.constantSerializer.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "Constant");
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
		/// <summary>
		/// Same delegation as IsEqualToReader; the target type is the only difference.
		/// </summary>
		internal class IsLessThanOrEqualToReader : XmlObjectReader<IsLessThanOrEqualTo>
		{
			private TwoOperandExpressionReader baseSerializer;

			public IsLessThanOrEqualToReader(string elementName) : base(elementName)
			{
				this.baseSerializer = TwoOperandExpressionReader.GetReader(null);
			}

			public static IsLessThanOrEqualToReader GetReader(string elementName)
			{
				IsLessThanOrEqualToReader instance = XmlReaderCache.Find<IsLessThanOrEqualToReader>(elementName);
				if (instance == null)
				{
					instance = new IsLessThanOrEqualToReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, IsLessThanOrEqualTo target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.Read(reader, target);
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Same delegation as IsEqualToReader, for a strict less-than comparison.
		/// </summary>
		internal class IsLessThanReader : XmlObjectReader<IsLessThan>
		{
			private TwoOperandExpressionReader baseSerializer;

			public IsLessThanReader(string elementName) : base(elementName)
			{
				this.baseSerializer = TwoOperandExpressionReader.GetReader(null);
			}

			public static IsLessThanReader GetReader(string elementName)
			{
				IsLessThanReader instance = XmlReaderCache.Find<IsLessThanReader>(elementName);
				if (instance == null)
				{
					instance = new IsLessThanReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, IsLessThan target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.Read(reader, target);
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Same delegation as IsEqualToReader; the target type alone records the greater-or-equal
		/// comparison.
		/// </summary>
		internal class IsGreaterThanOrEqualToReader : XmlObjectReader<IsGreaterThanOrEqualTo>
		{
			private TwoOperandExpressionReader baseSerializer;

			public IsGreaterThanOrEqualToReader(string elementName) : base(elementName)
			{
				this.baseSerializer = TwoOperandExpressionReader.GetReader(null);
			}

			public static IsGreaterThanOrEqualToReader GetReader(string elementName)
			{
				IsGreaterThanOrEqualToReader instance = XmlReaderCache.Find<IsGreaterThanOrEqualToReader>(elementName);
				if (instance == null)
				{
					instance = new IsGreaterThanOrEqualToReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, IsGreaterThanOrEqualTo target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.Read(reader, target);
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Same delegation as IsEqualToReader, with IsGreaterThan as the target type.
		/// </summary>
		internal class IsGreaterThanReader : XmlObjectReader<IsGreaterThan>
		{
			private TwoOperandExpressionReader baseSerializer;

			public IsGreaterThanReader(string elementName) : base(elementName)
			{
				this.baseSerializer = TwoOperandExpressionReader.GetReader(null);
			}

			public static IsGreaterThanReader GetReader(string elementName)
			{
				IsGreaterThanReader instance = XmlReaderCache.Find<IsGreaterThanReader>(elementName);
				if (instance == null)
				{
					instance = new IsGreaterThanReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, IsGreaterThan target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.Read(reader, target);
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Same delegation as IsEqualToReader; both operands are read by the shared two-operand
		/// reader.
		/// </summary>
		internal class IsNotEqualToReader : XmlObjectReader<IsNotEqualTo>
		{
			private TwoOperandExpressionReader baseSerializer;

			public IsNotEqualToReader(string elementName) : base(elementName)
			{
				this.baseSerializer = TwoOperandExpressionReader.GetReader(null);
			}

			public static IsNotEqualToReader GetReader(string elementName)
			{
				IsNotEqualToReader instance = XmlReaderCache.Find<IsNotEqualToReader>(elementName);
				if (instance == null)
				{
					instance = new IsNotEqualToReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, IsNotEqualTo target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.Read(reader, target);
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Passes every element node to the shared MultipleOperandExpressionReader; Or has no
		/// element handling of its own.
		/// </summary>
		internal class OrReader : XmlObjectReader<Or>
		{
			private MultipleOperandExpressionReader baseSerializer;

			public OrReader(string elementName) : base(elementName)
			{
				this.baseSerializer = MultipleOperandExpressionReader.GetReader(null);
			}

			public static OrReader GetReader(string elementName)
			{
				OrReader instance = XmlReaderCache.Find<OrReader>(elementName);
				if (instance == null)
				{
					instance = new OrReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, Or target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.Read(reader, target);
					}
					if (NeedsAdvance)
					{
						Advance(reader);
					}
				} while (HasMoreNodes(reader));
			}
		}
		/// <summary>
		/// Reads one deleted-folder entry from a folder hierarchy sync. Only FolderId is read, and
		/// any other child is ignored.
		/// </summary>
		internal class SyncFolderHierarchyDeleteReader : XmlObjectReader<SyncFolderHierarchyDelete>
		{
			private FolderIdReader folderIdSerializer;

			public SyncFolderHierarchyDeleteReader(string elementName) : base(elementName)
			{
			}

			public static SyncFolderHierarchyDeleteReader GetReader(string elementName)
			{
				SyncFolderHierarchyDeleteReader instance = XmlReaderCache.Find<SyncFolderHierarchyDeleteReader>(elementName);
				if (instance == null)
				{
					instance = new SyncFolderHierarchyDeleteReader(elementName);
					XmlReaderCache.Add(instance);
				}
				return instance;
			}

			public override void Read(XmlReader reader, SyncFolderHierarchyDelete target)
			{
				if (IsAtStart(reader))
				{
					Advance(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						if (reader.LocalName == "FolderId")
						{
							this.folderIdSerializer = FolderIdReader.GetReader("FolderId");
							// A second FolderId element replaces the first, since the entry holds
							// a single id.
							target.FolderId = this.folderIdSerializer.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "FolderId");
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
