/*
 * Each property group is a single bit from 1 to 16, so groups can be combined with bitwise OR; no
 * member is 0.
 */
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal enum UserConfigurationPropertyType
    {
        Id = 1,
        Dictionary = 2,
        XmlData = 4,
        BinaryData = 8,
        /// <summary>
        /// All is its own bit, 16, not the union 1|2|4|8 = 15 of the other members.
        /// </summary>
        All = 16
    }
}
