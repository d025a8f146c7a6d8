/*
 * Read-only client settings: relay URL, relay-only flag and interval limit in minutes.
 */
namespace Ralvorix.Echo.Server.Domain
{
	public interface IAppSettingsClient
	{
		long IntervalLimitInMinutes
		{
			get;
		}

		string RelayUrl
		{
			get;
		}

		bool RelayOnly
		{
			get;
		}
	}
}
