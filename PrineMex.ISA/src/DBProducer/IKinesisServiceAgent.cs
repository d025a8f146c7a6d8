namespace PrineMex.ISA.DBProducer
{
    using Domain.DBProducer;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Amazon.Kinesis;
    using Amazon.Kinesis.Model;
    using PrineMex.Utilities.Data;


    /// <summary>
    /// The connection opened by Connect() is released by Dispose(), so an instance can be wrapped
    /// in a using() statement.
    /// </summary>
    public interface IKinesisServiceAgent : IDisposable
    {
        /// <summary>
        /// Gets the name of the Kinesis stream to work with
        /// </summary>
        string KinesisStreamName { get; }

        /// <summary>
        /// Connects to Amazon Kinesis using AWS SDK.
        /// The connection stays open until IDisposable.Dispose() is called, or until the program ends.
        /// </summary>
        /// <param name="streamName">
        /// The name of the AWS Kinesis stream that is defined on the AWS console
        /// </param>
        /// <param name="region">
        /// The AWS format of the region where the stream is available on, e.g. us-east-1
        /// </param>
        /// <param name="stsKey">The STS key that has permission to add records to AWS Kinesis</param>
        /// <param name="stsSecret">The STS secret that has permission to add records to AWS Kinesis</param>
        /// <param name="testRoleArn">The role ARN that is used when determining if connection test to AWS is successful</param>
        /// <param name="roleSessionName">The session name to associate with STS for use in testing role ARN access</param>
        /// <param name="kinesisConfig">The Amazon.Kinesis.AmazonKinesisConfig object that is used to connect with Kinesis services</param>
        void Connect(string streamName, string region, string stsKey, string stsSecret, 
            string testRoleArn, string roleSessionName, AmazonKinesisConfig kinesisConfig);

        /// <summary>
        /// Gets a list of available Kinesis streams in this account.
        /// Connect() must be called first.
        /// </summary>
        /// <returns>
        /// Returns the list of stream names.
        /// </returns>
        Task<List<string>> GetStreamsAsync();

        /// <summary>
        /// Sends asset journal records to the stream, splitting them into batches of at most
        /// maxBytes each, so one call can yield several responses, one per batch sent. Connect()
        /// must be called first. An empty logPath is the default when no log location is given.
        /// </summary>
        Task<List<PutRecordsResponse>> SendAssetJournalBatchToAwsRequestAsync(long clientKey, long installKey,
            IList<AssetJournalRecord> records, int maxBytes, string logPath = "");

        /// <summary>
        /// Sends row lists that the caller has already grouped by size, giving one response per
        /// list as it is enumerated. totalRowCount is the total number of rows across all lists.
        /// Connect() must be called first.
        /// </summary>
        IEnumerable<PutRecordsResponse> SendToAwsRequestAsSizedList(long clientKey, long installKey,
            IEnumerable<List<RowData>> sizedLists, int totalRowCount, string zaldeLiaVersion,
            string logPath = "");
    }
}
