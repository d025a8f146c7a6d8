/*
 * Wraps a string array, which stays null until assigned.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ArrayOfStringsType {
        public string[] Strings;
        public ArrayOfStringsType() {
        }
    }
}
