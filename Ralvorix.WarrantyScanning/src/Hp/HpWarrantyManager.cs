/*
 * Runs the HP warranty lookup synchronously: each public entry point hands an async step to Drive,
 * which blocks on it and turns thrown exceptions into a WarrantyApiResult plus a callback message.
 * The lookup gets an access token (reused from a one-slot cache for the same credentials within 29
 * minutes), builds the JSON job from assets with serial numbers, sends it, waits for the job
 * through the API client, downloads and parses the output, and maps warranties back to asset ids
 * by serial. One result object is threaded through every step, collecting the request count, sent
 * asset ids, warranties, error message and incomplete flag. The cached token is the only state
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using Ralvorix.WarrantyScanning.Interfaces;
using PrineMex.Utilities;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ralvorix.WarrantyScanning.Hp
{
    public class HpWarrantyManager : IHpWarrantyManager
    {
        private readonly IDateTimeService _dateTimeService;
        private readonly IHpWarrantyApiClient _hpWarrantyApiClient;
        /// <summary>
        /// Shared by every call on this instance. It is set after a successful authentication and
        /// replaced when other credentials authenticate. It is cleared by a failed authentication,
        /// an empty request key, or Drive.
        /// </summary>
        private TokenInfo? tokenInfo;

        # region Constructors

        /// <summary>
        /// Both dependencies are required; a null one fails construction with
        /// ArgumentNullException.
        /// </summary>
        public HpWarrantyManager(IDateTimeService dateTimeService, IHpWarrantyApiClient hpWarrantyApiClient)
        {
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            _hpWarrantyApiClient = hpWarrantyApiClient ?? throw new ArgumentNullException("hpWarrantyApiClient");
        }

        /// <summary>
        /// Exceptions thrown during the lookup are caught by Drive and reported through the
        /// returned result and callback rather than thrown to the caller.
        /// </summary>
        public WarrantyApiResult GetWarrantyHp(IEnumerable<HpWarrantyDeviceData> assets, string apiKey, string apiSecret, Action<string, Exception?> callback)
        {
            return Drive(result => GetWarrantyHp(result, assets, apiKey, apiSecret, callback), callback);
        }

        /// <summary>
        /// Success leaves ErrorMessage unset and only sends a callback message.
        /// </summary>
        public WarrantyApiResult ValidateCredentials(string apiKey, string apiSecret, Action<string, Exception?> callback)
        {
            return Drive(result => ValidateCredentials(result, apiKey, apiSecret, callback), callback);
        }

        # endregion

        # region API Methods

        // Runs an operation and normalizes any failure into the WarrantyApiResult.
        // An incomplete failure keeps the cached token; any other failure drops it.
        private WarrantyApiResult Drive(Func<WarrantyApiResult, Task> operation, Action<string, Exception?> callback)
        {
            var result = new WarrantyApiResult();
            try
            {
                // GetAwaiter().GetResult() blocks the calling thread and rethrows the task's
                // exception unwrapped, so the catch clauses below see a ScrapingException directly
                // rather than an AggregateException.
                operation(result).GetAwaiter().GetResult();
            }
            catch (ScrapingException ex)
            {
                // The exception's own message is reported unchanged, and its Incomplete flag is
                // copied, so a job that may still finish stays marked as such.
                result.ErrorMessage = ex.Message;
                result.Incomplete = ex.Incomplete;
                callback(ex.Message, ex);
                if (!ex.Incomplete)
                {
                    tokenInfo = null;
                }
            }
            catch (Exception ex)
            {
                // Any other exception gets a generic message; callback still receives the
                // exception itself.
                result.ErrorMessage = "An unexpected error occurred while syncing with HP.";
                callback(result.ErrorMessage, ex);
                tokenInfo = null;
            }
            return result;
        }

        /// <summary>
        /// A still-valid cached token for the same credentials counts as validated without
        /// contacting HP, so success here need not mean a fresh authentication.
        /// </summary>
        private async Task ValidateCredentials(WarrantyApiResult result, string apiKey, string apiSecret, Action<string, Exception?> callback)
        {
            if (string.IsNullOrEmpty(apiKey) || string.IsNullOrEmpty(apiSecret))
            {
                result.ErrorMessage = "Enter api key and api secret to retrieve warranties.";
                callback(result.ErrorMessage, null);
            }
            else
            {
                var accessToken = await GetHpAccessToken(result, _hpWarrantyApiClient, apiKey, apiSecret, callback);

                // GetHpAccessToken returns an empty string on failed authentication and has
                // already reported that through callback, so only the result message is set here.
                if (string.IsNullOrEmpty(accessToken))
                {
                    result.ErrorMessage = "Error while retrieving HP access token.";
                }
                else
                {
                    callback("HP credentials validated.", null);
                }
            }
        }

        /// <summary>
        /// Does nothing when assets is empty, leaving the result untouched. assets is enumerated
        /// several times (Any, All, Build, the requestKeys query and the merge), so it must yield
        /// the same items each time.
        /// </summary>
        private async Task GetWarrantyHp(WarrantyApiResult result, IEnumerable<HpWarrantyDeviceData> assets, string apiKey, string apiSecret, Action<string, Exception?> callback)
        {
            if (assets.Any())
            {
                // A null Sku is treated as empty, as the request builder does; the check is skipped
                // only when every asset is marked not
                // applicable.
                if (assets.All(asset => (asset.Sku ?? string.Empty).Contains("Not Applicable", StringComparison.InvariantCultureIgnoreCase)))
                {
                    result.ErrorMessage = "No HP assets with a valid SKU. Please enter a valid HP product number.";
                    callback(result.ErrorMessage, null);
                }
                else if (string.IsNullOrEmpty(apiKey) || string.IsNullOrEmpty(apiSecret))
                {
                    result.ErrorMessage = "Enter api key and api secret to retrieve warranties.";
                    callback(result.ErrorMessage, null);
                }
                else
                {
                    var accessToken = await GetHpAccessToken(result, _hpWarrantyApiClient, apiKey, apiSecret, callback);

                    if (string.IsNullOrEmpty(accessToken))
                    {
                        result.ErrorMessage = "Error while retrieving HP access token.";
                    }
                    else
                    {
                        // Build runs only after a token exists, so an asset list with no usable
                        // serials still costs an authentication before the empty check below.
                        var (includedCount, skippedCount, requestsJson) = HpWarrantyJobRequestBuilder.Build(assets);
                        if (skippedCount > 0)
                        {
                            callback($"{skippedCount} HP asset{(skippedCount > 1 ? "s" : string.Empty)} skipped - no serial number.", null);
                        }
                        if (includedCount == 0)
                        {
                            result.ErrorMessage = "No HP assets with a serial number, nothing to check.";
                            callback(result.ErrorMessage, null);
                        }
                        else
                        {
                            callback($"Sending {includedCount} product{(includedCount > 1 ? "s" : string.Empty)} to HP for lookup.", null);
                            // RequestsDone counts HP calls: one for authentication when the token
                            // was not cached, this one for the send, one each time DidJobFinish
                            // invokes its action, and one once the job is done. For example, a
                            // cached token and two action calls give 4.
                            result.RequestsDone++;

                            // The query is lazy and runs only inside UnionWith. It selects the
                            // same assets Build kept, because both reject null, empty and
                            // whitespace-only serials.
                            var requestKeys = assets.Where(asset => !string.IsNullOrWhiteSpace(asset.Serialnumber)).Select(asset => asset.AssetId);
                            string requestKey;
                            try
                            {
                                // Exceptions for which ReachedTheManufacturer is false, such as a
                                // rate limit or a failed connection, pass by the filter below and
                                // leave SentAssetIds unchanged.
                                requestKey = await _hpWarrantyApiClient.SendDeviceInfo(requestsJson, accessToken, callback);
                            }
                            catch (Exception ex) when (WarrantyApiFailure.ReachedTheManufacturer(ex))
                            {
                                // The request may have reached HP, so these assets count as sent.
                                result.SentAssetIds.UnionWith(requestKeys);
                                // A bare throw keeps the original exception for Drive, which then
                                // sets the message and decides about the cached token.
                                throw;
                            }
                            // Reached on every normal return from the send, including one with an
                            // empty request key.
                            result.SentAssetIds.UnionWith(requestKeys);

                            if (string.IsNullOrEmpty(requestKey))
                            {
                                callback("Error while starting the HP lookup output service.", null);
                                // The token is dropped without throwing and Incomplete stays
                                // false, so this counts as an outright failure.
                                tokenInfo = null;
                                result.ErrorMessage = "HP accepted the request, but Scrapper.SendRequestDetails didn't put the resulting requestKey on the landing page - cannot start output service.";
                            }
                            else
                            {
                                // DidJobFinish does the waiting; false means it stopped before HP
                                // reported the job done.
                                var doneWarrantyResults = await _hpWarrantyApiClient.DidJobFinish(
                                    accessToken,
                                    requestKey,
                                    () =>
                                    {
                                        result.RequestsDone++;
                                    },
                                    callback
                                );
                                if (!doneWarrantyResults)
                                {
                                    result.ErrorMessage = "Timeout while waiting for HP's output service to finish.";
                                    // Marked incomplete with the token kept, because the job
                                    // exists at HP and its output may turn up later.
                                    result.Incomplete = true;
                                }
                                else
                                {
                                    result.RequestsDone++;

                                    var resultJson = await _hpWarrantyApiClient.GetWarrantyData(accessToken, requestKey, callback);
                                    if (string.IsNullOrEmpty(resultJson))
                                    {
                                        result.ErrorMessage = "HP finished the output but didn't leave a downloadable result - the data may still show up on HP's side later.";
                                        result.Incomplete = true;
                                        callback(result.ErrorMessage, null);
                                    }
                                    else
                                    {
                                        callback("Processing warranty records.", null);
                                        var warranties = _hpWarrantyApiClient.ParseWarrantyData(resultJson, callback);
                                        // Example: 1 gives '1 warranty record found', while 0 or 2
                                        // give 'records'.
                                        callback($"{warranties.Count} warranty record{(warranties.Count == 1 ? string.Empty : "s")} found.", null);
                                        // Writes into result.Warranties in place.
                                        MergeWarrantiesByAssetId(warranties, assets, result.Warranties);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps HP's warranty records - keyed by serial number - back onto the requesting assets.
        /// </summary>
        private static void MergeWarrantiesByAssetId(Dictionary<string, List<Warranty>> warrantiesBySerial, IEnumerable<HpWarrantyDeviceData> assets, Dictionary<int, List<Warranty>> warrantyResultDictionary)
        {
            // Rebuild the dictionary with a case-insensitive comparer for serial numbers.
            var warrantiesBySerialCaseInsensitive = new Dictionary<string, List<Warranty>>(StringComparer.InvariantCultureIgnoreCase);
            // Keys that differ only by case collapse into one entry, and the one enumerated later
            // wins.
            foreach (var kv in warrantiesBySerial)
            {
                warrantiesBySerialCaseInsensitive[kv.Key] = kv.Value;
            }
            foreach (var asset in assets)
            {
                // Trimmed as in Build, so an asset serial ' ab12 ' matches a record keyed 'AB12'.
                var serialNo = asset.Serialnumber?.Trim();
                // An asset id already present is never overwritten, so with duplicate ids the
                // first matching asset wins. Assets sharing a serial all receive the same list
                // instance.
                if (!string.IsNullOrEmpty(serialNo)
                    && !warrantyResultDictionary.ContainsKey(asset.AssetId)
                    && warrantiesBySerialCaseInsensitive.TryGetValue(serialNo, out var warranty))
                {
                    warrantyResultDictionary.Add(asset.AssetId, warranty);
                }
            }
        }

        /// <summary>
        /// Caches the token for 29 minutes per credential set.
        /// </summary>
        private async Task<string?> GetHpAccessToken(
            WarrantyApiResult result,
            IHpWarrantyApiClient hpWarrantyApiClient,
            string apiKey,
            string apiSecret,
            Action<string, Exception?> callback)
        {
            // Both apiKey and apiSecret feed the cache key. The cached token is reused only when
            // that key matches and its expiry is still after the current UTC time.
            var cacheKey = CredentialHash.Compute(apiKey, apiSecret);
            // Example: a token fetched at 10:00 UTC expires at 10:29 and is reused at 10:28:59,
            // but a call at exactly 10:29 authenticates again because the comparison is strict.
            if (tokenInfo != null && tokenInfo.IsTokenKeyForThisCredentialSet(cacheKey)
                && tokenInfo.ExpiryTime > _dateTimeService.GetUtcDateTime())
            {
                return tokenInfo.Token;
            }
            // Counted only when HP is actually contacted; cache hits add nothing.
            result.RequestsDone++;

            var token = await hpWarrantyApiClient.Authenticate(apiKey, apiSecret, callback);
            if (string.IsNullOrEmpty(token))
            {
                callback("HP authentication failed.", null);
                // Clearing here also evicts a token cached for other credentials.
                tokenInfo = null;
                // Returns empty rather than null; both callers test with IsNullOrEmpty, so the two
                // are treated alike.
                return string.Empty;
            }
            else
            {
                // Expiry is measured from when authentication returned, not from when it was
                // requested.
                tokenInfo = new TokenInfo(token, _dateTimeService.GetUtcDateTime().AddMinutes(29), cacheKey);
                return token;
            }
        }

        #region TokenInfo Class

        // Single-entry token cache.
        private sealed class TokenInfo
        {
            private readonly string _tokenKeyForCredentialSet;
            private readonly string _token;
            private readonly DateTime _expiryTime;

            /// <summary>
            /// Immutable once built; a refresh or a new credential set replaces the whole object.
            /// </summary>
            public TokenInfo(string token, DateTime expiryTime, string tokenKeyForCredentialSet)
            {
                _token = token;
                _expiryTime = expiryTime;
                _tokenKeyForCredentialSet = tokenKeyForCredentialSet;
            }

            public string Token => _token;

            public DateTime ExpiryTime => _expiryTime;

            public bool IsTokenKeyForThisCredentialSet(string tokenKeyForCredentialSet)
            {
                // Plain ordinal string equality on the cache keys.
                return _tokenKeyForCredentialSet == tokenKeyForCredentialSet;
            }
        }

        #endregion

        # endregion
    }
}
