/*
 * Sends installation status and scanning-queue data to remote gRPC services. Each job reads a
 * message from a repository built from the shared configuration, then sends it through one of two
 * clients on the same channel. Every call carries the same metadata headers and a deadline five
 * minutes after the call starts. The jobs share no mutable state, so they may run in any order.
 */
using System;
using System.Threading.Tasks;
using Grpc.Core;
using Grpc.Net.Client;
using Ralvorix.InstallationData.GRPC;
using Ralvorix.ServiceStatusAPI.GRPC;
using PrineMex.Status.Data;

namespace PrineMex.Status
{
    /// <summary>
    /// Contains all the jobs that can be triggered by the ServiceStatus service.
    /// </summary>
    public sealed class StatusJobExecutor : IStatusJobExecutor, IDisposable
    {
        private readonly StatusInfoRepository _statusRepo;
        private readonly QueueInfoRepository _queueInfoRepository;
        private readonly IStatusServiceIntegrationConfiguration _config;
        /// <summary>
        /// Minutes added to the current UTC time to form each call's deadline.
        /// </summary>
        private readonly int BaseCancellationSpanTimeInMinutes = 5;
        private readonly InstallationDataService.InstallationDataServiceClient _installationDataClient;
        private readonly ScanningStatus.ScanningStatusClient _scanningQueueClient;

        /// <summary>
        /// The DateTime in which the gRPC calls that are done in the Status Service should arrive.
        /// </summary>
        public DateTime GrpcDeadline
        {
            // Recomputed on every read, so a call started at 12:00 UTC must finish by 12:05.
            get { return DateTime.UtcNow.AddMinutes(BaseCancellationSpanTimeInMinutes); }
        }

        public StatusJobExecutor(IStatusServiceIntegrationConfiguration config, GrpcChannel grpcChannel)
        {
            // The channel is checked before either repository is built, so a null channel fails
            // before anything is constructed.
            if (grpcChannel == null) throw new ArgumentNullException(nameof(grpcChannel));
            _statusRepo = new StatusInfoRepository(config);
            _queueInfoRepository = new QueueInfoRepository(config);

            _config = config;
            _installationDataClient = new InstallationDataService.InstallationDataServiceClient(grpcChannel);
             _scanningQueueClient = new ScanningStatus.ScanningStatusClient(grpcChannel);
        }
      
        public async Task SendStatusInfoPartialAsync()
        {
            // The partial and full jobs differ only in the message type asked of the repository.
            var statusInfoPartial = _statusRepo.GetStatusInfo(InstallationMessageType.Partial);
            await _installationDataClient.SendInstallationDataAsync(new SendInstallationDataRequest { Message = statusInfoPartial }, BuildMetadataHeaders(), GrpcDeadline);
        }

        public async Task SendStatusInfoFullAsync()
        {            
            var statusInfoFull = _statusRepo.GetStatusInfo(InstallationMessageType.Full);
            await _installationDataClient.SendInstallationDataAsync(new SendInstallationDataRequest { Message = statusInfoFull }, BuildMetadataHeaders(), GrpcDeadline);
        }

        public async Task SendQueueInfoAsync()
        {
            var queueInfo = _queueInfoRepository.GetScanningQueueMessage();
             // Unlike installation-data requests, the queue request carries the install and client
             // keys in its body as well as in the headers.
             await _scanningQueueClient.SendQueueInfoAsync(new SendQueueInfoRequest { Message = queueInfo, InstallKey = _config.InstallKey, ClientKey = _config.ClientKey }, BuildMetadataHeaders(), GrpcDeadline); 
        }

        private Metadata BuildMetadataHeaders()
        {
            // A fresh header set is built for every call.
            var metadata = new Metadata();
            metadata.Add("authorization", _config.GrpcAuthenticationToken);
            metadata.Add("onPremVersion", _config.LSVersion);
            metadata.Add("origin", "IT");

            return metadata;
        }       

        #region Dispose
        /// <summary>
        /// Releases nothing, and the channel passed in is not disposed here.
        /// </summary>
        public void Dispose()
        {

        }

        #endregion
    }
}
