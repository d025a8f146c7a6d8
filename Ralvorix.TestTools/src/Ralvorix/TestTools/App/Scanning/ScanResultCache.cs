using System.Collections.Generic;
using PrineMex.BL.Helper;
using PrineMex.BL.HTTP;
using PrineMex.SA;
using PrineMex.SA.AirWatch;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.HttpClient;

namespace Ralvorix.TestTools.App.Scanning
{
    /// <summary>
    /// The window's access to the scans: one ScanManager, made with the agents it scans through, for the window's
    /// lifetime; it hands out the parameter lists (whose values the window edits) and scans with them.
    /// </summary>
    public class ScanResultCache
    {
        private readonly ScanManager _scanManager;

        public ScanResultCache()
        {
            var dateTimeService = new DummyDateTimeService();
            var httpClientFactory = new HttpClientFactory(new ClientProxySettingsProvider());
            _scanManager = new ScanManager(dateTimeService, new IntuneAgent(httpClientFactory, dateTimeService),
                new AirWatchServiceAgent(httpClientFactory), httpClientFactory, new MsCloudServiceHelper());
        }

        public Dictionary<ScanMethod, List<ParameterItem>> GetParameters() => _scanManager.Parameters;

        public ScanResult ScanForData(ScanMethod method) => _scanManager.Scan(method, _scanManager.Parameters[method]);
    }
}
