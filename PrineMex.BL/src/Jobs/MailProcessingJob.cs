/*
 * Polls helpdesk mail once per execution and blocks until the poll finishes. After every 100th
 * completed poll it forces a garbage collection and restarts the count. The constructor builds the
 * mailing stack itself: proxy settings feed an HTTP client factory, which feeds the Graph mailing
 * agent. The EWS, Graph and traditional mailing objects are then handed to a new HelpdeskManager
 * together with the queue and configuration.
 */
using Ralvorix.Scanning;
using PrineMex.BL.Helpdesk.Mailing;
using PrineMex.IBL.Helpdesk;
using PrineMex.SA;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using System;
using PrineMex.Utilities.HttpClient;
using PrineMex.BL.HTTP;

namespace PrineMex.BL.Jobs
{
    public class MailProcessingJob : JobDefinition
    {
        private readonly IScanConfig _scanConfig;
        private readonly IMemoryHelper _memoryHelper;
        private readonly IFolderConnecter _folderConnecter;
        private readonly IDateTimeService _dateTimeService;
        private readonly IHelpdeskManager _helpdeskManager;
        private int _loopCount;

        public MailProcessingJob(IScanConfig scanConfig, IMemoryHelper memoryHelper, IFolderConnecter folderConnecter, IDateTimeService dateTimeService, IHelpdeskConfig helpdeskConfig, IHelpdeskLogging helpdeskLogging, IEmailQueue emailQueue)
            : base(TimeSpan.FromMinutes(1))
        {
            TriggerOnStartup = true;
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _memoryHelper = memoryHelper ?? throw new ArgumentNullException("memoryHelper");
            _folderConnecter = folderConnecter ?? throw new ArgumentNullException("folderConnecter");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");

            var proxySettingsProvider = new ClientProxySettingsProvider(scanConfig);
            var httpClientFactory = new HttpClientFactory(proxySettingsProvider);
            var graphMailingAgent = new MsGraphMailingAgent(httpClientFactory);

            var ewsMailing = new EwsMailing(helpdeskLogging, helpdeskConfig);
            var msGraphMailing = new MsGraphMailing(helpdeskLogging, graphMailingAgent);
            var traditionalMailing = new TraditionalMailing(helpdeskLogging, helpdeskConfig);
            // The manager is built here rather than injected, so it always uses the mailing
            // objects created just above.
            _helpdeskManager = new Helpdesk.HelpdeskManager(helpdeskConfig, helpdeskLogging, scanConfig, ewsMailing, msGraphMailing, traditionalMailing, emailQueue);
            _loopCount = 0;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // GetAwaiter().GetResult() blocks the job thread and rethrows the task's own
            // exception, not an AggregateException.
            _helpdeskManager.PollingThread(_folderConnecter, _memoryHelper, _dateTimeService).GetAwaiter().GetResult();
            // The counter rises only when the poll returns normally, so a throwing poll does not
            // count toward the 100.
            _loopCount++;
            if (_loopCount >= 100)
            {
                _memoryHelper.ForceGarbageCollector();
                _loopCount = 0;
            }
        }
    }
}
