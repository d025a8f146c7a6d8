/*
 * Declares reads and updates of the single cloud configuration. Callers can change retry counts,
 * feedback text, link status, digital license or finalize timing, and can set several properties
 * in one call. Most members take the caller's IDbContext; the partial read instead opens its own
 * path from a connection string.
 */
using PrineMex.Domain.Lec;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Lec;

public interface ICloudConfigurationRepository : IRepositoryBase<CloudConfiguration>
{
    void UpdateInitialPushRetries(CloudConfiguration config, byte timesRetried, IDbContext context);

    void UpdateFeedbackMessage(CloudConfiguration config, string feedbackMessage, IDbContext context);

    /// <summary>
    /// The properties are keyed by string with object values, so one call can set differently typed
    /// columns.
    /// </summary>
    void UpdateMultipleConfigProperties(CloudConfiguration config, Dictionary<string, object> properties, IDbContext context);

    CloudConfiguration GetCloudConfiguration(IDbContext context, string serverName = "");

    /// <summary>
    /// Unlike the other members, this read is async and takes a raw connection string in place of
    /// an IDbContext.
    /// </summary>
    Task<CloudConfiguration> GetPartialCloudConfiguration(string connectionString, string serverName = "");

    string GetCloudConfigServerName(IDbContext context);

    void UpdateFirstTimeFinalizeInitialPush(CloudConfiguration cloudConfig, System.DateTime firstGetInitialPushProgress, IDbContext context);

    void UpdateCloudLinkStatusInDatabase(bool result, IDbContext context);

    void UpdateDigitalLicenseInDatabase(string encodedDigitalLicense, IDbContext context);
}
