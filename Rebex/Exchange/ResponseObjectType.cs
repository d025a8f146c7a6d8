/*
 * Abstract response object adding an ObjectName string to ResponseObjectCoreType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class ResponseObjectType : Rebex.Exchange.ResponseObjectCoreType {
        public string ObjectName;
        protected ResponseObjectType() {
        }
    }
}
