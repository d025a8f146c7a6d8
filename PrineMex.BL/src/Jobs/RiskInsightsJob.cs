/*
 * Periodically synchronises risk insight results for Windows assets through the recognition
 * manager. The timer fires at the configured interval capped at 30 minutes. Each run returns early
 * unless the stored last-sync time plus the uncapped interval (default 1440) has passed. When a
 * sync is due and a recognition configuration is returned, Windows assets changed since the last
 * sync are handed to the recognition manager, along with the sync start time and the same database
 * context. Runs start only while the license status is OK, on a background task that logs its own
 * errors.
 */
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.DL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using PrineMex.IBL.Configuration;

namespace PrineMex.BL.Jobs;

[CLSCompliant(false)]
public class RiskInsightsJob : JobDefinition
{
    #region Fields

    private readonly IFirstRunHelper _firstRunHelper;
    private readonly IScanConfig _scanConfig;
    private readonly IDbContextFactory _dbContextFactory;
    private readonly IDateTimeService _dateTimeService;
    private readonly IRecognitionManager _recognitionManager;
    private readonly IRiskInsightDataInformationRepository _riskInsightDataInformationRepository;
    private readonly IAssetRepository _assetRepository;
    private readonly IRecognitionConfigurationManager _recognitionConfigurationManager;
    /// <summary>
    /// Read from the same setting as the timer interval, but not capped and defaulting to 1440. For
    /// example, a setting of 60 gives a 30-minute timer and a 60-minute sync interval, so roughly
    /// every other run syncs. With no setting, the timer fires every 30 minutes but syncs only once
    /// a day.
    /// </summary>
    private readonly int _syncIntervalInMinutes;
    /// <summary>
    /// The integer setting (default 1) is cast to the enum and passed to the recognition
    /// configuration lookup on every run.
    /// </summary>
    private readonly ConfigurationEnvironment _useStaging;

    #endregion

    #region Constructors

