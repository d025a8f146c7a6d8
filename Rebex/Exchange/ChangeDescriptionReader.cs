/*
 * Reads one field path into ChangeDescriptionType.Path, choosing a path reader by the element name
 * IndexedFieldURI, ExtendedFieldURI or FieldURI. The loop runs until HasMoreNodes reports no more,
 * advancing only when NeedsAdvance is set.
 */
using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Shared helper that reads a field reference of one of three kinds into ChangeDescriptionType; other elements
	/// are ignored.
	/// </summary>
	internal class ChangeDescriptionReader : XmlObjectReader
	{
		/// <summary>
		/// These fields hold only the reader fetched for the latest matching element; each match
		/// fetches it again from the cache.
		/// </summary>
		private PathToIndexedFieldReader indexedFieldReader;
		private PathToExtendedFieldReader extendedFieldReader;
		private PathToUnindexedFieldReader fieldReader;
		public ChangeDescriptionReader(string name) : base(name)
		{
		}
		/// <summary>
		/// Returns the cached reader for this name, or creates and registers one when the lookup
		/// returns null.
		/// </summary>
		public static ChangeDescriptionReader GetReader(string name)
		{
			ChangeDescriptionReader a = XmlReaderCache.Find<ChangeDescriptionReader>(name);
			if (a == null)
			{
				a = new ChangeDescriptionReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public void Read(System.Xml.XmlReader reader, ChangeDescriptionType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool more;
			do
			{
				// Nodes matching none of the three names are not read here; only the NeedsAdvance
				// check moves past them.
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					string name = reader.LocalName;
					// All three kinds write target.Path; the last one read takes effect.
					if (name == "IndexedFieldURI")
					{
						indexedFieldReader = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
						// The subtree reader keeps the path reader inside this element, and
						// SkipToEndElement then aligns the outer reader with that element's end.
						target.Path = indexedFieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "IndexedFieldURI");
					}
					else if (name == "ExtendedFieldURI")
					{
						extendedFieldReader = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
						target.Path = extendedFieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "ExtendedFieldURI");
					}
					else if (name == "FieldURI")
					{
						fieldReader = PathToUnindexedFieldReader.GetReader("FieldURI");
						target.Path = fieldReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "FieldURI");
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
