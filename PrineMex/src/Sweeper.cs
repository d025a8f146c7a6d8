using System.Reflection;
using PrineMex.BL.HTTP;
using PrineMex.Utilities.Jobs;

namespace PrineMex
{
    /// <summary>
    /// Puts every job the container holds on its timer through the job runner and starts the service's
    /// HttpsServer on the server's listen port (the agents' requests, routed by path); stops them all.
    /// </summary>
    public class Sweeper : IServiceStart
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IReadOnlyList<JobDefinition> _jobs;
        private readonly IJobRunner _jobRunner;
        private readonly BL.IScanConfig _scanConfig;
        private readonly RequestRouter _router;
        private readonly Utilities.Data.IDatabase _db;
        private readonly Utilities.IDateTimeService _dateTimeService;
        private HttpsServer _httpsServer;

        public Sweeper(IReadOnlyList<JobDefinition> jobs, IJobRunner jobRunner, BL.IScanConfig scanConfig, RequestRouter router,
            Utilities.Data.IDatabase db, Utilities.IDateTimeService dateTimeService)
        {
            _jobs = jobs;
            _jobRunner = jobRunner;
            _scanConfig = scanConfig;
            _router = router;
            _db = db;
            _dateTimeService = dateTimeService;
            // The version the jobs report and compare (the pepper rotation's version check) is this service's.
            scanConfig.ServiceVersion ??= typeof(Sweeper).Assembly.GetName().Version?.ToString();
            // The service's database is the scan configuration's (EndDeployment and the licence manager open their connections on it).
            scanConfig.ConnectionString ??= db.ConnectionString;
        }

        public void StartSweeper()
        {
            StartHttpsServer();
            // The jobs are created one by one, so a job whose constructor fails leaves the others running.
            for (var i = 0; i < _jobs.Count; i++)
            {
                try
                {
                    _jobRunner.AddJob(_jobs[i]);
                }
                catch (Exception ex)
                {
                    log.Error($"Job {i} of {_jobs.Count} could not be created", ex);
                }
            }
        }

        public void StopSweeper()
        {
            _jobRunner.StopJobs();
            _httpsServer?.Dispose();
            _httpsServer = null;
        }

        private void StartHttpsServer()
        {
            // The listen port the console sets for this server (tsysASServers.Listenport) is the scan configuration's ListenPort;
            // the configuration is read first, as the configuration refresh job reads it, since the listener starts before the jobs.
            try
            {
                _scanConfig.Refresh(_db, _dateTimeService);
                _scanConfig.ListenPort = _scanConfig.TsysAsServersCache.ThisServer.Listenport;
            }
            catch (Exception ex)
            {
                log.Warn("The listen port of this server could not be read", ex);
            }
            _httpsServer = _scanConfig.ListenPort > 0 ? new HttpsServer(_scanConfig, _scanConfig.ListenPort) : new HttpsServer(_scanConfig);
            _httpsServer.ProcessRequest += _router.ProcessRequest;
            _httpsServer.Start();
        }
    }
}
