/*
 * Turns an XML stream into a sequence of ItemRecord objects, one for each non-empty element with a
 * given name, whose known child elements are gathered into locals and applied when that element
 * closes. CreateEnumerator is an iterator, so the stream is read only as its result is enumerated.
 * It stops at the closing tag of a second element name or at end of input.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class MonitoredStream : ReaderBase<ItemRecord>
{
    internal MonitoredStream(System.IO.Stream stream) : base(stream) { }

    public IEnumerable<ItemRecord> ReadItems()
    {
        return tkj();
    }

    /// <summary>
    /// An empty record element is skipped by the IsEmptyElement check, because it has no end tag to
    /// close it.
    /// </summary>
    protected override IEnumerable<ItemRecord> CreateEnumerator()
    {
        while (this.tkg.Read())
        {
            if ((this.tkg.NodeType == XmlNodeType.Element) && !this.tkg.IsEmptyElement && (this.tkg.Name == StringLookup.GetString(-588336155)))
            {
                ItemRecord item = null;
                string code = null;
                string summary = null;
                DateTime? startDate = default(DateTime?);
                DateTime? endDate = default(DateTime?);
                DateTime? updatedDate = default(DateTime?);
                string name = null;
                int count = 0;
                // ReadElementContent* leaves the reader on the node after the end tag, so the next
                // loop pass must test that node rather than call Read again, or a sibling would be
                // skipped.
                bool skipRead = false;

                while (skipRead || this.tkg.Read())
                {
                    skipRead = false;

                    // Empty child elements hold no value, so their fields keep their defaults:
                    // null, or zero for count.
                    if ((this.tkg.NodeType == XmlNodeType.Element) && !this.tkg.IsEmptyElement)
                    {
                        string elementName = this.tkg.Name;

                        if (elementName == StringLookup.GetString(-588336136))
                        {
                            code = this.tkg.ReadElementContentAsString();
                            skipRead = true;
                        }
                        else if (elementName == StringLookup.GetString(-588336184))
                        {
                            summary = this.tkg.ReadElementContentAsString();
                            skipRead = true;
                        }
                        else if (elementName == StringLookup.GetString(-588336167))
                        {
                            // The three date fields share one parser, so all of them use the same
                            // invariant date format.
                            startDate = new DateTime?(InvariantDateTimeExtensions.ParseInvariantDateTime(this.tkg.ReadElementContentAsString()));
                            skipRead = true;
                        }
                        else if (elementName == StringLookup.GetString(-588336211))
                        {
                            endDate = new DateTime?(InvariantDateTimeExtensions.ParseInvariantDateTime(this.tkg.ReadElementContentAsString()));
                            skipRead = true;
                        }
                        else if (elementName == StringLookup.GetString(-588336250))
                        {
                            updatedDate = new DateTime?(InvariantDateTimeExtensions.ParseInvariantDateTime(this.tkg.ReadElementContentAsString()));
                            skipRead = true;
                        }
                        else if (elementName == StringLookup.GetString(-588336232))
                        {
                            name = this.tkg.ReadElementContentAsString();
                            skipRead = true;
                        }
                        else if (elementName == StringLookup.GetString(-588336530))
                        {
                            // If the content is not an integer, XmlReader throws, and the
                            // exception ends the enumeration.
                            count = this.tkg.ReadElementContentAsInt();
                            skipRead = true;
                        }

                        // A non-empty child with any other name is not consumed, so the next Read
                        // steps into it and its descendants are matched by the same names.
                        continue;
                    }

                    if ((this.tkg.NodeType == XmlNodeType.EndElement) && (this.tkg.Name == StringLookup.GetString(-588336155)))
                    {
                        item = new ItemRecord();
                        item.ahhn(name);
                        item.ahhf(code);
                        item.ahhl(summary);
                        item.ahhp(count);
                        // Start and end dates are set only when they were read, while the updated
                        // date is passed on even when it is null.
                        if (startDate.HasValue)
                        {
                            item.ahhh(startDate.Value);
                        }
                        if (endDate.HasValue)
                        {
                            item.ahhd(endDate.Value);
                        }
                        item.ahhj(updatedDate);
                        break;
                    }
                }

                yield return item;
                continue;
            }

            // Closing the enclosing element ends the sequence, even if the stream holds more data.
            if ((this.tkg.NodeType == XmlNodeType.EndElement) && (this.tkg.Name == StringLookup.GetString(-588336371)))
            {
                yield break;
            }
        }
    }
}
