/*
 * Scans a Citrix hypervisor pool and reports an outcome code for the attempt. The public
 * ScanCitrix call blocks on the private async ScanAsync and splits the returned tuple into a
 * return value and an out parameter. ScanAsync runs connect, the negotiation check, the inventory
 * read and the pool build in that order, stopping at the first failure. Each failure is logged
 * under the Citrix scanning section and mapped to a CitrixConnectionResult, with a null pool. Any
 * session that was opened is disposed in a finally block however the scan ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralvorix.FluentResults;
using PrineMex.Domain.Citrix;
using PrineMex.Domain.Enums;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.Filters;
using Ralvorix.XenApi;

namespace PrineMex.SA.Citrix
{
    /// <summary>
    /// <see cref="ICitrixClient"/>
    /// </summary>
    public class CitrixClient : ICitrixClient
    {
        private readonly ICitrixSessionFactory _sessionFactory;
        /// <summary>
        /// The reader and builder are created once per client and reused by every scan made through
        /// it.
        /// </summary>
        private readonly CitrixInventoryReader _inventoryReader = new();
        private readonly CitrixPoolBuilder _poolBuilder = new();

        /// <summary>
        /// <see cref="ICitrixClient"/>
        /// </summary>
        public CitrixClient() : this(new CitrixSessionFactory())
        {
        }

        /// <summary>
        /// <see cref="ICitrixClient"/>
        /// </summary>
        public CitrixClient(ICitrixSessionFactory sessionFactory)
        {
            // The parameterless constructor supplies a default CitrixSessionFactory, so null can
            // only arrive from a caller of this overload.
            _sessionFactory = sessionFactory ?? throw new ArgumentNullException(nameof(sessionFactory));
        }

        /// <summary>
        /// <see cref="ICitrixClient.ScanCitrix"/>
        /// </summary>
        public CitrixPool? ScanCitrix(string hostname, string username, string password,
            IFilter<string>? macAddressBlackListFilter, DateTime dbDate, out CitrixConnectionResult connectionResult)
        {
            // Blocks the calling thread until the scan finishes; the ConfigureAwait(false) calls
            // inside ScanAsync let its continuations resume without the caller's captured context.
            var (pool, result) = ScanAsync(hostname, username, password,
                macAddressBlackListFilter, dbDate)
                .GetAwaiter().GetResult();

            connectionResult = result;
            return pool;
        }

        /// <summary>
        /// Connects to the Citrix hypervisor, reads its inventory and builds the CitrixPool.
        /// </summary>
        private async Task<(CitrixPool?, CitrixConnectionResult)> ScanAsync(string hostname, string username,
            string password, IFilter<string>? macAddressBlackListFilter, DateTime dbDate)
        {
            // Declared outside the try so the finally block can dispose it; it stays null when
            // connecting throws or fails.
            XenSession? session = null;
            try
            {
                Result<XenSession> connectResult;
                try
                {
                    // A thrown exception maps to GENERIC, while a failed Result is classified by
                    // its first XenApiError in ClassifyFailure.
                    connectResult = await _sessionFactory.ConnectAsync(hostname, username, password, CancellationToken.None)
                        .ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    LogCitrixClientException($"Citrix Connect exception: {ex.Message}", ex, LogLevel.ERROR);
                    return (null, CitrixConnectionResult.GENERIC);
                }

                if (connectResult.IsFailed)
                {
                    LogCitrixClientException($"Citrix Connect: {GetErrorMessagesString(connectResult.Errors)}",
                        null, LogLevel.ERROR);
                    return (null, ClassifyFailure(connectResult.Errors));
                }

                session = connectResult.Value;

                // When negotiation reports any XenApiError, the scan stops with
                // AUTHENTICATION_ERROR; other negotiation errors only get a DEBUG entry and
                // scanning continues.
                if (session.NegotiationResult.IsFailed)
                {
                    if (HasConnectionError(session.NegotiationResult.Errors))
                    {
                        LogCitrixClientException(
                            $"Citrix Connect: {GetErrorMessagesString(session.NegotiationResult.Errors)}", null,
                            LogLevel.ERROR);
                        return (null, CitrixConnectionResult.AUTHENTICATION_ERROR);
                    }

                    if (session.NegotiationResult.Errors.OfType<XenApiError>().Any())
                    {
                        LogCitrixClientException(
                            $"Citrix Connect: {GetErrorMessagesString(session.NegotiationResult.Errors)}", null,
                            LogLevel.ERROR);
                        return (null, CitrixConnectionResult.GENERIC);
                    }

                    LogCitrixClientException(
                        $"Citrix Client message: Citrix Protocol Negotiation: {GetErrorMessagesString(session.NegotiationResult.Errors)}",
                        null, LogLevel.DEBUG);
                }

                try
                {
                    var inventoryResult = await _inventoryReader.ReadAsync(session, CancellationToken.None)
                        .ConfigureAwait(false);
                    if (inventoryResult.IsFailed)
                    {
                        LogCitrixClientException($"Citrix Connect: {GetErrorMessagesString(inventoryResult.Errors)}",
                            null, LogLevel.ERROR);
                        // Any XenApiError in the inventory errors gives AUTHENTICATION_ERROR;
                        // errors of other types give CONNECTION_ERROR.
                        var connectionResult = HasConnectionError(inventoryResult.Errors)
                            ? CitrixConnectionResult.AUTHENTICATION_ERROR
                            : CitrixConnectionResult.CONNECTION_ERROR;
                        return (null, connectionResult);
                    }

                    var poolResult = _poolBuilder.Build(inventoryResult.Value, hostname, macAddressBlackListFilter,
                        dbDate);
                    if (poolResult.IsFailed)
                    {
                        LogCitrixClientException($"Citrix Connect: {GetErrorMessagesString(poolResult.Errors)}", null,
                            LogLevel.ERROR);
                        // Builder failures always map to CONNECTION_ERROR, whatever errors they
                        // carry.
                        return (null, CitrixConnectionResult.CONNECTION_ERROR);
                    }

                    return (poolResult.Value, CitrixConnectionResult.SUCCESS);
                }
                catch (Exception ex)
                {
                    // Exceptions from reading or building map to CONNECTION_ERROR, unlike connect
                    // exceptions, which map to GENERIC.
                    LogCitrixClientException($"Citrix Connect: {ex.Message}", ex, LogLevel.ERROR);
                    return (null, CitrixConnectionResult.CONNECTION_ERROR);
                }
            }
            finally
            {
                // Disposal runs after every return above, including the early returns from
                // negotiation and build failures.
                if (session != null)
                {
                    await session.DisposeAsync().ConfigureAwait(false);
                }
            }
        }

        private static CitrixConnectionResult ClassifyFailure(IEnumerable<IError> errors)
        {
            // Only the first XenApiError is checked, and errors of other types are ignored; for
            // example, errors [plain error, TIMEOUT, MAINTENANCE_MODE] give AUTHENTICATION_ERROR,
            // and a list with no XenApiError gives GENERIC.
            var first = errors.OfType<XenApiError>().FirstOrDefault();
            if (first == null) return CitrixConnectionResult.GENERIC;

            if (first.Is("TIMEOUT")) return CitrixConnectionResult.AUTHENTICATION_ERROR;
            if (first.Is("NOT_SUPPORTED_DURING_UPGRADE") || first.Is("MAINTENANCE_MODE"))
                return CitrixConnectionResult.UNSUPPORTED_AT_THIS_TIME;

            return CitrixConnectionResult.GENERIC;
        }

        /// <summary>
        /// True as soon as one error in the list is a XenApiError, regardless of its code.
        /// </summary>
        private static bool HasConnectionError(IEnumerable<IError> errors)
            => errors.OfType<XenApiError>().Any();

        /// <summary>
        /// Puts each error's message on its own line, so an empty error list yields an empty string
        /// in the log text.
        /// </summary>
        private static string GetErrorMessagesString(IEnumerable<IError> errors)
            => string.Join(Environment.NewLine, errors.Select(e => e.Message));

        private static void LogCitrixClientException(string msg, Exception? ex, LogLevel level)
        {
            // Passes the exception through when present, so the log entry can include it alongside
            // the message.
            Logger.LogSection(LogSection.CITRIX_SCANNING, level, ex, msg);
        }
    }
}
