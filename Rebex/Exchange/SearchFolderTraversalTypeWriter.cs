/*
 * Writes a SearchFolderTraversalType value as "Shallow" or "Deep" through XmlWriter.WriteValue,
 * depending on which of the two members its integer equals.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class SearchFolderTraversalTypeWriter
    {
        public static void Write(XmlWriter writer, SearchFolderTraversalType value)
        {
            SearchFolderTraversalType current = value;
            if (current == ((int)(SearchFolderTraversalType.Shallow)))
            {
                writer.WriteValue("Shallow");
                return;
            }
            else
            {
                if (((int)current) == ((int)(SearchFolderTraversalType.Deep)))
                {
                    writer.WriteValue("Deep");
                    return;
                }
                else
                {
                    // Any other integer throws ArgumentOutOfRangeException rather than falling
                    // back to either name.
                    throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                }
            }
        }
    }
}