    public RiskInsightsJob(IFirstRunHelper firstRunHelper, IScanConfig scanConfig, IDbContextFactory dbContextFactory, IRecognitionManager recognitionManager, IRiskInsightDataInformationRepository riskInsightDataInformationRepository, IAssetRepository assetRepository, IRecognitionConfigurationManager recognitionConfigurationManager, IDateTimeService dateTimeService) 
        : base(TimeSpan.FromMinutes(Math.Min(ConfigurationReader.GetIntSetting("LW:RiskInsights.Synchronize.JobIntervalMinutes", 30), 30)))
    {
        // The first run happens five minutes after the job starts, not immediately.
        InitialDelay = TimeSpan.FromMinutes(5);

        _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
        _riskInsightDataInformationRepository = riskInsightDataInformationRepository ?? throw new ArgumentNullException(nameof(riskInsightDataInformationRepository));
        _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
        _recognitionConfigurationManager = recognitionConfigurationManager ?? throw new ArgumentNullException(nameof(recognitionConfigurationManager));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        
        _syncIntervalInMinutes = ConfigurationReader.GetIntSetting("LW:RiskInsights.Synchronize.JobIntervalMinutes", 1440);
        _useStaging = (ConfigurationEnvironment) ConfigurationReader.GetIntSetting("LW:CloudConfiguration.ConfigEnvironment",
            1);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Does one sync pass. The database context lives for the whole pass, and every exception
    /// inside is caught and written to the file log, so the fire-and-forget task started by the
    /// override does not fault.
    /// </summary>
    private async Task Execute()
    {
        try
        {
            using DatabaseContext dbContext = (DatabaseContext) this._dbContextFactory.Create(79);

            RiskInsightDataInformation? riskInsightDataInformation = this._riskInsightDataInformationRepository.FirstOrDefault(dbContext);
            // A missing record always means a sync is due. For example, with LastSyncedUtc at
            // 10:00 and an interval of 1440, runs are skipped up to and including 10:00 the next
            // day, because the check uses >=.
            if (riskInsightDataInformation != null && riskInsightDataInformation.LastSyncedUtc.AddMinutes(this._syncIntervalInMinutes) >= DateTime.UtcNow)
            {
                // No sync needed
                return;
            }

            var recognitionConfiguration =
                await this._recognitionConfigurationManager.GetRecognitionConfigurationIfEnabled(_useStaging, dbContext);

            if (recognitionConfiguration != null)
            {
                // Captured before the asset query and passed to the manager as the start of this
                // sync.
                var syncStart = DateTime.UtcNow;
                
                var dbAndUtcTimeDifferenceInMinutes = this._dateTimeService.GetDatabaseAndUtcTimeDifferenceInMinutes();
                // With no record, DateTime.MinValue lets every Windows asset through the filter.
                // Otherwise the offset is added to the UTC time before the LastChanged comparison,
                // so a difference of 60 turns 10:00 into 11:00.
                DateTime lastSyncDateOfApplication = riskInsightDataInformation == null
                    ? DateTime.MinValue
                    : riskInsightDataInformation.LastSyncedUtc.UtcDateTime.AddMinutes(dbAndUtcTimeDifferenceInMinutes);
                
                // The filter runs in the query, and ToList materialises the assets before they are
                // handed over, while the context is still open.
                var assets = this._assetRepository
                    .GetDbSet(dbContext)
                    .Where(asset => asset.Assettype == PrineMex.Utilities.BaseClasses.AssetTypes.Windows && asset.LastChanged >= lastSyncDateOfApplication)
                    .ToList();
                
                this._recognitionManager.GetAndSaveRiskInsightResults(assets, recognitionConfiguration, syncStart,dbContext);
            }
            else
            {
                // Goes through the string overload, which logs "recognitionConfiguration is null
                // aborting recognition" at information level.
                Execute(nameof(recognitionConfiguration) + " is null");
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.RiskInsights, LogLevel.Error, ex, "Error has occured", LoggingType.File);
        }
    }

    /// <summary>
    /// Shared logger for the abort messages: it appends " aborting recognition" to the given text
    /// and writes it to the RiskInsights file log.
    /// </summary>
    private void Execute(string message)
    {
        Logger.LogSection(LogSection.RiskInsights, LogLevel.Information, message + " aborting recognition", LoggingType.File);
    }
    
    private void LogTaskTimeoutError()
    {
        Execute("Task timeout");
    }
    
    private bool LicenseNotOk()
    {
        return !(_scanConfig.LicenseCache.License.Status == LicenseStatus.OK);
    }
    
    private void LogFirstRunError()
    {
        Execute("FirstRunError");
    }

    private void LogRecognitionDisabled()
    {
        Execute("Recognition disabled");
    }

    private void LogThisServerNotEnabled()
    {
        Execute("This server is not enabled for recognition");
    }

    private bool ThisServerNotEnabled()
    {
        return !_scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition;
    }

    private void LogCloudConfigurationMissing()
    {
        Execute("Cloud configuration missing");
    }

    private bool HasCloudConfiguration()
    {
        return _scanConfig.CloudConfigurationCache?.Config != null;
    }

    private void LogConfigurationUnavailable()
    {
        Execute("Configuration unavailable");
    }

    /// <summary>
    /// Reads the license through SafeAccess. When the status is OK, it starts the async worker with
    /// Task.Run and returns without waiting for it, so a slow sync does not hold the scheduler. Any
    /// other status logs "Task timeout aborting recognition".
    /// </summary>
    public override void Execute(JobExecutionResultEventArgs args)
    {
        _scanConfig.LicenseCache.SafeAccess(licence =>
        {
            if (licence.Status == LicenseStatus.OK)
            {
                Task.Run(async () => await this.Execute());
            }
            else
            {
                LogTaskTimeoutError();
            }
        });
    }
    #endregion
}
