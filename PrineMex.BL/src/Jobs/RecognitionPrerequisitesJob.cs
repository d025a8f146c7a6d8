/*
 * Recognition prerequisites check: probes a set of endpoints for internet access and stores the
 * outcome on the check record, which the base job then saves. The endpoints come from a dictionary
 * built once in the constructor. Each non-null URL is requested concurrently with the "healthz"
 * path and a 10-second timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL.Configuration;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Cryptography;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL.Jobs
{
    public class RecognitionPrerequisitesJob : PrerequisitesJob<RecognitionPrerequisites>
    {
        private readonly IUrlChecker _urlChecker;
        /// <summary>
        /// Keyed by configuration environment; null values are skipped when probing.
        /// </summary>
        private readonly IDictionary<ConfigurationEnvironment, string> _testConnections;

        public RecognitionPrerequisitesJob(IDbContextFactory dbContextFactory, IRecognitionPrerequisitesRepository recognitionPrerequisitesRepository, IScanConfig scanConfig, IUrlChecker urlChecker, IDateTimeService dateTimeService)
            : base(dbContextFactory, recognitionPrerequisitesRepository, scanConfig, dateTimeService, LogSection.RecognitionFunctionality, "Recognition")
        {
            _urlChecker = urlChecker ?? throw new ArgumentNullException(nameof(urlChecker));
            _testConnections = CreateConnectionStrings();
        }

        protected override async Task PerformCheck(RecognitionPrerequisites check)
        {
            LogAction("internet", "Before checking", null);
            check.HasInternetAccess = await CheckInternetAccess();
            LogResult("internet", check.HasInternetAccess);
        }

        private async Task<PrerequisiteResultStatus> CheckInternetAccess()
        {
            // All probes run in parallel, so one check takes about as long as the slowest
            // endpoint, bounded by its timeout.
            var urlStatusCodes = await Task.WhenAll(_testConnections.Values.Where(x => x != null).Select(connection =>
                _urlChecker.IsWebsiteReachableAsync(connection, "healthz", TimeSpan.FromSeconds(10))));
            
            // Any reachable endpoint gives Ok; if every value is null the array is empty, All
            // returns true and the result is Failure.
            if (urlStatusCodes.All(statusCode => statusCode == false)) 
                return PrerequisiteResultStatus.Failure;

            return PrerequisiteResultStatus.Ok;
        }

        private static Dictionary<ConfigurationEnvironment, string> CreateConnectionStrings()
        {
            // Built from a fixed argument passed to DataString; the constructor assigns the result
            // once and every check reuses it.
            return new Aliored().DataString("L6kv5XImpHDpYMJl6UQCaP0tZOkB1mdH7ZodpSLulVY=");
        }
    }
}
