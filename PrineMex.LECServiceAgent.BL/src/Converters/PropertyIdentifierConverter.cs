using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.Converters
{
    /// <summary>
    /// Reads the installation's identifiers the cloud keeps (CloudSiteInstallationsManager takes a site installation's
    /// Fqdn from them). They come as a JSON object; no identifiers, or none named fqdn, give no Fqdn.
    /// </summary>
    public static class PropertyIdentifierConverter
    {
        public static string GetPropertyIdentifierFqdn(string propertyIdentifiers)
        {
            if (string.IsNullOrWhiteSpace(propertyIdentifiers))
            {
                return null;
            }
            try
            {
                return (string)JObject.Parse(propertyIdentifiers).GetValue("fqdn", System.StringComparison.OrdinalIgnoreCase);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return null;
            }
        }
    }
}
