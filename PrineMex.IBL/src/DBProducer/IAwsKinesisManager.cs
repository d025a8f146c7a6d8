/*
 * Contract for opening a Kinesis service agent and pushing asset journal records, capped by a byte
 * limit, through it; the agent Connect returns is the one PrepareAwsRequestsAsync takes first.
 */
using Amazon.Kinesis;
using Amazon.Kinesis.Model;
using PrineMex.Domain.DBProducer;
using PrineMex.ISA.DBProducer;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineMex.IBL.DBProducer
{
    public interface IAwsKinesisManager
    {
        Task<List<PutRecordsResponse>> PrepareAwsRequestsAsync(IKinesisServiceAgent agent, long installKey,
            long clientKey, IList<AssetJournalRecord> records, int maxBytes, string logPath = "");

        IKinesisServiceAgent Connect(string streamName, string region, string stsKey, string stsSecret,
            string testRoleArn,
            string roleSessionName, AmazonKinesisConfig kinesisConfig);
    }
}
