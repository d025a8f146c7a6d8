/*
 * Keeps the current license and its derived flags in memory and rebuilds them from the database
 * when RefreshLicense is called. A refresh is skipped when the update stamp is unchanged and the
 * last refresh is under 15 minutes old. Otherwise it runs the alpha check and builds the trial and
 * then the main license, exiting the process if the license may not run. It then stores the
 * license, updates the trial rows in the database and runs metrics when flagged. GetRalvorixLic
 * sets the flags that DeleteExpiredTrialKey reads, so that order must stay.
 */
using System.Data;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Privacy;
using PrineMex.IDL;
using PrineMex.Utilities.License;
using PrineMex.Logging;
using PrineMex.DL.Infrastructure;
using Ralvorix.Scanning;

namespace PrineMex.BL.Licenses;

[SupportedOSPlatform("windows")]
public class LicenseCache : ILicenseCache
{
    /// <summary>
    /// Guards only the field behind the License property; the flags and timestamps are plain
    /// fields.
    /// </summary>
    private readonly object licenseLock = new();
    private ILicense license;
    private DateTime? lastLicenseUpdate;
    private DateTime? lastLicenseRefresh;

    private bool hasLicense;
    private bool isTrialLicense;

    /// <summary>
    /// A public field, reset on each build from the license; DeleteExpiredTrialAgent compares it
    /// with the agent trial end date.
    /// </summary>
    public DateTime LicenseEndDate;

    private bool isFreshInstall;
    private readonly Utilities.License.LicenseFactories.RalvorixLicenseFactory ralvorixLicenseFactory;
    private readonly Utilities.License.LicenseFactories.TrialLicenseFactory trialLicenseFactory;
    private AgentTrialChecker agentTrialChecker;
    private IAlphaTrialChecker alphaTrialChecker;
    private readonly Utilities.Encryption.PasswordEncoder staticKeyDecoder;
    private readonly IDateTimeService dateTimeService;
    private readonly string scanServer;
    private readonly IPrivacyManager privacyManager;
    private readonly ISystemUpdateRepository systemUpdateRepository;
    /// <summary>
    /// Seeded on the first build and compared with the update stamp to decide whether metrics must
    /// run.
    /// </summary>
    private DateTime? lastMetricsRun;
    /// <summary>
    /// Raised in GetRalvorixLic and cleared by UpdateLastMetricsRun.
    /// </summary>
    private bool metricsRunNeeded;


    public LicenseCache(Utilities.License.LicenseFactories.RalvorixLicenseFactory lsLicFact, Utilities.License.LicenseFactories.TrialLicenseFactory trialFact,
        AgentTrialChecker agentTrialChecker, IAlphaTrialChecker alphaTrialChecker,
        Utilities.Encryption.PasswordEncoder staticKeyDecoder, IDateTimeService dateTimeService, string scanServer, IPrivacyManager privacyManager, ISystemUpdateRepository systemUpdateRepository)
    {
        this.ralvorixLicenseFactory = lsLicFact ?? throw new ArgumentNullException(nameof(lsLicFact));
        this.trialLicenseFactory = trialFact ?? throw new ArgumentNullException(nameof(trialFact));
        this.agentTrialChecker = agentTrialChecker ?? throw new ArgumentNullException(nameof(agentTrialChecker));
        this.alphaTrialChecker = alphaTrialChecker ?? throw new ArgumentNullException(nameof(alphaTrialChecker));
        this.staticKeyDecoder = staticKeyDecoder ?? throw new ArgumentNullException(nameof(staticKeyDecoder));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        // These two are not null-checked: privacyManager is only called through ?. and scanServer
        // is only passed to the database log.
        this.scanServer = scanServer;
        this.privacyManager = privacyManager;
        this.systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
    }

    public bool HasLicense
    {
        get { return hasLicense; }
        private set { hasLicense = value; }
    }

