/*
 * Describes a named database object with its query text, comment and display name. HdOverseerOnly
 * starts as false but is nullable.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class DbObject
    {
        public string DbObjName { get; set; }
        public string Query { get; set; }
        public string Comment { get; set; }
        public string DisplayName { get; set; }
        public bool? HdOverseerOnly { get; set; } = false;
    }

}
