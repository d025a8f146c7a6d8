/*
 * Produces sync configurations for a cloud configuration. The constructor rejects null for any of
 * its five dependencies and reads the Environment app setting once, keeping it for the instance's
 * lifetime. The two-argument overload fills in the database connection string and forwards the
 * optional sync id.
 */
namespace PrineMex.LECServiceAgent.BL.Factories;

using System;
using System.Configuration;
using PrineMex.Domain.Lec;
using global::PrineMex.BL;
using global::PrineMex.Domain.Enums;
using global::PrineMex.IBL.Configuration;
using global::PrineMex.LECServiceAgent.Interfaces.IBL;
using global::PrineMex.Syncer.Configuration;
using global::PrineMex.Utilities;
using global::PrineMex.Utilities.Data;

[System.CLSCompliant(false)]
public partial class SyncConfigurationFactory : ISyncConfigurationFactory
{
    private readonly ILecAuthenticationManager lecAuthenticationManager;
    private readonly IDateTimeService dateTimeService;
    private readonly IScanConfig scanConfig;
    private readonly IDB db;
    private readonly IRecognitionConfigurationManager recognitionConfigurationManager;
    private readonly ConfigurationEnvironment configurationEnvironment;

    public SyncConfigurationFactory(
        ILecAuthenticationManager lecAuthenticationManager,
        IDateTimeService dateTimeService,
        IScanConfig scanConfig,
        IDB db,
        IRecognitionConfigurationManager recognitionConfigurationManager)
    {
        this.lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.db = db ?? throw new ArgumentNullException(nameof(db));
        this.recognitionConfigurationManager = recognitionConfigurationManager ?? throw new ArgumentNullException(nameof(recognitionConfigurationManager));

        var environment = ConfigurationManager.AppSettings["Environment"];
        // A missing setting defaults to 1, and a value such as "2" is cast to the enum value 2; a
        // non-numeric value makes int.Parse throw, which fails construction.
        this.configurationEnvironment = (ConfigurationEnvironment)(environment != null ? int.Parse(environment) : 1);
    }

    public SyncConfiguration GetSyncConfiguration(CloudConfiguration cloudConfiguration, Guid? syncId = null)
    {
        // The connection string is read from the database object on each call, and syncId is
        // passed through unchanged, null by default.
        return this.GetSyncConfiguration(cloudConfiguration, this.db.ConnectionString, syncId);
    }
}