    public bool IsTrialLicense
    {
        get { return isTrialLicense; }
        private set { isTrialLicense = value; }
    }

    public bool IsFreshInstall
    {
        get { return isFreshInstall; }
        private set { isFreshInstall = value; }
    }

    /// <summary>
    /// Contains the active license's type.
    /// </summary>
    public LicenseType LicenseType { get; private set; }

    /// <summary>
    /// Contains the license's status.
    /// </summary>
    public LicenseStatus LicenseStatus { get; private set; }

    /// <summary>
    /// Contains the active license key.
    /// </summary>
    public string LicenseKey { get; private set; }


    public ILicense License
    {
        get
        {
            lock (licenseLock)
            {
                return license;
            }
        }
        private set
        {
            lock (licenseLock)
            {
                license = value;
            }
        }
    }

    public void RefreshLicense(DateTime? lastUpdate, IDbConnection conn, int installStatus, string whitelist)
    {
        try
        {
            // Two nulls count as equal, so the throttle also applies when no stamp was ever given.
            if (lastUpdate == this.lastLicenseUpdate)
            {
                // On the first call lastLicenseRefresh is null, the lifted > gives false, and the
                // refresh proceeds; with the same stamp, a refresh 10 minutes old returns here
                // while one 20 minutes old does not.
                if (this.lastLicenseRefresh > dateTimeService.GetDatabaseDateTime().AddMinutes(-15))
                {
                    return;
                }
            }

            // Stored before the alpha check, so GetRalvorixLic sees the new timestamp when picking
            // the creation date.
            this.lastLicenseUpdate = lastUpdate;

            if (!this.alphaTrialChecker.IsValidAlphaDate())
            {
                Logger.Info(
                    "The license key with which this Ralvorix Server is activated has expired. It will now shutdown.");
                // Ends the process from inside the refresh, so nothing after this runs and the
                // catch below is not reached.
                Environment.Exit(0);
            }

            // Set before the build, so a build that throws still counts as a refresh for the
            // 15-minute throttle.
            this.lastLicenseRefresh = dateTimeService.GetDatabaseDateTime();
            var lsLic = GetRalvorixLic(conn, (InstallStatus)installStatus, whitelist);
            ThrowIfLicenceInvalid(lsLic);
            License = lsLic;
            // Runs only after GetRalvorixLic has refreshed HasLicense and IsTrialLicense, which it
            // depends on.
            DeleteExpiredTrialKey(conn, agentTrialChecker);

            if (metricsRunNeeded)
            {
                // Blocks on the async metrics call; if privacyManager is null the call is skipped,
                // but the run is still recorded below.
                privacyManager?.RunMetricsAsync(Domain.Enums.ForceMetrics.None).GetAwaiter().GetResult();
                UpdateLastMetricsRun();
            }
        }
        catch (Exception e)
        {
            // Records the failure in the database log and then rethrows the original exception, so
            // the caller still sees it.
            DbLogging.LogToDB(ScanningErrorType.License, "License refresh failed:" + e.Message, scanServer);
            throw;
        }
    }

