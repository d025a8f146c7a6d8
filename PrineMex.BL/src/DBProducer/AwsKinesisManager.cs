/*
 * Creates connected Kinesis service agents and passes batches of asset journal records to such an
 * agent for sending, logging each hand-off when debug logging is on for the DB producer section.
 * The manager holds no connection itself: callers get an agent from Connect and give it back to
 * PrepareAwsRequestsAsync, which leaves all splitting and sending to that agent.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Amazon.Kinesis;
using Amazon.Kinesis.Model;
using log4net;
using PrineMex.Domain.DBProducer;
using PrineMex.IBL.DBProducer;
using PrineMex.ISA.DBProducer;
using PrineMex.Utilities.Logging;
using IKinesisServiceAgent = PrineMex.ISA.DBProducer.IKinesisServiceAgent;

namespace PrineMex.BL.DBProducer
{
    public class AwsKinesisManager : IAwsKinesisManager
    {
        /// <summary>
        /// Read once in the constructor, so a later change to the logging settings does not affect
        /// an existing instance.
        /// </summary>
        private readonly bool _logDebug;
        private readonly ILog _log;

        public AwsKinesisManager()
        {
            _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _logDebug = Logging.ShouldBeLogged(LogSection.DbProducer, LogLevel.Debug);
        }

        public IKinesisServiceAgent Connect(
            string streamName,
            string region,
            string stsKey,
            string stsSecret,
            string testRoleArn,
            string roleSessionName,
            AmazonKinesisConfig kinesisConfig)
        {
            // A new agent is built on every call and is returned after its own Connect has been
            // given every setting unchanged.
            var agent = new DbProducer.SA.KinesisServiceAgent();
            agent.Connect(streamName, region, stsKey, stsSecret, testRoleArn, roleSessionName, kinesisConfig);
            return agent;
        }

        /// <summary>
        /// Splits records into the right number of requests, fitting the number of max bytes. 
        /// </summary>
        public Task<List<PutRecordsResponse>> PrepareAwsRequestsAsync(IKinesisServiceAgent agent, long installKey, long clientKey, IList<AssetJournalRecord> records, int maxBytes, string logPath = "")
        {
            // No splitting happens here: the agent gets the records and the byte limit as they
            // are, with clientKey passed before installKey, the reverse of this method's own
            // parameter order.
            LogPrepareAwsRequestsAsync($"Beginning Prepare Async Aws request for {records.Count} records, with KinesisStream: {agent.KinesisStreamName}");
            return agent.SendAssetJournalBatchToAwsRequestAsync(clientKey, installKey, records, maxBytes, logPath);
        }

        private void LogPrepareAwsRequestsAsync(string message)
        {
            if (!_logDebug)
            {
                return;
            }

            _log.Debug("PrepareAwsRequestsAsync: " + message);
        }
    }
}
