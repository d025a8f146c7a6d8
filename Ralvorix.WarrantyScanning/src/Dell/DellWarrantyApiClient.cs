/*
 * Talks to the Dell warranty API in two calls and turns the answer into the shared Warranty model.
 * Authenticate posts a client-credentials form and returns the access token with Dell's validity
 * period. GetWarranties sends that token as a Bearer header to fetch entitlements for up to 100
 * service tags, then hands the JSON to ParseWarranties. Each method waits for the configured delay
 * before its request. Failures that are not already ScrapingException are reported to the callback
 * and rethrown as the exception built by WarrantyApiFailure.Transport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PrineMex.Logging;
using PrineMex.Utilities.HttpClient;
using Ralvorix.WarrantyScanning;
using Ralvorix.WarrantyScanning.Interfaces;
using Newtonsoft.Json;

namespace Ralvorix.WarrantyScanning.Dell
{
    /// <summary>
    /// Client for the Dell warranty API.
    ///
    /// Two-step flow:
    ///   1. OAuth2 client-credentials grant to obtain an access token.
    ///   2. A request for the asset entitlements of a batch of service tags.
    ///
    /// The flat per-entitlement response is grouped by service tag into the shared Warranty model.
    /// </summary>
    public class DellWarrantyApiClient : IDellWarrantyApiClient
    {
        public const string BaseUrl = "https://apigtwb2c.us.dell.com/";

        private readonly IHttpClientFactory httpClientFactory;
        private readonly int delayBetweenCallsInMilliseconds;
        /// <summary>
        /// One static lookup shared by all instances, used to convert each record's country code to
        /// an ISO two-letter code.
        /// </summary>
        private static readonly DellCountries countries = new DellCountries();

        public DellWarrantyApiClient(IHttpClientFactory httpClientFactory)
            : this(httpClientFactory, delayBetweenCallsInMilliseconds: 2000)
        {
        }

        /// <summary>
        /// A delay of zero or less turns off the pause before requests.
        /// </summary>
        public DellWarrantyApiClient(IHttpClientFactory httpClientFactory, int delayBetweenCallsInMilliseconds)
        {
            this.httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            this.delayBetweenCallsInMilliseconds = delayBetweenCallsInMilliseconds;
        }

        /// <summary>
        /// Dell's asset-entitlements endpoint accepts at most 100 service tags per call.
        /// </summary>
        public int MaxServiceTagsPerRequest => 100;

        /// <summary>
        /// Performs the OAuth2 client-credentials grant. Returns the access
        /// token plus the validity period reported by Dell.
        /// </summary>
        public async Task<(string AccessToken, int ValidityPeriod)> Authenticate(
            string apiKey,
            string apiSecret,
            Action<string, Exception> callback)
        {
            try
            {
                // The pause comes before the request, so even the first call on a new client waits
                // the full delay.
                await Delay();

                // grant_type is sent both as a header here and as a form field in
                // BuildTokenRequest.
                using (IHttpClient httpClient = this.httpClientFactory
                    .CreateClient(LogSection._170_WarrantyScanningService, null)
                    .SetBaseAddress(BaseUrl)
                    .AddHeader("grant_type", "client_credentials"))
                {
                    using (HttpRequestMessage request = BuildTokenRequest(apiKey, apiSecret))
                    using (HttpResponseMessage response = await httpClient.SendAsync(request))
                    {
                        // The body is read before the status check, so it is read even for error
                        // responses.
                        string json = await response.Content.ReadAsStringAsync();

                        if (!response.StatusCode.Equals(HttpStatusCode.OK))
                        {
                            throw WarrantyApiFailure.For("Dell OAuth token request", response.StatusCode);
                        }

                        DellTokenResponse tokenResponse = JsonConvert.DeserializeObject<DellTokenResponse>(json);

                        // A 200 response without a token is treated as fatal (not incomplete), unlike
                        // the non-fatal parse failures below.
                        if (tokenResponse == null || string.IsNullOrEmpty(tokenResponse.access_token))
                        {
                            // This ScrapingException passes through the catch filter below
                            // unwrapped, so its non-incomplete flag reaches the caller unchanged.
                            throw new ScrapingException("Dell OAuth response did not contain an access_token.", null, incomplete: false);
                        }

                        callback("Dell access token retrieved.", null);
                        // expires_in is passed through exactly as Dell reports it, with no unit
                        // conversion.
                        return (tokenResponse.access_token, tokenResponse.expires_in);
                    }
                }
            }
            catch (Exception ex) when (!(ex is ScrapingException))
            {
                throw AsScraping("Dell OAuth token request", ex, callback);
            }
        }

        /// <summary>
        /// Fetches Dell warranty entitlements for a batch of service tags. The
        /// returned dictionary contains one list of <see cref="Warranty"/> per
        /// service tag found in the response; records without a service tag are skipped.
        /// </summary>
        public async Task<Dictionary<string, List<Warranty>>> GetWarranties(
            string accessToken,
            IReadOnlyCollection<string> serviceTags,
            Action<string, Exception> callback)
        {
            // A null or empty batch returns an empty dictionary with no delay and no HTTP call.
            if (serviceTags == null || serviceTags.Count == 0)
            {
                return new Dictionary<string, List<Warranty>>();
            }

            // This check sits outside the try, so the ArgumentOutOfRangeException reaches the
            // caller unwrapped. For example, 101 tags throw before any request is sent.
            if (serviceTags.Count > MaxServiceTagsPerRequest)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(serviceTags),
                    $"Dell's asset-entitlements endpoint accepts at most {MaxServiceTagsPerRequest} service tags per call (got {serviceTags.Count}).");
            }

            try
            {
                await Delay();

                // Each tag is escaped on its own and the results are joined with a literal comma,
                // so commas always mark tag boundaries. For example, "AB C" becomes "AB%20C".
                string encodedTags = string.Join(",", serviceTags.Select(Uri.EscapeDataString));
                string requestUrl = $"PROD/sbil/eapi/v5/asset-entitlements?servicetags={encodedTags}";

                using (IHttpClient httpClient = this.httpClientFactory
                    .CreateClient(LogSection._170_WarrantyScanningService, null)
                    .SetBaseAddress(BaseUrl)
                    .SetAuthorization("Bearer", accessToken))
                using (HttpResponseMessage response = await httpClient.GetAsync(requestUrl))
                {
                    string json = await response.Content.ReadAsStringAsync();

                    if (!response.StatusCode.Equals(HttpStatusCode.OK))
                    {
                        throw WarrantyApiFailure.For("Dell asset-entitlements", response.StatusCode);
                    }

                    // The raw response is written to the file log at debug level before parsing,
                    // so bad payloads can still be inspected.
                    Logger.LogSection(LogSection._170_WarrantyScanningService, LogLevel._6_debug, json, LoggingType.File);
                    return ParseWarranties(json, callback);
                }
            }
            catch (Exception ex) when (!(ex is ScrapingException))
            {
                throw AsScraping("Dell asset-entitlements", ex, callback);
            }
        }

        /// <summary>
        /// Internal and static, so it can be tested directly with JSON strings and no HTTP.
        /// </summary>
        internal static Dictionary<string, List<Warranty>> ParseWarranties(string json, Action<string, Exception> callback)
        {
            // Keys ignore case, so records for "abc123" and "ABC123" land under a single key.
            var grouped = new Dictionary<string, List<Warranty>>(StringComparer.InvariantCultureIgnoreCase);
            List<DellEntitlementRecord> records;
            try
            {
                records = JsonConvert.DeserializeObject<List<DellEntitlementRecord>>(json);
            }
            catch (Exception jex)
            {
                callback("Failed to parse json from Dell.", jex);
                // Unlike the missing-token case, a bad payload is flagged incomplete: true.
                throw new ScrapingException("Received an invalid JSON response from Dell.", null, incomplete: true);
            }

            // A JSON null at the top level deserializes to null and is rejected here.
            if (records == null)
            {
                throw new ScrapingException("Dell API returned an unexpected JSON response: the top-level value is not an array.", null, incomplete: true);
            }

            int skipped = 0;
            foreach (DellEntitlementRecord record in records)
            {
                if (record == null || string.IsNullOrWhiteSpace(record.serviceTag))
                {
                    skipped++;
                    continue;
                }

                // The first record for a tag wins. If two records share tag X, the second one's
                // entitlements are dropped.
                if (!grouped.ContainsKey(record.serviceTag))
                {
                    grouped.Add(record.serviceTag, BuildWarrantyList(record));
                }
            }

            if (skipped > 0)
            {
                // A single summary message covers all skipped records. For example, skipped = 1
                // gives "Skipped 1 Dell entitlement record with no service tag."
                callback($"Skipped {skipped} Dell entitlement {(skipped == 1 ? "record" : "records")} with no service tag.", null);
            }

            return grouped;
        }

        private static List<Warranty> BuildWarrantyList(DellEntitlementRecord record)
        {
            // The country is looked up once per record and shared by all of that record's
            // entitlements.
            string isoCountryCode = countries.LookupIso2(record.countryCode);
            // A record with null entitlements still yields its tag, mapped to an empty list.
            IEnumerable<DellEntitlement> entitlements = record.entitlements ?? Enumerable.Empty<DellEntitlement>();

            return entitlements
                .Select(entitlement => entitlement.ToWarranty(record, isoCountryCode))
                .ToList();
        }

        private static HttpRequestMessage BuildTokenRequest(string apiKey, string apiSecret)
        {
            var form = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "client_credentials"),
                new KeyValuePair<string, string>("client_id", apiKey),
                new KeyValuePair<string, string>("client_secret", apiSecret)
            };

            // The relative path resolves against the base address that Authenticate sets on the
            // client.
            return new HttpRequestMessage(HttpMethod.Post, "auth/oauth/v2/token")
            {
                Content = new FormUrlEncodedContent(form)
            };
        }

        private Task Delay()
        {
            if (this.delayBetweenCallsInMilliseconds <= 0)
            {
                return Task.CompletedTask;
            }

            return Task.Delay(this.delayBetweenCallsInMilliseconds);
        }

        /// <summary>
        /// This builds the exception and returns it without throwing it, so callers write "throw
        /// AsScraping(...)". The callback sees the original exception before it is wrapped.
        /// </summary>
        private static ScrapingException AsScraping(string operation, Exception ex, Action<string, Exception> callback)
        {
            callback(operation + ": ", ex);
            return WarrantyApiFailure.Transport(operation, ex);
        }
    }
}
