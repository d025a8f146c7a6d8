/*
 * Supplies the client settings: a fixed 15-minute scan interval, relay-only mode off, and a relay
 * URL from app settings with a built-in default.
 */
using Ralvorix.Echo.Server.Domain;

namespace Ralvorix.Echo.Client.WindowsService
{
    public class AppSettingsClient : IAppSettingsClient
    {
        public long IntervalLimitInMinutes => 15;
        public string RelayUrl => System.Configuration.ConfigurationManager.AppSettings["RelayUrl"] ?? "https://relay.example/EchoService.svc";
        public bool RelayOnly => false;
    }
}
