/*
 * Decides whether MAC addresses are blacklisted by delegating to a lookup filter. That filter is
 * seeded in the constructor with the regex patterns from the blacklist cache. The patterns are
 * read once, so later changes to the cache do not reach an existing instance. As a filter, it maps
 * a blacklisted address to null and passes any other address through.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.Logging;
using System.Linq;
using Lookups = Ralvorix.Lookups;


namespace PrineMex.BL.DatabaseCache
{
	[System.CLSCompliant(false)]
	public class MacAddressBlackListFilter : IMacAddressBlackListFilter, IFilter<string>
	{
		private readonly ILogger _logger;
		private readonly Lookups.MacBlackList.IMacAddressBlackListFilter _macBlackListLogic;

		public MacAddressBlackListFilter(ILogger logger, ITsysMacBlacklistCache macBlacklist)
		{
			_logger = logger;
			// The inner filter gets a no-op logger; matches are logged at debug level through
			// _logger in IsMatch instead.
			_macBlackListLogic = new Lookups.MacBlackList.MacAddressBlackListFilter(Microsoft.Extensions.Logging.Abstractions.NullLogger<Lookups.MacBlackList.MacAddressBlackListFilter>.Instance);
			_macBlackListLogic.AddCustomPatterns(macBlacklist.GetData().Select(item => item.Regex));
		}

		public bool IsMatch(System.Collections.Generic.List<string> macAddresses)
		{
			//Use LINQ any for short circuit
			return macAddresses.Any(this.IsMatch);
		}

		public bool IsMatch(string mac)
		{
			var isMatch = _macBlackListLogic.IsMatch(mac);
			if (isMatch)
			{
				_logger.Log(LogLevel.Debug, "Found MAC on blacklist, filtering: " + mac, null);
			}
			return isMatch;
		}

		public string Filter(string macAddress)
		{
			return IsMatch(macAddress) ? null : macAddress;
		}
	}
}
