/*
 * Supplies the settings a status integration reads: database connection and SQL Express flag, gRPC
 * token, keys, version, and a time converter.
 */
using System;

namespace PrineMex.Status;

public interface IStatusServiceIntegrationConfiguration
{
    string DatabaseConnectionString { get; }
    bool IsSqlExpress { get; }
    string GrpcAuthenticationToken { get; }
    string InstallKey { get; }
    string ClientKey { get; }
    string LSVersion { get; }
    /// <summary>
    /// Function that turns a DateTime read from the database into UTC, supplied by the implementer.
    /// </summary>
    Func<DateTime, DateTime> DatabaseToUtcDateTime { get; }
}
