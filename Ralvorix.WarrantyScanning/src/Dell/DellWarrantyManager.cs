using PrineMex.Utilities;
using Ralvorix.WarrantyScanning.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralvorix.WarrantyScanning.Dell
{
    public partial class DellWarrantyManager : IDellWarrantyManager
    {
        /// <summary>
        /// Tracks an OAuth token per (api key + api secret) pair, alongside the point in time at
        /// which it expires (one minute before the self-reported expiry). The key is simply the
        /// concatenation "apiKey" + "apiSecret".
        /// </summary>
        private sealed partial class TokenCacheEntry
        {
            /// <summary>
            /// The token and its expiry are fixed at construction. A refresh always replaces the
            /// whole entry rather than changing it.
            /// </summary>
            private readonly string _accessToken;
            private readonly DateTime _accessTokenExpiry;

          public TokenCacheEntry(string accessToken, DateTime accessTokenExpiry)
            {
                _accessToken = accessToken;
                _accessTokenExpiry = accessTokenExpiry;
            }
        }

        private readonly IDateTimeService _dateTimeService;
      
        private readonly IDellWarrantyApiClient _dellWarrantyApiClient;

        /// <summary>
        /// This cache is shared by every call on this instance. An entry is only ever replaced as a
        /// whole or removed.
        /// </summary>
        private readonly ConcurrentDictionary<string, TokenCacheEntry> _tokenCache = new ConcurrentDictionary<string, TokenCacheEntry>();

        public DellWarrantyManager(IDateTimeService dateTimeService, IDellWarrantyApiClient dellWarrantyApiClient)
        {
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _dellWarrantyApiClient = dellWarrantyApiClient ?? throw new ArgumentNullException(nameof(dellWarrantyApiClient));
        }

        public WarrantyApiResult GetWarrantyDell(IEnumerable<DellWarrantyDeviceData> assets, string apiKey, string apiSecret, Action<string, Exception> callback)
        {
            // The async work runs inside the shared shell below, so its exceptions become an
            // ErrorMessage on the result instead of reaching the caller.
            return GetWarrantyDell(async result => await GetWarrantyDellAsync(result, assets, apiKey, apiSecret, callback), apiKey, apiSecret, callback);
        }

        public WarrantyApiResult ValidateCredentials(string apiKey, string apiSecret, Action<string, Exception> callback)
        {
            return GetWarrantyDell(async result => await ValidateCredentialsAsync(result, apiKey, apiSecret, callback), apiKey, apiSecret, callback);
        }

        public WarrantyApiResult ValidateRalvorixCredentials(Action<string, Exception> callback)
        {
            // This takes the same path as caller-supplied credentials, so the Ralvorix token is
            // cached under its own key alongside the others.
            return ValidateCredentials(CredentiazaldeLia.GetRalvorixClientId(), CredentiazaldeLia.GetRalvorixClientSecret(), callback);
        }

        /// <summary>
        /// Shared exception translation + logging shell for the synchronous wrappers. A
        /// <see cref="ScrapingException"/> that is not Incomplete, or any other exception, drops the
        /// cached access token so the next run fetches a fresh one.
        /// </summary>
        private WarrantyApiResult GetWarrantyDell(Func<WarrantyApiResult, Task> operation, string apiKey, string apiSecret, Action<string, Exception> callback)
        {
            WarrantyApiResult apiResult = new WarrantyApiResult();

            try
            {
                // This blocks until the operation finishes. GetAwaiter().GetResult() rethrows the
                // original exception rather than an AggregateException, which is why the typed
                // ScrapingException catch can match.
                operation(apiResult).GetAwaiter().GetResult();
            }
            catch (ScrapingException ex)
            {
                apiResult.ErrorMessage = ex.Message;
                apiResult.Incomplete = ex.Incomplete;
                callback(ex.Message, ex);

                // An Incomplete failure keeps the token so a later run can reuse it. Any other
                // failure forces re-authentication.
                if (!ex.Incomplete)
                {
                    InvalidateAccessToken(apiKey, apiSecret);
                }
            }
            catch (Exception ex)
            {
                // The caller sees only a generic message. The real exception still goes to the
                // callback.
                apiResult.ErrorMessage = "Error while retrieving and/or processing warranty data";
                callback(apiResult.ErrorMessage, ex);
                InvalidateAccessToken(apiKey, apiSecret);
            }

            return apiResult;
        }

        public WarrantyApiResult GetWarrantyDellWithRalvorixCredentials(IEnumerable<DellWarrantyDeviceData> assets, Action<string, Exception> callback)
        {
            return GetWarrantyDell(assets, CredentiazaldeLia.GetRalvorixClientId(), CredentiazaldeLia.GetRalvorixClientSecret(), callback);
        }

        private async Task ValidateCredentialsAsync(WarrantyApiResult apiResult, string apiKey, string apiSecret, Action<string, Exception> callback)
        {
            // Empty credentials return before any token request, so RequestsDone stays 0.
            if (string.IsNullOrEmpty(apiKey) || string.IsNullOrEmpty(apiSecret))
            {
                apiResult.ErrorMessage = "Please enter a valid API key and secret";
                callback(apiResult.ErrorMessage, null);
                return;
            }

            // A cached, unexpired token counts as valid without contacting the API.
            string accessToken = await GetAccessTokenForRequestAsync(apiResult, apiKey, apiSecret, callback);

            if (string.IsNullOrEmpty(accessToken))
            {
                apiResult.ErrorMessage = "Invalid Dell API key or secret";
                callback(apiResult.ErrorMessage, null);
                return;
            }

            callback("Authentication successful", null);
            return;
        }

        private async Task GetWarrantyDellAsync(WarrantyApiResult apiResult, IEnumerable<DellWarrantyDeviceData> assets, string apiKey, string apiSecret, Action<string, Exception> callback)
        {
            // A null input is treated as empty. The list is built once because the builder, the
            // marking step and the saving step each iterate it again.
            List<DellWarrantyDeviceData> worklist = assets?.ToList() ?? new List<DellWarrantyDeviceData>();

            // Nothing to look up means no error, no callback and no request.
            if (worklist.Count == 0)
            {
                return;
            }

            if (string.IsNullOrEmpty(apiKey) || string.IsNullOrEmpty(apiSecret))
            {
                apiResult.ErrorMessage = "Please enter a valid API key and secret";
                callback(apiResult.ErrorMessage, null);
                return;
            }

            (List<string> serviceTags, int tagCount) = DellWarrantyRequestBuilder.Build(worklist);

            if (tagCount > 0)
            {
                callback($"Found {tagCount} Dell asset{(tagCount > 1 ? "s" : string.Empty)} with no service tag assigned. Skipping warranty lookup…", null);
            }

            if (serviceTags.Count == 0)
            {
                apiResult.ErrorMessage = "None of the pending Dell assets has a service tag assigned";
                callback(apiResult.ErrorMessage, null);
                return;
            }

            // The token is fetched only after confirming there is at least one tag to send, so no
            // authentication request is spent on an empty run.
            string accessToken = await GetAccessTokenForRequestAsync(apiResult, apiKey, apiSecret, callback);

            callback($"Requesting warranty data for {serviceTags.Count} Dell unique asset{(serviceTags.Count > 1 ? "s" : string.Empty)}…", null);

            // Keys are compared case-insensitively, the same way the builder deduplicates tags.
            Dictionary<string, List<Warranty>> allWarrantiesPerServiceTag = new Dictionary<string, List<Warranty>>(StringComparer.InvariantCultureIgnoreCase);

            // Batch size comes from the client. For example, 250 unique tags with a maximum of 100
            // give 3 requests: RequestsDone goes up by 3, plus 1 if a token had to be fetched.
            foreach (IEnumerable<string> attempt in Utils.Chunk(serviceTags, _dellWarrantyApiClient.MaxServiceTagsPerRequest))
            {
                List<string> attemptedServiceTags = attempt.ToList();
                // The request is counted before the call, so a failing request is counted too.
                apiResult.RequestsDone++;
                Dictionary<string, List<Warranty>> chunkWarrantiesPerTag;

                try
                {
                    // Exceptions for which ReachedTheManufacturer is false leave this batch's
                    // assets unmarked and propagate directly.
                    chunkWarrantiesPerTag = await _dellWarrantyApiClient.GetWarranties(accessToken, attemptedServiceTags, callback);
                }
                catch (Exception ex) when (WarrantyApiFailure.ReachedTheManufacturer(ex))
                {
                    // The API was genuinely reached for this batch, so its assets are recorded as
                    // sent before the failure bubbles up.
                    MarkAttemptedServiceTagsAsDone(attemptedServiceTags, worklist, apiResult.SentAssetIds);
                    throw;
                }

                // The API has now been given its say for this batch, whether or not `chunkWarrantiesPerTag`
                // contains anything for every (or any) of the serial numbers - either way those assets have
                // been checked and no longer count as pending for this run.
                MarkAttemptedServiceTagsAsDone(attemptedServiceTags, worklist, apiResult.SentAssetIds);

                foreach (KeyValuePair<string, List<Warranty>> chunkEntry in chunkWarrantiesPerTag)
                {
                    // Tags are unique across batches, so a key is overwritten here only if the API
                    // returns a key that was already returned.
                    allWarrantiesPerServiceTag[chunkEntry.Key] = chunkEntry.Value;
                }

                // Saving after every batch means that if a later batch throws, the warranties from
                // batches that completed are already on apiResult.
                SaveWarranties(allWarrantiesPerServiceTag, worklist, apiResult.Warranties);
            }

            callback($"Warranty acquired for {apiResult.Warranties.Count} Dell asset{(apiResult.Warranties.Count == 1 ? string.Empty : "s")}…", null);
        }

        /// <summary>
        /// Records the asset id of every asset whose serial number was part of an API call.
        /// </summary>
        private static void MarkAttemptedServiceTagsAsDone(IEnumerable<string> attemptedServiceTags, IEnumerable<DellWarrantyDeviceData> worklist, HashSet<int> sentAssetIds)
        {
            // Serials are trimmed and compared case-insensitively, so " abc1 " matches the tag
            // "ABC1". Every asset sharing that serial gets marked, not just the first.
            HashSet<string> attemptedSet = new HashSet<string>(attemptedServiceTags, StringComparer.InvariantCultureIgnoreCase);

            foreach (DellWarrantyDeviceData asset in worklist)
            {
                string serial = asset.Serialnumber?.Trim();

                if (!string.IsNullOrEmpty(serial) && attemptedSet.Contains(serial))
                {
                    sentAssetIds.Add(asset.AssetId);
                }
            }
        }

        /// <summary>
        /// Joins the service-tag keyed warranties returned for this run back onto the individual
        /// assets that were part of the call.
        /// </summary>
        private static void SaveWarranties(Dictionary<string, List<Warranty>> warrantiesPerServiceTag, IEnumerable<DellWarrantyDeviceData> worklist, Dictionary<int, List<Warranty>> warrantiesPerAssetId)
        {
            foreach (DellWarrantyDeviceData asset in worklist)
            {
                string serial = asset.Serialnumber?.Trim();

                // Assets already holding warranties are skipped. Assets with the same serial each
                // get the same list instance, not a copy.
                if (!string.IsNullOrEmpty(serial) && !warrantiesPerAssetId.ContainsKey(asset.AssetId) && warrantiesPerServiceTag.TryGetValue(serial, out List<Warranty> warranty))
                {
                    warrantiesPerAssetId.Add(asset.AssetId, warranty);
                }
            }
        }

        private async Task<string> GetAccessTokenForRequestAsync(WarrantyApiResult apiResult, string apiKey, string apiSecret, Action<string, Exception> callback)
        {
            string tokenCacheKey = apiKey + apiSecret;

            // The expiry was stored in UTC, so it is compared against UTC now.
            if (_tokenCache.TryGetValue(tokenCacheKey, out TokenCacheEntry cachedToken) && cachedToken.AccessTokenExpiry > _dateTimeService.GetUtcDateTime())
            {
                return cachedToken.AccessToken;
            }

            // This counts as a request even when Authenticate throws.
            apiResult.RequestsDone++;
            var (accessToken, expiresInSeconds) = await _dellWarrantyApiClient.Authenticate(apiKey, apiSecret, callback);

            // The expiry is pulled back 60 s. For example, expiresIn 3600 gives 3540 s from now.
            // An expiresIn of 60 or less is already expired, so the next call authenticates again.
            DateTime accessTokenExpiry = _dateTimeService.GetUtcDateTime().AddSeconds(expiresInSeconds - 60);
            _tokenCache[tokenCacheKey] = new TokenCacheEntry(accessToken, accessTokenExpiry);
            return accessToken;
        }

        /// <summary>
        /// Drops the cached access token for the given credentials, so the next request fetches a
        /// fresh one. Keyed by the same api key + api secret concatenation as
        /// <see cref="GetAccessTokenForRequestAsync"/>.
        /// </summary>
        private void InvalidateAccessToken(string apiKey, string apiSecret)
        {
            // The paths shown never fetch a token with an empty key, so there is nothing to drop.
            if (string.IsNullOrEmpty(apiKey))
            {
                return;
            }

            string tokenCacheKey = apiKey + apiSecret;
            _tokenCache.TryRemove(tokenCacheKey, out _);
        }
    }
}
