/*
 * Parses an XML feed from a stream with the base class's forward-only xmlReader. ReadEntries
 * stores four header values in fields as it meets their elements and yields a FeedEntry for each
 * item element inside a list element. Each getter passes its read flag to ReadIfRequired before
 * returning the field, and ReadEntries sets those flags, so header reads and entry enumeration
 * share one reader position.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class FeedReader : ReaderBase<FeedEntry>
{
	private string title;
	private bool titleRead;
	private string description;
	private bool descriptionRead;
	private int rank;
	private bool rankRead;
	private string category;
	private bool categoryRead;

	internal FeedReader(System.IO.Stream stream)
		: base(stream)
	{
	}

	public FeedSummary CreateSummary()
	{
		// The cast wraps the int, so the summary always gets a rank value and never null.
		FeedSummary result = new FeedSummary(GetTitle(), (int?)GetRank());
		result.SetCategory(GetCategory());
		return result;
	}

	public IEnumerable<FeedEntry> GetEntries()
	{
		return ReadAll();
	}

	public string GetTitle()
	{
		ReadIfRequired(ref titleRead);
		return this.title;
	}

	public string GetDescription()
	{
		ReadIfRequired(ref descriptionRead);
		return this.description;
	}

	public int GetRank()
	{
		ReadIfRequired(ref rankRead);
		return rank;
	}

	public string GetCategory()
	{
		ReadIfRequired(ref categoryRead);
		return this.category;
	}

	protected override IEnumerable<FeedEntry> ReadEntries()
	{
		// ReadElementContent leaves the reader already on the node after the element, so the next
		// pass must skip Read or that node would be lost.
		bool skipRead = false;
		while (skipRead || this.xmlReader.Read())
		{
			skipRead = false;
			// Empty elements are passed over, so a self-closed header element never sets its field
			// or flag.
			if (this.xmlReader.NodeType != XmlNodeType.Element || this.xmlReader.IsEmptyElement)
			{
				continue;
			}

			string name = this.xmlReader.Name;
			if (name == null)
			{
				continue;
			}

			if (name == StringLookup.GetString(-588339508))
			{
				skipRead = true;
				this.description = this.xmlReader.ReadElementContentAsString();
				this.descriptionRead = true;
				// A null is yielded after each stored header value as a pause point, not as an
				// entry.
				yield return null;
			}
			else if (name == StringLookup.GetString(-588428744))
			{
				skipRead = true;
				this.category = this.xmlReader.ReadElementContentAsString();
				this.categoryRead = true;
				yield return null;
			}
			else if (name == StringLookup.GetString(-588339495))
			{
				skipRead = true;
				// This throws if the element content is not an integer.
				this.rank = this.xmlReader.ReadElementContentAsInt();
				this.rankRead = true;
				yield return null;
			}
			else if (name == StringLookup.GetString(-588339538))
			{
				skipRead = true;
				this.title = this.xmlReader.ReadElementContentAsString();
				this.titleRead = true;
				yield return null;
			}
			else if (name == StringLookup.GetString(-588336515))
			{
				// Entries are read until the list element's end tag, which marks the list as
				// complete.
				while (this.xmlReader.Read())
				{
					if (this.xmlReader.NodeType == XmlNodeType.Element && !this.xmlReader.IsEmptyElement && this.xmlReader.Name == StringLookup.GetString(-588336562))
					{
						FeedEntry entry = null;
						Uri link = null;
						string text = null;
						NameValueCollection parameters = null;
						bool skipInnerRead = false;
						// Same skip-Read rule as the outer loop, for the same reason.
						while (skipInnerRead || this.xmlReader.Read())
						{
							skipInnerRead = false;
							if (this.xmlReader.NodeType == XmlNodeType.Element && !this.xmlReader.IsEmptyElement)
							{
								string elementName = this.xmlReader.Name;
								if (elementName == StringLookup.GetString(-588339564))
								{
									string value = this.xmlReader.ReadElementContentAsString();
									skipInnerRead = true;
									// If the text is not an absolute URI, such as a relative path
									// "a/b", link stays null.
									Uri.TryCreate(value, UriKind.Absolute, out link);
								}
								else if (elementName == StringLookup.GetString(-588369148) || elementName == StringLookup.GetString(-588470020))
								{
									text = this.xmlReader.ReadElementContentAsString();
									skipInnerRead = true;
								}
								else if (elementName == StringLookup.GetString(-588459356))
								{
									parameters = ResponseParser.ReadParameters(this.xmlReader);
									skipInnerRead = true;
								}
							}
							else if (this.xmlReader.NodeType == XmlNodeType.EndElement && this.xmlReader.Name == StringLookup.GetString(-588336562))
							{
								EntryLink entryLink = new EntryLink();
								entryLink.SetUri(link);
								// An item without parameters gets an empty collection.
								entryLink.SetParameters(parameters ?? new NameValueCollection());
								entry = new FeedEntry(text, entryLink);
								break;
							}
						}

						// If the stream ends before the item's end tag, entry is still null and
						// null is yielded.
						yield return entry;
					}
					else if (this.xmlReader.NodeType == XmlNodeType.EndElement && this.xmlReader.Name == StringLookup.GetString(-588336515))
					{
						this.completedObject = true;
						break;
					}
				}
			}
		}
	}
}
