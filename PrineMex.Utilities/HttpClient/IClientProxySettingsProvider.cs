namespace PrineMex.Utilities.HttpClient
{
    public interface IClientProxySettingsProvider
    {
        /// <summary>
        /// Null when no proxy is configured.
        /// </summary>
        ClientProxySettings GetClientProxySettings();
    }
}
