/*
 * Builds service integration configurations by combining a given cloud configuration with the
 * database connection string, the scan configuration and the date time service's database-to-UTC
 * conversion. The factory keeps no state beyond its three dependencies.
 */
namespace PrineMex.LECServiceAgent.BL.Factories;

using System;
using global::PrineMex.BL;
using global::PrineMex.LECServiceAgent.Interfaces.IBL;
using global::PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using global::PrineMex.Utilities;
using global::PrineMex.Utilities.Data;

/// <summary>
/// Every dependency is required, and the constructor throws at once if any is null.
/// </summary>
public class ServiceIntegrationConfigurationFactory : IServiceIntegrationConfigurationFactory
{
    private readonly IScanConfig scanConfig;
    private readonly IDB db;
    private readonly IDateTimeService dateTimeService;

    public ServiceIntegrationConfigurationFactory(IScanConfig scanConfig, IDB database, IDateTimeService dateTimeService)
    {
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.db = database ?? throw new ArgumentNullException(nameof(database));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    /// <summary>
    /// A new configuration is built on every call and nothing is cached, so each cloud
    /// configuration passed in gets its own instance.
    /// </summary>
    public IServiceIntegrationConfiguration Create(global::PrineMex.Domain.Lec.CloudConfiguration cloudConfig) =>
        new ServiceIntegrationConfiguration(this.db.ConnectionString, this.scanConfig, cloudConfig, this.dateTimeService.DatabaseToUtcDateTime);
}