    private ILicense GetRalvorixLic(IDbConnection conn, InstallStatus installStatus, string whitelist)
    {
        var trial =  trialLicenseFactory.Build(conn);
        // A set stamp becomes the creation date; a null stamp or DateTime.MinValue falls back to
        // the License date of the first system-update row, or to local now if there is none.
        var dateCreated = lastLicenseUpdate.HasValue ? lastLicenseUpdate.Value : DateTime.Now;

        if (!lastLicenseUpdate.HasValue || lastLicenseUpdate.Value == DateTime.MinValue)
        {
            using var db = new DL.DatabaseContext(conn);
            dateCreated = systemUpdateRepository.GetDbSet(db).FirstOrDefault()?.License ?? DateTime.Now;
        }
        
        // Upgrade is tested as a flag, so any installStatus that has the Upgrade bit set passes
        // true.
        var license = ralvorixLicenseFactory.Build(conn, ((installStatus & InstallStatus.Upgrade) == InstallStatus.Upgrade), dateCreated, whitelist, trial.Status);

        // On the first build there is no earlier run, so it is seeded with now, which also clears
        // metricsRunNeeded.
        if (!lastMetricsRun.HasValue)
        {
            UpdateLastMetricsRun();
        }

        // A non-null LicenseKey means an earlier build happened, so a status change after it flags
        // metrics, as does a stamp newer than the last run. The old LicenseStatus is compared
        // before it is overwritten below, and the lifted < is false when lastLicenseUpdate is
        // null.
        if ((license.Status != this.LicenseStatus && this.LicenseKey != null) || lastMetricsRun.Value < lastLicenseUpdate)
        {
            metricsRunNeeded = true;
        }

        LicenseType = license.Type;
        LicenseStatus = license.Status;
        LicenseKey = license.ToString();
        // HasLicense also depends on the alpha date, and that check again rewrites the registry
        // date. Without a key that decodes (InvalidKey) there is no licence.
        HasLicense = (alphaTrialChecker.IsValidAlphaDate() && license.OrderReference != "VIEWER-NOT-USABLE-FOR-THIS-SERVICE" && license.Status != LicenseStatus.InvalidKey);
        LicenseEndDate = license.LicenseEndDate;
        IsTrialLicense = (license.Type == LicenseType.Trial);
        return license;
    }

    public void UpdateLastMetricsRun()
    {
        lastMetricsRun = dateTimeService.GetDatabaseDateTime();
        metricsRunNeeded = false;
    }

    private static void ThrowIfLicenceInvalid(ILicense license)
    {
        if (!license.IsAllowedToRunRalvorix())
        {
            var lsLicense = license as RalvorixLicense;
            Logger.Info(lsLicense?.OrderReference + " is a viewer only license and is not usable for this service!");
            Logger.Info("The Ralvorix service will now shut down.");
            Environment.Exit(0);
        }
    }

    private void DeleteExpiredTrialKey(IDbConnection conn, AgentTrialChecker trialChecker)
    {
        DeleteExpiredTrialAgent(conn);
        var newtrialDate = trialChecker.CheckIfAgentTrialVersion(conn);

        // With no agent trial date, or with no license, the trial update runs; otherwise the agent
        // trial date is written as yyyyMMdd.
        if (newtrialDate == null || !this.HasLicense)
        {
            DB.Instance.ExecuteNonQuery(conn, CommandText.UpdateSystemUpdateForLicenceTrial);
        }
        else
        {
            DB.Instance.ExecuteNonQuery(conn,
                CommandText.UpdateSystemUpdateForLicenceKey,
                DB.Instance.NewDBParameter("@license", newtrialDate.Value.ToString("yyyyMMdd")));
        }
    }

    private void DeleteExpiredTrialAgent(IDbConnection conn)
    {
        // Acts only for a trial license on a fresh install.
        if (!IsTrialLicense || !IsFreshInstall)
        {
            return;
        }

        // .Value throws when the agent trial end date is null, and RefreshLicense then logs and
        // rethrows that exception.
        if (agentTrialChecker.GetAgentTrialEndDate(conn).Value != LicenseEndDate)
        {
            // Writes a new registry trial start 20 days before LicenseEndDate, the same 20 the
            // replacement checker gets; an end 20 days from now gives a start of today.
            Registry.Registry3264Bit.GenerateTrial(Resources.Constants.RegistryRoot, staticKeyDecoder,
                LicenseEndDate.AddDays(-20));

            // Replaces the injected checker so that later refreshes read the rewritten start. For
            // this call, DeleteExpiredTrialKey keeps the instance it was passed.
            agentTrialChecker = new AgentTrialChecker(
                new LicenseFactories.TrialStart.RegistryTrialStartLookup(Resources.Constants.RegistryRoot, staticKeyDecoder),
                dateTimeService, 20);
        }
    }
}
