/*
 * Base class for agents that call Microsoft Graph over HTTP. It builds per-credential clients and
 * wraps GET, POST, PUT and DELETE results into LsHttpResponse objects. Only GET retries. A 429
 * starts a delay task shared by this instance, which later GETs await before sending; without
 * Retry-After it backs off exponentially up to 16 seconds. Most other GET failures wait one minute
 * and retry up to a configured count. Paged reads follow OData nextLink through GetAsync, and
 * IsValidCredentialAsync maps a GET on a subclass-supplied path, or the exception it throws, to a
 * CredentialCheckResult.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using LsDomain = PrineMex.Domain;
using Microsoft.Graph;

namespace PrineMex.SA.MsGraph
{
    /// <summary>
    /// The delay task, its multiplier and the confidential client application are per-instance
    /// state, so throttling by one call slows every GET made through the same agent instance,
    /// across all credentials it serves.
    /// </summary>
    [System.CLSCompliant(false)]
    public abstract class MsGraphAgentBase
    {
        private readonly Logging.LogSection _logSection;
        protected readonly Utilities.HttpClient.IHttpClientFactory HttpClientFactory;
        protected const string MediaTypeHeader = "application/json";
        protected const string TenantCodeHeader = "aw-tenant-code";
        protected const int TooManyRequestsStatusCode = 429;

        /// <summary>
        /// Created once in the constructor and passed to every client CreateHttpClient builds, so
        /// all token requests made through this agent go through this single application object.
        /// </summary>
        private readonly ConfidentialClientApplication _confidentialClientApplication;

        private Task _delayTask; // This task is used to delay the request in case of a 429 status code and to prevent further request that are 100% certain to fail.
        private readonly object _delayTaskLock = new object();

        private int _delayTaskMultiplier; // This is used to calculate the delay time in case of a 429 status code.
        /// <summary>
        /// Counts failed GET attempts, not 429 responses. Read once at construction.
        /// </summary>
        private readonly int _maximumRetryCount;

        protected MsGraphAgentBase(Utilities.HttpClient.IHttpClientFactory httpClientFactory, Logging.LogSection logSection)
        {
            HttpClientFactory = httpClientFactory ??
                                throw new System.ArgumentNullException(nameof(httpClientFactory));
            // MSAL's own HTTP traffic goes through a wrapper around the same injected factory used
            // for Graph calls.
            var msalHttpClientFactory = new MsalHttpClientFactory(httpClientFactory);
            _confidentialClientApplication = new ConfidentialClientApplication(msalHttpClientFactory);
            _logSection = logSection;
            // A missing "MaximumRetryCount" setting falls back to 999. A value int.Parse cannot
            // read throws here, so the agent cannot be constructed.
            _maximumRetryCount = int.Parse(ConfigurationManager.AppSettings["MaximumRetryCount"] ?? "999");
        }

        protected Logging.LogSection LogSection => _logSection;

        /// <summary>
        /// A relative path that IsValidCredentialAsync appends to the endpoint's Graph base URL.
        /// The GET it points at must succeed for a credential to count as valid.
        /// </summary>
        protected abstract string RetrieveCredentialValidationPath();

        /// <summary>
        /// Secret and certificate are both optional and passed through unchanged. The tenant id
        /// string is added under the tenant code header, and JSON is set as the accepted media
        /// type.
        /// </summary>
        protected Utilities.HttpClient.IHttpClient CreateHttpClient(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret = "", System.Security.Cryptography.X509Certificates.X509Certificate2? certificate = null)
        {
            return HttpClientFactory.CreateMsGraphClient(clientId,
                    tenantId,
                    _confidentialClientApplication, exchangeEnvironmentName, clientSecret, certificate,
                    LogSection)
                .AddAcceptHeader(MediaTypeHeader)
                .AddHeader(TenantCodeHeader,
                    tenantId.ToString());
        }

        /// <summary>
        /// Sends a GET with throttling and retry. A 429 recurses without previousRequestAttempts,
        /// so the count restarts at zero and 429s never use up the retry limit. Any other status is
        /// mapped and returned rather than thrown, except 403.
        /// </summary>
        protected async Task<LsDomain.Http.LsHttpResponse> GetAsync(Utilities.HttpClient.IHttpClient httpClient,
            string url, int previousRequestAttempts = 0)
        {
            try
            {
                // Waits out a pending backoff before sending, so requests that would surely get
                // another 429 are held back.
                if (_delayTask is { IsCompleted: false })
                    await _delayTask;

                using var response = await httpClient.GetAsync(new UriBuilder(url).Uri).ConfigureAwait(false);

                // Retry-After is only honoured in its seconds form. An HTTP-date value leaves
                // Delta null, and so does a zero or negative delta; either case falls back to
                // exponential backoff in DelayNextRequests.
                if (response.StatusCode == HttpStatusCode.TooManyRequests)
                {
                    int? retryAfterHeaderValue = default;
                    // Convert.ToInt32 rounds to the nearest integer, so a delta of 2.7 seconds
                    // becomes 3.
                    if (response.Headers.RetryAfter?.Delta is not null &&
                        response.Headers.RetryAfter.Delta.Value.TotalSeconds > 0)
                        retryAfterHeaderValue = Convert.ToInt32(response.Headers.RetryAfter.Delta.Value.TotalSeconds);

                    // The request path only labels the log line and does not affect the delay.
                    DelayNextRequests(retryAfterHeaderValue,
                        response.RequestMessage?.RequestUri?.LocalPath ?? string.Empty);
                    // The recursive call awaits the delay task just set at the top of GetAsync,
                    // then resends the same URL.
                    return await GetAsync(httpClient, url);
                }

                if (response.StatusCode == HttpStatusCode.Forbidden)
                {
                    //Reset the delay task multiplier to 0 so that the next requests will not be delayed.
                    _delayTaskMultiplier = 0;
                    // The 403 body is read as a Graph error object. Its code and message become
                    // the HttpException text that callers and IsValidCredentialAsync receive.
                    var forbiddenResponse = await MapAsync(response).ConfigureAwait(false);
                    var error = JsonNode.Parse(forbiddenResponse.Content);
                    var message = $"{error?["error"]?["code"]}\r\n{error?["error"]?["message"]}";
                    throw new HttpException((int)forbiddenResponse.StatusCode, message);
                }

                //Reset the delay task multiplier to 0 so that the next requests will not be delayed.
                _delayTaskMultiplier = 0;
                // Statuses other than 403 and 429, including other 4xx and 5xx, come back as
                // responses with IsSuccess false, so callers must check IsSuccess themselves.
                return await MapAsync(response).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                // Every failure is logged at Error, even one that will then be retried.
                Logging.Logger.LogSection(_logSection, LogLevel.Error, exception,
                    $"URL: {url}\r\nInner: {exception.GetInnermostExceptionMessage()}");

                // Example with a limit of 3: failures raise the count to 1, 2, 3 and each is
                // retried; the fourth makes it 4, which is above 3, so it is rethrown. That allows
                // at most four attempts in total.
                previousRequestAttempts++;
                if (previousRequestAttempts > _maximumRetryCount)
                    throw;

                // A 403 is rethrown at once without waiting and retrying, because repeating the
                // request will not grant the missing permission. Token acquisition failures are
                // rethrown at once as well. Every other failure is retried until the maximum
                // retry count is passed.
                if (exception is HttpException { StatusCode: 403 })
                    throw;
                // These exception types come from token acquisition. IsValidCredentialAsync
                // catches them and turns them into specific CredentialCheckResult values.
                if (exception is Microsoft.Identity.Client.MsalServiceException or CredentialCheckException or AggregateException)
                    throw;

                Log(
                    $"Exception thrown for URL: {url}\r\nRetrying. The exception message was: {exception.Message}\r\n{exception.InnerException}\r\nPrevious attempts: {previousRequestAttempts}",
                    LogLevel.Debug);
                // A fixed one-minute pause that holds only this call. Unlike the 429 delay task,
                // it does not make other requests wait.
                await Task.Delay(1000 * 60);
                return await GetAsync(httpClient, url, previousRequestAttempts);
            }
        }

        /// <summary>
        /// Starts the shared backoff under a lock, so only one delay task exists at a time. A 429
        /// that arrives while a delay is still running does not lengthen it.
        /// </summary>
        private void DelayNextRequests(int? delayInSeconds,
            string context)
        {
            lock (_delayTaskLock)
            {
                if (_delayTask is { IsCompleted: false })
                    return;

                if (!delayInSeconds.HasValue)
                {
                    // Without Retry-After the delay doubles on each consecutive 429: the
                    // multiplier goes 1, 2, 3, 4 for delays of 2, 4, 8 and 16 seconds, and stays
                    // at 16. Any non-429 response in GetAsync resets the multiplier to 0.
                    _delayTaskMultiplier++;
                    if (_delayTaskMultiplier > 4)
                        _delayTaskMultiplier = 4;
                    delayInSeconds = Convert.ToInt32(Math.Pow(2, _delayTaskMultiplier));
                }

                Log(
                    $"Context of the request that's causing the delay: {context}.\r\nGot status code {HttpStatusCode.TooManyRequests}. Delaying next requests for {delayInSeconds} seconds.");
                // Task.Delay starts counting now, so a GET that arrives late waits only for the
                // time that remains.
                _delayTask = Task.Delay(delayInSeconds.Value * 1000);
            }
        }

        /// <summary>
        /// Reads the whole body as a string before the caller's using disposes the response.
        /// IsSuccess reflects a 2xx status.
        /// </summary>
        private static async Task<LsDomain.Http.LsHttpResponse> MapAsync(System.Net.Http.HttpResponseMessage httpResponseMessage)
        {
            var response = new LsDomain.Http.LsHttpResponse();
            var content = await httpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
            response.Content = content;
            response.IsSuccess = httpResponseMessage.IsSuccessStatusCode;
            response.StatusCode = httpResponseMessage.StatusCode;

            return response;
        }

        /// <summary>
        /// Uploads one chunk of a larger payload. The Content-Range end is inclusive, which is why
        /// it subtracts one: 10 bytes at start 20 of a 100-byte total give bytes 20-29/100.
        /// </summary>
        protected async Task<LsDomain.Http.LsHttpResponse> PutOctetStreamAsync(Utilities.HttpClient.IHttpClient httpClient,
            string url, byte[] bytes,
            int start, int totalSize)
        {
            HttpContent? content;
            try
            {
                content = new StreamContent(new MemoryStream(bytes));
                content.Headers.ContentLength = bytes.Length;
                //Content-Range: bytes 1-25000000/47149526
                content.Headers.ContentRange =
                    new ContentRangeHeaderValue(start, start + bytes.Length - 1, totalSize);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/octet-stream");
            }
            catch (Exception exception)
            {
                Log(
                    $"Error code: 6432489326\r\nInner: {exception.GetInnermostExceptionMessage()}",
                    LogLevel.Error);
                throw;
            }

            // Like POST and DELETE, PUT has no throttling wait or retry. Status codes are returned
            // as they are.
            return await PutAsync(httpClient, url, content);
        }

        protected async Task<LsDomain.Http.LsHttpResponse> PostJsonAsync(Utilities.HttpClient.IHttpClient httpClient, string url, object jsonObject)
        {
            HttpContent? content;
            try
            {
                // Serializes with the Microsoft.Graph SDK's serializer, while responses in this
                // class are read with System.Text.Json.
                var httpProvider = new HttpProvider(null);
                var jsonText = httpProvider.Serializer.SerializeObject(jsonObject);

                content = new StringContent(jsonText, Encoding.UTF8, MediaTypeHeader);
            }
            catch (Exception exception)
            {
                Log(
                    $"Error code: 6432489326\r\nInner: {exception.GetInnermostExceptionMessage()}",
                    LogLevel.Error);
                throw;
            }

            return await PostAsync(httpClient, url, content).ConfigureAwait(false);
        }

        protected async Task<LsDomain.Http.LsHttpResponse> PostAsync(Utilities.HttpClient.IHttpClient httpClient, string url,
            HttpContent content)
        {
            try
            {
                // Non-success statuses come back as responses. Only exceptions raised while
                // sending or reading are logged and rethrown.
                using var result = await httpClient.PostAsync(new UriBuilder(url).Uri, content).ConfigureAwait(false);

                return await MapAsync(result).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Log(
                    $"Error code: 86547456526\r\nInner: {exception.GetInnermostExceptionMessage()}",
                    LogLevel.Error);
                throw;
            }
        }

        protected async Task<LsDomain.Http.LsHttpResponse> PutAsync(Utilities.HttpClient.IHttpClient httpClient, string url,
            HttpContent content)
        {
            try
            {
                using var result = await httpClient.PutAsync(new UriBuilder(url).Uri, content).ConfigureAwait(false);

                return await MapAsync(result).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Log(
                    $"Error code: 65455982\r\nInner: {exception.GetInnermostExceptionMessage()}",
                    LogLevel.Error);
                throw;
            }
        }

        protected async Task<LsDomain.Http.LsHttpResponse> DeleteAsync(Utilities.HttpClient.IHttpClient httpClient, string url)
        {
            try
            {
                // The DELETE request is built by hand and sent through SendAsync; its result is
                // mapped the same way as POST and PUT.
                var requestMessage = new HttpRequestMessage(HttpMethod.Delete, new UriBuilder(url).Uri);
                using var result = await httpClient.SendAsync(requestMessage).ConfigureAwait(false);

                return await MapAsync(result).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Log(
                    $"Error code: 634589432\r\nInner: {exception.GetInnermostExceptionMessage()}",
                    LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Writes to this agent's log section, at Debug level unless another level is given.
        /// </summary>
        [CLSCompliant(false)]
        protected void Log(string message, LogLevel logLevel = LogLevel.Debug)
        {
            Logging.Logger.LogSection(LogSection, logLevel, message);
        }

        protected async Task<List<T>> GetDataWithNextLinkAsync<T>(Utilities.HttpClient.IHttpClient httpClient, string url,
            string context = null)
        {
            var attempt = 0;
            var nextUrl = url;

            var watch = Stopwatch.StartNew();

            try
            {
                var results = new List<T>();
                do
                {
                    // attempt counts pages requested, and the stopwatch restarts for each page.
                    // The error log therefore reports the duration of the last request only.
                    attempt++;
                    watch.Restart();
                    var httpResponse = await GetAsync(httpClient, nextUrl).ConfigureAwait(false);

                    // Check if the request was successful
                    if (!httpResponse.IsSuccess)
                    {
                        // If the request was not successful, break the loop
                        break;
                    }

                    var response = JsonNode.Parse(httpResponse.Content);

                    nextUrl = response?["@odata.nextLink"]?.GetValue<string>();

                    // A missing "value" deserializes as an empty list. System.Text.Json's default
                    // options match property names case-sensitively, so T's property names must
                    // match Graph's JSON names exactly.
                    var pageResults = JsonSerializer.Deserialize<List<T>>(response?["value"]?.ToString() ?? "[]");
                    if (pageResults != null && pageResults.Any())
                    {
                        results.AddRange(pageResults);
                    }
                } while (!string.IsNullOrEmpty(nextUrl));

                return results;
            }
            catch (Exception exception)
            {
                Log(
                    $"Error code: 43886435726354\r\nItem: {context}\r\nNext url: {nextUrl}\r\nAttempt: {attempt} \r\nLast request duration:{watch.ElapsedMilliseconds}ms\r\nInner: {exception.GetInnermostExceptionMessage()}",
                    LogLevel.Error);
                throw;
            }
            finally
            {
                watch.Stop();
            }
        }


        /// <summary>
        /// Blocks the calling thread until the async check completes.
        /// </summary>
        public CredentialCheckResult IsValidCredential(LsDomain.MsGraph.MsGraphCredential msGraphCredential)
        {
            return IsValidCredentialAsync(msGraphCredential).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Checks a credential by requesting the validation path. Empty ids are reported before any
        /// request; when both are empty, MissingClientId wins. A body without an "error" property
        /// is Valid, and one with it is NoAdminConsent. A JSON body of null, or a body that cannot
        /// be parsed, gives Unknow.
        /// </summary>
        public async Task<CredentialCheckResult> IsValidCredentialAsync(LsDomain.MsGraph.MsGraphCredential msGraphCredential)
        {
            CredentialCheckResult credentialCheckResult;
            try
            {
                if (msGraphCredential.ClientId == Guid.Empty)
                {
                    credentialCheckResult = CredentialCheckResult.MissingClientId;
                    return credentialCheckResult;
                }

                if (msGraphCredential.TenantId == Guid.Empty)
                {
                    credentialCheckResult = CredentialCheckResult.MissingTenantId;
                    return credentialCheckResult;
                }

                // The client is disposed when the check finishes, so it is not reused for later
                // calls.
                using (var httpClient = CreateHttpClient(msGraphCredential.ClientId,
                           msGraphCredential.TenantId,
                           msGraphCredential.GraphEndpoint,
                           msGraphCredential.ClientSecret, msGraphCredential.Certificate))
                {
                    var url =
                        $"{msGraphCredential.GraphEndpoint.GetMsGraphUrl()}{RetrieveCredentialValidationPath()}";
                    var response = await GetAsync(httpClient, url).ConfigureAwait(false);
                    // The whole response body is parsed. The name reflects that only its "error"
                    // property decides the result.
                    var error = JsonNode.Parse(response.Content);
                    if (error == null)
                    {
                        credentialCheckResult = CredentialCheckResult.Unknow;
                        return credentialCheckResult;
                    }

                    if (error["error"] == null)
                    {
                        credentialCheckResult = CredentialCheckResult.Valid;
                        return credentialCheckResult;
                    }

                    Logging.Logger.LogSection(LogSection, LogLevel.Error,
                        $"{error["error"]?["code"]}\r\n{error["error"]?["message"]}");
                    credentialCheckResult = CredentialCheckResult.NoAdminConsent;
                    return credentialCheckResult;
                }
            }
            catch (Microsoft.Identity.Client.MsalServiceException msEx)
            {
                // Token errors reach here because GetAsync rethrows them at once instead of
                // retrying.
                return HandleMsalServiceException(msEx);
            }
            catch (AggregateException exception)
            {
                return HandleAggregateException(msGraphCredential, exception);
            }
            catch (CredentialCheckException exception)
            {
                Logging.Logger.LogSection(LogSection, LogLevel.Error,
                    $"Message: Can't get an access token for {msGraphCredential.TenantId}.\r\nError code: 62345445652364.\r\nInner: {exception.GetInnermostExceptionMessage()}");
                credentialCheckResult = exception.CredentialCheckResult;
                return credentialCheckResult;
            }
            catch (HttpException exception) when (exception.StatusCode == 403)
            {
                Logging.Logger.LogSection(LogSection, LogLevel.Error,
                    $"Message: Access to the validation path was denied for {msGraphCredential.TenantId}.\r\nInner: {exception.GetInnermostExceptionMessage()}");
                credentialCheckResult = CredentialCheckResult.NoAdminConsent;
                return credentialCheckResult;
            }
            catch (Exception exception)
            {
                Logging.Logger.LogSection(LogSection, LogLevel.Error,
                    $"Message: Can't get an access token for {msGraphCredential.TenantId}.\r\nError code: 62345445652364.\r\nInner: {exception.GetInnermostExceptionMessage()}");
                credentialCheckResult = CredentialCheckResult.Unknow;
                return credentialCheckResult;
            }
        }

        /// <summary>
        /// Only HTTP 400 token errors are split by error code, compared case-insensitively:
        /// invalid_request gives NoAdminConsent, invalid_client gives InvalidClientId,
        /// tenant_not_found gives InvalidTenantId. Any other code or status gives
        /// AuthenticationFailed.
        /// </summary>
        private CredentialCheckResult HandleMsalServiceException(Microsoft.Identity.Client.MsalServiceException msEx)
        {
            Logging.Logger.LogSection(LogSection, LogLevel.Error, msEx.Message);
            if (msEx.StatusCode != 400)
                return CredentialCheckResult.AuthenticationFailed;
            if (string.Equals(msEx.ErrorCode, "invalid_request",
                    StringComparison.InvariantCultureIgnoreCase))
                return CredentialCheckResult.NoAdminConsent;
            if (string.Equals(msEx.ErrorCode, "invalid_client",
                    StringComparison.InvariantCultureIgnoreCase))
                return CredentialCheckResult.InvalidClientId;
            return string.Equals(msEx.ErrorCode, "tenant_not_found",
                StringComparison.InvariantCultureIgnoreCase)
                ? CredentialCheckResult.InvalidTenantId
                : CredentialCheckResult.AuthenticationFailed;
        }

        /// <summary>
        /// Detects a bad secret only by finding this phrase in the lowercased inner exception
        /// message. A null inner exception or message gives a null result, which GetValueOrDefault
        /// treats as false, leading to Unknow.
        /// </summary>
        private CredentialCheckResult HandleAggregateException(LsDomain.MsGraph.MsGraphCredential msGraphCredential, AggregateException exception)
        {
            var isInvalidSecret =
                exception.InnerException?.Message?.ToLowerInvariant().Contains("invalid client secret is provided");
            if (isInvalidSecret.GetValueOrDefault())
            {
                Logging.Logger.LogSection(LogSection, LogLevel.Error,
                    $"Message: Can't get an access token for {msGraphCredential.TenantId}.\r\nThe clientsecret isn't valid.");
                return CredentialCheckResult.InvalidClientSecret;
            }

            Logging.Logger.LogSection(LogSection, LogLevel.Error,
                $"Message: Can't get an access token for {msGraphCredential.TenantId}.\r\nInner: {exception.GetInnermostExceptionMessage()}");
            return CredentialCheckResult.Unknow;
        }
    }
}
