/*
 * Fetches the list of service regions from a global sites URL, caches it in memory, and picks the
 * region that matches the cached cloud configuration. GetConfig and GetMainRegion both read
 * through GetRegions, which loads under a lock so only one thread downloads at a time. A failed
 * download is logged, returns an empty list and records its time, and no new request is made until
 * the configured cooldown has passed. Once a non-empty list is loaded it is reused for the life of
 * the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using IHttpClientFactory = PrineMex.Utilities.HttpClient.IHttpClientFactory;
using System.Text.Json;
using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Extensions;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.LECServiceAgent.BL.Managers
{
    public class MultiregionManager : IMultiregionManager
    {
        private readonly IScanConfig _scanConfig;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Null before the first load and empty after a failed load; either state lets a later call
        /// try to load again.
        /// </summary>
        private IEnumerable<MultiregionConfig> _regions;

        private readonly object _lock = new object();
        /// <summary>
        /// Set when a load fails and cleared when one succeeds.
        /// </summary>
        private DateTime? _lastfailedAttempt;

        public MultiregionManager(IScanConfig scanConfig, IHttpClientFactory httpClientFactory, IDateTimeService dateTimeService)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException("httpClientFactory");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        }

        public MultiregionConfig GetConfig()
        {
            // Without a cached cloud configuration no region can be matched, so the method returns
            // null.
            var cloudConfig = _scanConfig.CloudConfigurationCache.CreateCloudConfigFromCache();

            if (cloudConfig != null)
            {
                // When no region matches, the entry marked as main is returned, or null if there
                // is none.
                return GetRegions().FirstOrDefault(r => r.Region == cloudConfig.Region, GetMainRegion());
            }

            return null;
        }

        public MultiregionConfig GetMainRegion()
        {
            return GetRegions().FirstOrDefault(r => r.IsMain);
        }

        public IEnumerable<MultiregionConfig> GetRegions()
        {
            lock (_lock)
            {
                // Only a non-empty list is reused, so an empty list from a failure or from the
                // server is fetched again later.
                if (_regions != null && _regions.Any())
                {
                    return _regions;
                }

                // Example: with a 5-minute cooldown and a failure at 10:00, a call at 10:03
                // returns the empty list without a request, and a call at 10:05 tries again.
                if (IsInCooldownPeriod())
                {
                    return _regions ?? Enumerable.Empty<MultiregionConfig>();
                }

                _regions = LoadRegions();
                return _regions;
            }
        }

        private IEnumerable<MultiregionConfig> LoadRegions()
        {
            try
            {
                // Waits for the async call while holding the lock, so other callers block until it
                // finishes.
                var result = GetRegionsAsync().GetAwaiter().GetResult();
                _lastfailedAttempt = null;
                return result;
            }
            catch (Exception exception)
            {
                _lastfailedAttempt = _dateTimeService.GetUtcDateTime();
                LoggerExtensions.Log("failed to retireve multiregion information", exception, LogLevel.Error, LogSection.Lec, false);
                return new List<MultiregionConfig>();
            }
        }

        private bool IsInCooldownPeriod()
        {
            if (!_lastfailedAttempt.HasValue)
                return false;

            var cooldown = TimeSpan.FromMinutes(LecSettings.LecMultiregionConfigCooldownInMinutes);
            return (_dateTimeService.GetUtcDateTime() - _lastfailedAttempt.Value) < cooldown;
        }

        private async Task<IEnumerable<MultiregionConfig>> GetRegionsAsync()
        {
            // A request that runs past 30 seconds throws, and LoadRegions handles that as a failed
            // load.
            using (var httpClient = _httpClientFactory.CreateClient().SetTimeOut(TimeSpan.FromSeconds(30)))
            {
                var response = await httpClient.GetAsync(LecSettings.GlobalSitesUrl);

                using (response)
                {
                    // The body is read before the status check so an error response's text can be
                    // put into the ApiException.
                    var content = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        var options = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = true
                        };

                        return JsonSerializer.Deserialize<IEnumerable<MultiregionConfig>>(content, options);
                    }
                    else
                    {
                        throw new ApiException(content);
                    }
                }
            }
        }
    }
}
