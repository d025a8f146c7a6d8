/*
 * Every 10 seconds, opens a bidirectional gRPC stream to the edge command service and drains
 * queued commands. Each command goes to the command manager and is then acknowledged by sending
 * its receipt handle back on the same stream. The stream ends on the first response without a
 * receipt handle, when the server closes its side, or when the deadline or the cancellation token
 * expires. The job blocks its thread until the stream finishes, and the gRPC client is built once
 * and reused across runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using Ralvorix.EdgeCommand.GRPC;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public class LecMessageHandlerJob : LecJob
    {
        private readonly ILecCommandManager lecCommandManager;
        private readonly IGrpcChannelFactory grpcChannelFactory;

        /// <summary>
        /// Created on first use by GetClient and kept for the lifetime of the job.
        /// </summary>
        private EdgeCommandService.EdgeCommandServiceClient client;

        public LecMessageHandlerJob(
            ILecCommandManager lecCommandManager,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            ILecAuthenticationManager lecAuthenticationManager,
            ICloudJobStatusManager cloudJobStatusManager,
            IGrpcChannelFactory grpcChannelFactory) 
            : base(TimeSpan.FromSeconds(10), scanConfig, dateTimeService, lecAuthenticationManager, cloudJobStatusManager)
        {
            this.lecCommandManager = lecCommandManager ?? throw new ArgumentNullException(nameof(lecCommandManager));
            this.grpcChannelFactory = grpcChannelFactory ?? throw new ArgumentNullException(nameof(grpcChannelFactory));
        }

        protected override string ProcessName => nameof(LecMessageHandlerJob);

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            // This check sits outside the try, so a disabled sync records no status. It relies on
            // Execute having already returned for a null configuration.
            if (!this.CloudConfig.CanSyncToCloud)
            {
                return;
            }

            try
            {
                Logger.LogSection(LogSection.Unknown, LogLevel.Debug, "LecMessageHandlerJob - Handle Services message queue:", LoggingType.All);
                // Waits synchronously, so the job thread is held for the whole stream.
                this.Stream().GetAwaiter().GetResult();
                this.ChangeStatus(PrineMex.LECServiceAgent.Domain.CloudJobs.ProcessState.INFO);
            }
            catch (Exception error)
            {
                Logger.LogSection(LogSection.Unknown, LogLevel.Error, error,
                    "There was a problem processing the Lec message queue:", LoggingType.All);
                this.ChangeStatus(PrineMex.LECServiceAgent.Domain.CloudJobs.ProcessState.FAIL);
            }
        }

        private async Task Stream()
        {
            // The bearer token comes from the configuration that the base Execute may have just
            // passed through token processing.
            var headers = new Metadata
            {
                { "Authorization", $"Bearer {CloudConfig.AccessToken}" },
                { "Accept-Version", ScanConfig.ServiceVersion }
            };

            // A gRPC deadline covers the whole call, so the stream, including all messages and
            // acknowledgements, must finish within 3 seconds of this moment.
            var deadline = DateTime.UtcNow.AddSeconds(3);
            using var call = this.GetClient().Stream(headers, deadline);
            // A second limit of 30 seconds applies to the writes and reads; whichever of this and
            // the deadline runs out first ends the stream with an exception.
            using var cancelRequesting = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            // An empty request opens the exchange before any response is read.
            await call.RequestStream.WriteAsync(new EdgeCommandServiceStreamRequest(), cancelRequesting.Token);

            while (await call.ResponseStream.MoveNext(cancelRequesting.Token))
            {
                // Called after each received message, before the message is processed.
                cancelRequesting.TryReset();
                EdgeCommandServiceStreamResponse response = call.ResponseStream.Current;

                // An empty or missing receipt handle ends the loop without acknowledging that
                // response.
                if (IsEmptyResponse(response))
                {
                    break;
                }

                LecCommand lecMessage = this.CreateCommand(response);
                // The message is handled before it is acknowledged. If HandleMessage throws, the
                // receipt is never sent, the stream is abandoned and the job records FAIL.
                this.lecCommandManager.HandleMessage(lecMessage, CloudConfig.ScanningServerName);

                await call.RequestStream.WriteAsync(
                    new EdgeCommandServiceStreamRequest { ReceiptHandle = call.ResponseStream.Current.ReceiptHandle },
                    cancelRequesting.Token);
            }

            // Closes the request side only after a normal end of the loop; on an exception the
            // using blocks dispose the call instead.
            await call.RequestStream.CompleteAsync();
        }

        private EdgeCommandService.EdgeCommandServiceClient GetClient()
        {
            this.client ??= new EdgeCommandService.EdgeCommandServiceClient(this.grpcChannelFactory.GetChannel());
            return this.client;
        }

        private static bool IsEmptyResponse(EdgeCommandServiceStreamResponse response) =>
            string.IsNullOrEmpty(response.ReceiptHandle);

        private LecCommand CreateCommand(EdgeCommandServiceStreamResponse data)
        {
            // The body must be JSON that parses to an object; text that fails to parse throws here
            // and aborts the stream before acknowledgement.
            var body = JsonConvert.DeserializeObject<JObject>(data.Body);
            // An unparsable MessageId is replaced with a new random Guid, and OperationId fills
            // both TraceId and OperationId.
            return new LecCommand
            {
                Action = data.Action,
                EntityType = data.EntityName,
                Payload = body,
                MessageId = Guid.TryParse(data.MessageId, out Guid messageId) ? messageId : Guid.NewGuid(),
                TraceId = data.OperationId,
                OperationId = data.OperationId,
            };
        }
    }
}
