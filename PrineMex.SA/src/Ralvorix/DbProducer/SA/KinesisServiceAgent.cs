/*
 * Publishes records to an Amazon Kinesis stream using temporary credentials. Connect checks its
 * arguments and stores the stream name. It then trades a long-lived key and secret for an STS
 * session token, uses that session to assume a role, and builds the Kinesis client from the role's
 * credentials. The send methods rely on that client and stream name, so Connect must run first.
 * Asset journal records are packed into size-limited batches by a lazy generator, then each batch
 * is sent as one JSON record, stopping at the first failure; row data lists are annotated and sent
 * one list per request.
 */
using Amazon.Kinesis;
using Amazon.Kinesis.Model;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;
using log4net;
using PrineMex.Domain.DBProducer;
using PrineMex.ISA.DBProducer;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Logging;
using PrineMex.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ralvorix.DbProducer.SA
{
    /// <summary>
    /// The client, logger and console-logging flag stay null or false until Connect completes, and
    /// Dispose releases the client.
    /// </summary>
    public class KinesisServiceAgent : IKinesisServiceAgent, IDisposable
    {
        private AmazonKinesisClient _client = null;
        private ILog _logger;
        private bool _logToConsole = false;
        private string _streamName = null;
        public string KinesisStreamName
        {
            get { return _streamName; }
        }

        private void SetKinesisStreamName(string streamName)
        {
            _streamName = streamName;
        }

        public KinesisServiceAgent()
        {
            
        }

        /// <summary>
        /// Any null or empty string argument throws ArgumentNullException; kinesisConfig is not
        /// checked. The STS tasks are blocked on with .Result, so an STS failure surfaces here as
        /// an AggregateException after the stream name has already been stored and before _client
        /// is assigned.
        /// </summary>
        public void Connect(string streamName, string region, string stsKey, string stsSecret, string testRoleArn, string roleSessionName, AmazonKinesisConfig kinesisConfig)
        {
            if (string.IsNullOrEmpty(streamName))
                throw new ArgumentNullException("streamName");

            if (string.IsNullOrEmpty(region))
                throw new ArgumentNullException("region");

            if (string.IsNullOrEmpty(stsKey))
                throw new ArgumentNullException("stsKey");

            if (string.IsNullOrEmpty(stsSecret))
                throw new ArgumentNullException("stsSecret");

            if (string.IsNullOrEmpty(testRoleArn))
                throw new ArgumentNullException("testRoleArn");

            if (string.IsNullOrEmpty(roleSessionName))
                throw new ArgumentNullException("roleSessionName");

            SetKinesisStreamName(streamName);

            // The session token is obtained with the raw key and secret, and only its credentials
            // are used to assume the role, so the Kinesis client signs with the role credentials.
            var sessionCredentials = GetSessionToken(stsKey, stsSecret).Result;
            var stsCredentials = AssumeRoleAction(sessionCredentials, testRoleArn, roleSessionName).Result;

            _client = new AmazonKinesisClient(stsCredentials, kinesisConfig);

            // These are set last, so if an STS call throws on a first Connect, _logToConsole is
            // still false and LogRecord stays silent.
            _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            _logToConsole = Logging.ShouldBeLogged(LogSection.AwsClient);
        }

        /// <summary>
        /// Requests a 7200-second (two-hour) session and wraps the returned key, secret and token
        /// as SDK credentials. ConfigureAwait(false) keeps the continuation off the caller's
        /// context, which matters because Connect blocks on this task.
        /// </summary>
        private static async Task<Amazon.Runtime.SessionAWSCredentials> GetSessionToken(string accessKey, string secretKey)
        {
            using (var stsClient = new AmazonSecurityTokenServiceClient(accessKey, secretKey))
            {
                var getSessionTokenResponse = await stsClient.GetSessionTokenAsync(new GetSessionTokenRequest { DurationSeconds = 7200 }).ConfigureAwait(false);
                var credentials = getSessionTokenResponse.Credentials;
                return new Amazon.Runtime.SessionAWSCredentials(credentials.AccessKeyId, credentials.SecretAccessKey, credentials.SessionToken);
            }
        }

        /// <summary>
        /// Assumes the role for 3600 seconds (one hour), signing with the session credentials. The
        /// returned credentials go straight into the Kinesis client, and nothing in this class
        /// renews them.
        /// </summary>
        private static async Task<Credentials> AssumeRoleAction(Amazon.Runtime.AWSCredentials credentialsUser, string roleArn, string roleSessionName)
        {
            using (var stsClient = new AmazonSecurityTokenServiceClient(credentialsUser))
            {
                AssumeRoleRequest assumeRequest = new AssumeRoleRequest
                {
                    RoleArn = roleArn,
                    DurationSeconds = 3600,
                    RoleSessionName = roleSessionName
                };
                var assumedRole = await stsClient.AssumeRoleAsync(assumeRequest).ConfigureAwait(false);
                return assumedRole.Credentials;
            }
        }

        /// <summary>
        /// Returns the names from a single ListStreams call. It returns an empty list when Connect
        /// has not run or when the response carries no names.
        /// </summary>
        public async Task<List<string>> GetStreamsAsync()
        {
            if (_client == null)
            {
                LogRecord(nameof(CanConnectKinesis), null);
                return new List<string>(0);
            }

            var response = await _client?.ListStreamsAsync(new CancellationToken());
            return response?.StreamNames ?? new List<string>(0);
        }

        /// <summary>
        /// Returns true only when DescribeStream reports the configured stream as ACTIVE. Any other
        /// status gives false, and so does a missing stream or any other exception, which is logged
        /// first.
        /// </summary>
        private async Task<bool> CanConnectKinesis()
        {
            if (_client == null)
            {
                LogRecord(nameof(CanConnectKinesis), null);
                return false;
            }

            try
            {
                DescribeStreamRequest describeRequest = new DescribeStreamRequest
                {
                    StreamName = KinesisStreamName
                };

                var response = await _client.DescribeStreamAsync(describeRequest);

                //The stream is now ACTIVE, you can start sending data. 
                if (response.StreamDescription.StreamStatus.Equals(StreamStatus.ACTIVE))
                {
                    var shardCount = response.StreamDescription.Shards.Count;
                    return true;
                }
            }
            catch(ResourceNotFoundException ex)
            {
                LogRecord(nameof(CanConnectKinesis), ex);
            }
            catch (Exception ex)
            {
                LogRecord(nameof(CanConnectKinesis), ex);
            }

            return false;
        }

        /// <summary>
        /// Sends each batch as one Kinesis record holding the batch as a JSON array. Before every
        /// batch the stream status is checked again. The method returns the responses gathered so
        /// far if the stream is not active, or if a response has failed records or a status other
        /// than OK. Records are marked processed only after their own batch succeeds, so records in
        /// unsent batches keep their state.
        /// </summary>
        public async Task<List<PutRecordsResponse>> SendAssetJournalBatchToAwsRequestAsync(long clientKey, long installKey, IList<AssetJournalRecord> cleanedRecords, int maxBytes, string logPath = "")
        {
            var result = new List<PutRecordsResponse>();
            // The batches are produced lazily as the loop advances, so an early return also stops
            // any further splitting.
            var batches = GetAssetJournalBatch(new AssetJournalBatch(clientKey, installKey, cleanedRecords, cleanedRecords.Count), maxBytes);

            foreach (var batch in batches)
            {
                if (!await CanConnectKinesis())
                    return result;

                var jsonString = JsonConvert.SerializeObject(batch.CleanedRecords(), Formatting.None, SerializerSettings.Aws);

                if (Logging.ShouldBeLogged(LogSection.AwsClientData) || !string.IsNullOrWhiteSpace(logPath))
                    LogKinesisDataTest(logPath, "AssetJournalData", clientKey, installKey, jsonString);

                // The partition key joins both keys, e.g. clientKey 5 and installKey 9 give
                // clientKey_5_9. Every record for one install therefore shares a partition key and
                // lands on the same shard.
                var putRecordsRequestEntry = new PutRecordsRequestEntry
                {
                    Data = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonString)),
                    PartitionKey = $"{nameof(clientKey)}_{clientKey}_{installKey}"
                };

                var resp = await _client.PutRecordsAsync(new PutRecordsRequest
                {
                    StreamName = KinesisStreamName,
                    Records = new List<PutRecordsRequestEntry> { putRecordsRequestEntry }
                });

                result.Add(resp);

                // Both checks are needed, because PutRecords can answer OK while individual
                // entries fail, and that shows only in FailedRecordCount.
                if (resp.FailedRecordCount == 0 && resp.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    batch.SetRecordsAsProcessed();
                }
                else
                {
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the records for one outgoing Kinesis record. CleanedRecords returns the live
        /// list, so the generator adds to it directly.
        /// </summary>
        private class KinesisBatch
        {
            private readonly List<AssetJournalRecord> _cleanedRecords = new List<AssetJournalRecord>();

            public List<AssetJournalRecord> CleanedRecords() => _cleanedRecords;

            public void SetRecordsAsProcessed()
            {
                CleanedRecords().ForEach(f => f.SetToProcessed());
            }
        }

        /// <summary>
        /// Takes element 0 of each list from GetNextListOfRecords until an empty list comes back.
        /// Each record joins the current batch if the serialized batch with it still fits within
        /// maxBytes; otherwise the current batch is yielded and a new one starts with that record.
        /// For example, with maxBytes 100, if [A] measures 60 bytes and [A,B] measures 110, [A] is
        /// yielded and [B] begins. Empty input yields one empty batch.
        /// </summary>
        private static IEnumerable<KinesisBatch> GetAssetJournalBatch(AssetJournalBatch allRecords, int maxBytes)
        {
            var batch = new KinesisBatch();
            IList<AssetJournalRecord> dataList = allRecords.GetNextListOfRecords();
            while (dataList.Count > 0)
            {
                if (batch.CleanedRecords().Count == 0) //does the list has values in it
                {
                    batch.CleanedRecords().Add(dataList[0]);
                }
                else
                {
                    var testList = new List<AssetJournalRecord>();
                    testList.AddRange(batch.CleanedRecords());
                    testList.Add(dataList[0]);

                    //compare the test list and current list
                    var jsonString1 = JsonConvert.SerializeObject(batch.CleanedRecords(), Formatting.None, SerializerSettings.Aws);
                    var jsonString2 = JsonConvert.SerializeObject(testList, Formatting.None, SerializerSettings.Aws);

                    var currentByteCount = jsonString1.ToBytesAsUnicode().Length;
                    // A batch can exceed maxBytes only when it holds a single oversized record.
                    // Such a batch is yielded at once without measuring the addition, so an
                    // oversized record always travels alone.
                    if (currentByteCount <= maxBytes)
                    {
                        var testByteCount = jsonString2.ToBytesAsUnicode().Length;
                        if (testByteCount <= maxBytes)
                        {
                            batch.CleanedRecords().Add(dataList[0]);
                        }
                        else
                        {
                            yield return batch;

                            batch = new KinesisBatch();
                            batch.CleanedRecords().Add(dataList[0]);
                        }
                    }
                    else
                    {
                        yield return batch;

                        batch = new KinesisBatch();
                        batch.CleanedRecords().Add(dataList[0]);
                    }
                }

                dataList = allRecords.GetNextListOfRecords();
            }

            yield return batch;
        }

        /// <summary>
        /// Turns the root element's attributes into a flat JSON object string, e.g. &lt;c a="1"
        /// b="x"/&gt; gives {"a":"1","b":"x"}. Child elements and text are ignored, blank input
        /// gives an empty string rather than {}, and malformed XML makes LoadXml throw
        /// XmlException.
        /// </summary>
        private static string GenerateXMlAttributes(string xmlString) 
        {
            if (string.IsNullOrWhiteSpace(xmlString))
                return string.Empty;

            var stringBuilder = new StringBuilder();
            var xmlDoc = new System.Xml.XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities named in the
            // input.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlString);
            foreach (System.Xml.XmlAttribute attribute in xmlDoc.DocumentElement.Attributes)
            {
                // Each attribute of the root XML element becomes a JSON property; values are
                // JSON-escaped and trailing NUL, CR and LF are stripped.
                stringBuilder.Append($@"""{attribute.Name}"":" + JsonConvert.SerializeObject(attribute.Value?.TrimEnd('\0', '\r', '\n'), Formatting.None) + @",");
            }
            // Removes the trailing comma; an element with no attributes leaves the builder empty
            // and yields an empty object.
            if (stringBuilder.Length > 0)
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            return $@"{{{stringBuilder}}}";
        }

        /// <summary>
        /// Lazily builds one PutRecords entry per list without sending it. listCount is incremented
        /// only after the yield, so the first list is annotated with position 0, the next with 1,
        /// and so on. Rows with no device variables get an empty JSON object.
        /// </summary>
        private static IEnumerable<PutRecordsRequestEntry> GetEntriesWithRowData(long clientKey, long installKey, IEnumerable<List<RowData>> sizedLists, int totalRowCount, string zaldeLiaVersion, string logPath)
        {
            int listCount = 0;
            foreach (var sizedList in sizedLists)
            {
                RowDataBase.AddProperties(sizedList,
                    listCount,
                    totalRowCount,
                    clientKey,
                    installKey,
                    zaldeLiaVersion,
                    rowData => rowData.DeviceVariables != null ? GenerateXMlAttributes(rowData.DeviceVariables.ConfigurationCollectionValues) : "{}"
                );

                var jsonString = JsonConvert.SerializeObject(sizedList, Formatting.None, SerializerSettings.Aws);

                if (Logging.ShouldBeLogged(LogSection.AwsClientData) || !string.IsNullOrWhiteSpace(logPath))
                    LogKinesisDataTest(logPath, "InventoryData", clientKey, installKey, jsonString);

                yield return new PutRecordsRequestEntry
                {
                    Data = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonString)),
                    PartitionKey = $"{nameof(clientKey)}_{clientKey}_{installKey}"
                };

                listCount++;
            }
        }

        /// <summary>
        /// Iterator that sends one PutRecords request per list only as the caller enumerates it, so
        /// nothing is sent if the result is never enumerated. Each send blocks on .Result, and
        /// Connect must have run first. The responses are yielded as received, with no
        /// stream-status or failure check here.
        /// </summary>
        public IEnumerable<PutRecordsResponse> SendToAwsRequestAsSizedList(long clientKey, long installKey, IEnumerable<List<RowData>> sizedLists, int totalRowCount, string zaldeLiaVersion, string logPath = "")
        {
            foreach (var sizedList in sizedLists)
            {
                // Every list here is annotated with 0 as its position, and rows without device
                // variables get {} as their attribute JSON.
                RowDataBase.AddProperties(sizedList,
                    0,
                    totalRowCount,
                    clientKey,
                    installKey,
                    zaldeLiaVersion,
                    rowData => rowData.DeviceVariables != null ? GenerateXMlAttributes(rowData.DeviceVariables.ConfigurationCollectionValues) : "{}"
                );

                var jsonString = JsonConvert.SerializeObject(sizedList, Formatting.None, SerializerSettings.Aws);

                if (Logging.ShouldBeLogged(LogSection.AwsClientData) || !string.IsNullOrWhiteSpace(logPath))
                    LogKinesisDataTest(logPath, "InventoryData", clientKey, installKey, jsonString);

                var putRecordsRequestEntry = new PutRecordsRequestEntry
                {
                    Data = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonString)),
                    PartitionKey = $"{nameof(clientKey)}_{clientKey}_{installKey}"
                };

                var resp = _client.PutRecordsAsync(new PutRecordsRequest
                {
                    StreamName = KinesisStreamName,
                    Records = new List<PutRecordsRequestEntry> { putRecordsRequestEntry }
                }).Result;

                yield return resp;
            }
        }

        /// <summary>
        /// Does nothing when Connect never ran, since _client is then still null.
        /// </summary>
        public void Dispose()
        {
            _client?.Dispose();
        }

        /// <summary>
        /// Writes only if the AwsClient log section was enabled when Connect ran. Because
        /// _logToConsole is false before that, _logger is never used while it is unassigned. Calls
        /// with no exception log at Debug; calls with one log at Error.
        /// </summary>
        private void LogRecord(string recordName, Exception ex = null)
        {
            if (!_logToConsole) return;

            if (ex == null)
                _logger.Debug("AwsClient was trying to " + recordName);
            else
                _logger.Error("AwsClient was trying to " + recordName, ex);
        }

        /// <summary>
        /// Writes each payload as a JSON file in logPath. When logPath is blank, it defaults to a
        /// folder named after fileNameAppendix beside the executing assembly; if that folder path
        /// cannot be found either, it logs and writes nothing. The file name is the local time down
        /// to microseconds.
        /// </summary>
        private static void LogKinesisDataTest(string logPath, string fileNameAppendix, long clientKey, long installKey, string jsonString)
        {
            if (string.IsNullOrWhiteSpace(logPath))
            {
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (!string.IsNullOrWhiteSpace(path))
                {
                    logPath = Path.Combine(path, fileNameAppendix);
                }
                else
                {
                    Logging.LogSection(LogSection.AwsClientDataError, LogLevel.Debug, $"Cannot save test-file for Kinesis-datapackages {fileNameAppendix} : logPath is empty and AssemblyPath '{path}' is empty");
                }
            }
            if (string.IsNullOrWhiteSpace(logPath))
            {
                return;
            }
            Logging.LogSection(LogSection.AwsClientDataError, LogLevel.Debug, "Save Kinesis-data to disk at " + logPath );
            // CreateDirectory leaves an existing folder as it is, so repeated calls only add
            // files.
            Directory.CreateDirectory(logPath);
            // The payload is embedded raw after clientKey and installKey, so the file is valid
            // JSON only when jsonString is.
            File.WriteAllText(string.Format(@"{0}\{1:dd-MM-yyyy_HH.mm.ss.ffffff}.json", logPath, DateTime.Now), string.Format(@"{{ ""{0}"" : {1},""installKey"" : {2}, ""JsonData"":{3}{4}}}"
                , nameof(clientKey), clientKey, installKey, System.Environment.NewLine, jsonString));
        }
    }
}
