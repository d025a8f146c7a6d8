/*
 * Turns scan data into Kinesis payloads and sends them. GetRecordChunks splits a record list into
 * groups whose JSON envelope stays under a byte limit. GetAssetsChunks turns each row table into
 * one PutRecordsRequestEntry, an Assets array headed by a progress metadata object. PutAssets
 * pulls those entries in slices and yields each response. All three are iterators, so
 * serialization and sending happen only as the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Amazon.Kinesis;
using Amazon.Kinesis.Model;
using PrineMex.ISA.DBProducer;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using PrineMex.Utilities.JSON;
using System.Threading;
using System.Net;
using System.IO;
using PrineMex.Domain.DBProducer;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;


namespace Ralvorix.DbProducer.SA
{
    public partial class KinesisServiceAgent : IKinesisServiceAgent, IDisposable
    {
        #region Record chunker

        /// <summary>
        /// Packs records in order so that each chunk's size stays below maximum; the size counts
        /// the envelope prefix, the records' UTF-8 bytes, the commas between them and the suffix.
        /// With maximum 100 and 40-byte records, the first test is 12+1+40+1=54 and length becomes
        /// 52. The second is 52+1+40+1=94 and length becomes 93. The third is 135, so the
        /// two-record chunk is yielded and the next chunk starts at 12+40=52. An empty record list
        /// yields nothing.
        /// </summary>
        static IEnumerable<RecordChunk> GetRecordChunks(TransferData transferData, int maximum)
        {
            var prefixLength = Encoding.UTF8.GetBytes(@"{""Assets"": [").Length;
            var suffixLength = Encoding.UTF8.GetBytes("}").Length;              // }
            var divider = Encoding.UTF8.GetBytes(",").Length;             // ,
            var length = 0;
            var chunk = new RecordChunk();
            var recordCount = transferData.Records.Count;
            length += prefixLength;

            for (var recordNumber = 0; recordNumber < recordCount; recordNumber++)
            {
                var record = transferData.Records[recordNumber];

                // URLs are decoded in place on the record itself, so the caller's TransferData
                // sees the decoded value as well.
                if (record.Object?.StartsWith("http", StringComparison.InvariantCultureIgnoreCase) ?? false)
                {
                    record.Object = WebUtility.UrlDecode(record.Object);
                }
                var rawChunk = JsonConvert.SerializeObject(record, Formatting.None, PrineMex.Utilities.JSON.SerializerSettings.Aws);
                var recordBytes = Encoding.UTF8.GetBytes(rawChunk);

                if (length + divider + recordBytes.Length + suffixLength < maximum)
                {
                    var separator = chunk.GetRecords().HasAny();
                    length += recordBytes.Length + (separator ? divider : 0);
                    chunk.GetRecords().Add(record);
                    if (recordNumber == recordCount - 1)
                    {
                        length += suffixLength;
                        yield return chunk;
                    }
                }
                else
                {
                    // The current chunk is yielded, and the record that did not fit opens the next
                    // chunk.
                    yield return chunk;
                    chunk = new RecordChunk();
                    chunk.GetRecords().Add(record);
                    length = prefixLength + recordBytes.Length;
                    if (recordNumber == recordCount - 1)
                    {
                        length += suffixLength;
                        yield return chunk;
                    }
                }
            }
        }

        #endregion

        static IEnumerable<PutRecordsRequestEntry> GetAssetsChunks(IEnumerable<List<RowData>> recordTables, long tableCount, string lsVersion, string logUserName, string action, string scanUserName)
        {
            long tableSent = 0;
            string rtJson;

            foreach (var recordTable in recordTables)
            {
                var tableSize = recordTable.LongCount();
                tableSent += tableSize;

                // Progress is cumulative over tables. With tableCount 400 and tables of 100 and
                // 300 rows, it reports 25 and then 100. Convert.ToInt16 rounds to the nearest
                // whole number, and a tableCount of 0 reports 0.
                var progress = (tableCount != 0) ? (tableSent / (double)tableCount * 100) : 0;
                var newProgress = Convert.ToInt16(progress);

                KinesisMetaData metaData = new KinesisMetaData()
                {
                    Size = tableSize,
                    Progress = newProgress,
                    Total = 100,
                    LsVersion = lsVersion
                };

                var MetaData = JsonConvert.SerializeObject(new Dictionary<string, KinesisMetaData> { { "__MetaData", metaData } },
                    Formatting.None, PrineMex.Utilities.JSON.SerializerSettings.Aws);
                rtJson = JsonConvert.SerializeObject(recordTable.Select(it => it.Data).ToArray(),
                    Formatting.None, PrineMex.Utilities.JSON.SerializerSettings.Aws);

                // Splices the metadata object in front of the rows. Dropping the row array's
                // leading bracket and keeping its closing one gives {"Assets":
                // [{"__MetaData":...},row,...]}. For an empty table, the array's remaining ]
                // closes the list with no comma.
                rtJson = "{\"Assets\": [" + MetaData.Trim().TrimEnd(']') + (recordTable.Count > 0 ? "," : "") + rtJson.Trim().TrimStart('[') + "}";
                
                if (Logging.ShouldBeLogged(LogSection.SAKinesis, LogLevel.Info) || !String.IsNullOrWhiteSpace(logUserName))
                {
                    LogKinesis(logUserName, "PushScan", action, scanUserName, rtJson);
                }

                // Every entry from one call shares the partition key PushScan-action-scanUserName.
                var newRt = new PutRecordsRequestEntry()
                {
                    Data = new MemoryStream(Encoding.UTF8.GetBytes(rtJson)),    // JSON Format the record and then put it
                    PartitionKey = $"{@"PushScan"}-{action}-{scanUserName}"
                };
                yield return newRt;
            }
        }

        public IEnumerable<PutRecordsResponse> PutAssets(IEnumerable<List<RowData>> recordTables, long tableCount, string lsVersion, string logUserName, string action, string scanUserName)
        {
            // If the stream is unavailable the caller gets a single null, and enumeration then
            // ends without sending.
            if (!IsStreamAvailableAsync().Result)
            {
                yield return null;
                yield break;
            }

            var records = GetAssetsChunks(recordTables, tableCount, lsVersion, logUserName, action, scanUserName);

            // Each slice produced by Slice(5) becomes one PutRecords request.
            foreach (var recordBatch in records.Slice(5))
            {
                PutRecordsResponse response = null;
                var request = new PutRecordsRequest
                {
                    StreamName = KinesisStreamName,
                    Records = recordBatch.ToList()
                };

                try
                {
                    // A failed call is logged and swallowed: response stays null, nothing is
                    // yielded for that slice, and the next slice is still sent. After a successful
                    // call, the thread sleeps half a second before continuing.
                    response = KinesisClient.PutRecordsAsync(request).Result;
                    Thread.Sleep(500);
                }
                catch (Exception ex)
                {
                    LogError("Problem putting data on the Kinesis stream", ex);
                }

                if (response != null)
                {
                    yield return response;
                }

                // This runs once the caller resumes after a yielded response, or straight away
                // when nothing was yielded.
                request.Records.ForEach(item => item.Data.Close()); // Garbage Collector cannot collect the memory data unless the stream is closed first
                request = null;
            }               
        }
    }
}
