/*
 * Turns HTTP status codes and transport exceptions into ScrapingException instances. Each carries
 * a user-facing message and flags for retry, rate limiting and whether the request was sent. Every
 * status-code failure counts as sent. Timeouts and JSON failures count as sent and retryable, and
 * any other transport exception counts as neither. ReachedTheManufacturer reads those flags back
 * so callers can tell whether assets were submitted.
 */
using System;
using System.Net;

using Newtonsoft.Json;

namespace Ralvorix.WarrantyScanning
{
    /// <summary>
    /// Maps transport outcomes onto ScrapingException, including the retryable and rate-limited decisions.
    /// </summary>
    public static class WarrantyApiFailure
    {
        public static ScrapingException For(string operation, HttpStatusCode status)
        {
            // Example: 429 is rate limited and retryable, 408 and 503 are retryable only, and 400
            // and 404 are neither.
            var code = (int)status;
            var rateLimited = code == (int)HttpStatusCode.TooManyRequests;
            var retryable = rateLimited || code == (int)HttpStatusCode.RequestTimeout || code >= 500;
            return new ScrapingException(FailureMessage(operation, code), null, retryable, false, rateLimited, requestSent: true);
        }

        public static ScrapingException Transport(string operation, Exception ex)
        {
            // Checked first; TaskCanceledException derives from OperationCanceledException, so it
            // lands here too.
            if (ex is OperationCanceledException)
            {
                return Retryable($"{operation} timed out");
            }
            if (ex is JsonException)
            {
                return Retryable($"{operation} returned an unexpected response");
            }
            // Connection-level failures - the request never reached the manufacturer.
            return new ScrapingException(operation + " failed to connect, :(", null, false, false, false, requestSent: false);
        }

        /// <summary>True when the request may have reached the manufacturer without being rate limited.</summary>
        public static bool ReachedTheManufacturer(Exception ex)
        {
            var scraping = ex as ScrapingException;
            // Any exception that is not a ScrapingException counts as reached. For example, a
            // Transport connect failure returns false, a Transport timeout returns true, and For
            // with 429 returns false.
            return scraping is null || (!scraping.RateLimited && scraping.RequestSent);
        }

        private static ScrapingException Retryable(string message) =>
            new ScrapingException(message, null, true, false, false, requestSent: true);

        /// <summary>
        /// Arm order matters: 408 and 429 get their own texts, and the &gt;= 500 guard applies only
        /// to codes not matched above. For example, 502 gives the server-error text and 409 the
        /// fallback.
        /// </summary>
        private static string FailureMessage(string operation, int code) => code switch
        {
            (int)HttpStatusCode.BadRequest => operation + " returned BadRequest - check the asset details.",
            (int)HttpStatusCode.Unauthorized => operation + " failed UnAuthorized - try a different country.",
            (int)HttpStatusCode.Forbidden => operation + " returned Forbidden - by IP address or by user agent.",
            (int)HttpStatusCode.NotFound => operation + " returned NotFound - the HP URL may have changed.",
            (int)HttpStatusCode.RequestTimeout => operation + " timed out - retrying usually works.",
            (int)HttpStatusCode.TooManyRequests => operation + " hit the HP rate limit - wait a while and sync again.",
            _ when code >= 500 => $"{operation} failed with status {code} (server error) - retrying usually works.",
            _ => $"{operation} failed with status {code} - contact us and we'll investigate."
        };
    }
}
