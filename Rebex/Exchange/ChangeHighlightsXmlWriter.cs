using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a calendar change record: each changed-flag and its matching value are optional, and
    /// Location is the only field written without a Specified check.
    /// </summary>
    internal class ChangeHighlightsXmlWriter : XmlObjectWriter<ChangeHighlights>
    {
        public ChangeHighlightsXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Returns the writer cached under ns + "/" + name, creating and registering one on the
        /// first request. Later calls with the same pair reuse that instance.
        /// </summary>
        public static ChangeHighlightsXmlWriter GetWriter(string name, string ns)
        {
            ChangeHighlightsXmlWriter instance = XmlWriterCache.Find<ChangeHighlightsXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ChangeHighlightsXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// When ElementName is null, no wrapping element is written and the fields land directly
        /// inside whatever element the caller has open. Derived writers rely on this to emit base
        /// fields inline.
        /// </summary>
        public override void Write(XmlWriter writer, ChangeHighlights value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A Specified flag of false leaves the element out entirely, so an unset bool is not
            // sent as false.
            if (value.property_HasLocationChangedSpecified)
            {
                ValueWriter.Write(writer, value.property_HasLocationChanged, "HasLocationChanged", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // No Specified check here, so ValueWriter.C receives Location whether or not it is
            // null.
            ValueWriter.Write(writer, value.property_Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.property_HasStartTimeChangedSpecified)
            {
                ValueWriter.Write(writer, value.property_HasStartTimeChanged, "HasStartTimeChanged", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.property_StartSpecified)
            {
                ValueWriter.Write(writer, value.property_Start, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.property_HasEndTimeChangedSpecified)
            {
                ValueWriter.Write(writer, value.property_HasEndTimeChanged, "HasEndTimeChanged", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.property_EndSpecified)
            {
                ValueWriter.Write(writer, value.property_End, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Must mirror the opening check above, or the start and end elements fall out of
            // balance.
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
