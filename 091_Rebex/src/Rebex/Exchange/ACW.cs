using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes folder permission settings. The six permission values are always passed to
    /// ValueWriter.C, and only ViewPrivateItems depends on a Specified flag.
    /// </summary>
    internal class ACW : TPC<UAY>
    {
        public ACW(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static ACW YE(string name, string ns)
        {
            ACW instance = (ACW)VE.T<ACW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ACW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, UAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
            }
            // The order from CreateAssociated to Read is fixed by these calls and defines the
            // element sequence.
            ValueWriter.C(writer, value.property_CreateAssociated, "CreateAssociated", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            ValueWriter.C(writer, value.property_CreateContents, "CreateContents", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            ValueWriter.C(writer, value.property_CreateHierarchy, "CreateHierarchy", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            ValueWriter.C(writer, value.property_Delete, "Delete", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            ValueWriter.C(writer, value.property_Modify, "Modify", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            ValueWriter.C(writer, value.property_Read, "Read", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            // When the flag is unset, ViewPrivateItems is left out completely, not written as
            // false.
            if (value.property_ViewPrivateItemsSpecified)
            {
                ValueWriter.C(writer, value.property_ViewPrivateItems, "ViewPrivateItems", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
