/*
 * Pairs a Name string with a UserId string.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EmailUserType {
        public string Name;
        public string UserId;
        public EmailUserType() {
        }
    }
}
