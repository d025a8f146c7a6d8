namespace PrineMex.Utilities.BaseClasses
{
    public static class ExchangeEnvironmentNameExtensions
    {
        /// <summary>
        /// The Microsoft Graph host of the environment, without version or closing slash: the agents add the versioned
        /// path ("/v1.0/users"), and the token is asked for its "/.default" scope.
        /// </summary>
        public static string GetMsGraphUrl(this ExchangeEnvironmentName exchangeEnvironmentName)
        {
            return exchangeEnvironmentName switch
            {
                _ => "https://graph.microsoft.com"
            };
        }
    }
}
