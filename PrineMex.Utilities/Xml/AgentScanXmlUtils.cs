using System.Xml.Linq;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Reads an agent scan's header (as PushScanning.ProcessScanXml reads it): the elements under the root, each
    /// holding its value in a "value" attribute.
    /// </summary>
    public static class AgentScanXmlUtils
    {
        /// <summary>
        /// The scan's ComputerUnique (XmlTags.ComputerUnique), still XML-name-encoded as the agent wrote it; null when
        /// the scan has none.
        /// </summary>
        public static string GetComputerUniqueFromXml(string scanXml)
        {
            return (string)XDocument.Parse(scanXml).Root?.Elements()
                .FirstOrDefault(element => string.Equals(element.Name.LocalName, "ComputerUnique", StringComparison.OrdinalIgnoreCase))
                ?.Attribute("value");
        }
    }
}
