/*
 * Name split into parts, plus FullName and Initials stored separately, so nothing here derives
 * FullName from the other strings.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class CompleteNameType {
        public string Title;
        public string FirstName;
        public string MiddleName;
        public string LastName;
        public string Suffix;
        public string Initials;
        public string FullName;
        public string Nickname;
        public string YomiFirstName;
        public string YomiLastName;
        public CompleteNameType() {
        }
    }
}
