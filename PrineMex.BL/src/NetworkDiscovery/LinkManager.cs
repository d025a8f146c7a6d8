/*
 * Keeps track of links between OT hubs and this server, which are stored as hub link records. A
 * hub sends a linking request, which creates a pending record or resets an old one, and then polls
 * for its status. Once the link is approved, the hub receives key bytes from the encryption
 * manager, a certificate file and details about this server. Hubs later push encrypted status
 * packages that replace their sensor list and asset count. Each method that touches the database
 * opens its own ContextManager and disposes it in a finally block, so no context is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.NetworkDiscovery.OT.Security;
using PrineMex.Domain.Enums.NetworkDiscovery;
using PrineMex.Domain.OT;
using PrineMex.IBL.NetworkDiscovery;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IDL.Base;
using PrineMex.IDL.OT;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.BL.NetworkDiscovery
{
    public class LinkManager : ILinkManager
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly IEncryptionManagerOT encryptionManager;
        private readonly IOTHubLinkRepository hubLinkRepository;
        private readonly IOTSensorRepository sensorRepository;
        private readonly IFileSystem fileSystem;
        private readonly IScanConfig scanConfig;
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException before
        /// any field is used.
        /// </summary>
        public LinkManager(IDbContextFactory dbContextFactory, IEncryptionManagerOT encryptionManager, IOTHubLinkRepository hubLinkRepository, IOTSensorRepository sensorRepository, IFileSystem fileSystem, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.encryptionManager = encryptionManager ?? throw new ArgumentNullException(nameof(encryptionManager));
            this.hubLinkRepository = hubLinkRepository ?? throw new ArgumentNullException(nameof(hubLinkRepository));
            this.sensorRepository = sensorRepository ?? throw new ArgumentNullException(nameof(sensorRepository));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Sets the record to UnLinked and clears its security options and sync time. Later status
        /// polls then report UnLinked, and a new LinkingRequest resets the record instead of
        /// ignoring it.
        /// </summary>
        public void UnlinkRequest(Guid hubId)
        {
            Logger.LogSection(LogSection.OT, LogLevel.INFO, $"Processing unlink request with hubId {hubId}", LoggingType.PROD_LOG);

            var db = new ContextManager(dbContextFactory);

            try
            {
                var hubLink = hubLinkRepository.GetHubLinkByHubId(hubId, db.Context);
                hubLink.ApprovalStatus = LinkStatus.UnLinked;
                hubLink.SecurityOptions = null;
                hubLink.LastSynced = null;
                hubLinkRepository.UpdateAndSave(hubLink, db.Context);
            }
            finally
            {
                db.Dispose();
            }
        }

        public List<HubLink> GetApprovedHubLinks()
        {
            var db = new ContextManager(dbContextFactory);

            try
            {
                // ToList makes the query run here, while the context is still open, because the
                // finally block disposes it before the caller uses the result.
                return hubLinkRepository.GetAllAsNoTracking(db.Context).Where(t => t.ApprovalStatus == LinkStatus.Approved).ToList();
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// An unknown hub is answered with UnLinked and no record is created for it. Only an
        /// Approved record produces key material, and any other stored status throws
        /// InvalidOperationException.
        /// </summary>
        public async Task<LinkStatusResponse> LinkStatusRequest(LinkStatusRequest linkStatusRequest)
        {
            Logger.LogSection(LogSection.OT, LogLevel.INFO, "Link Status API is getting triggered", LoggingType.PROD_LOG);

            var db = new ContextManager(dbContextFactory);

            try
            {
                var hubLink = hubLinkRepository.GetHubLinkByHubId(linkStatusRequest.HubId, db.Context);

                if (hubLink is null)
                    return GetLinkStatusResponse(LinkStatus.UnLinked);

                Logger.LogSection(LogSection.OT, LogLevel.INFO, "Looking up hub link by hubId", LoggingType.PROD_LOG);

                // For Approved, key bytes are generated and the record is saved first, and only
                // then is the response built. This runs inside the try, so the context stays open
                // until the await completes. Each poll of an approved hub generates and stores new
                // security options, replacing the ones saved before.
                return hubLink.ApprovalStatus switch
                {
                    LinkStatus.PendingApproval => GetLinkStatusResponse(LinkStatus.PendingApproval),
                    LinkStatus.Rejected => GetLinkStatusResponse(LinkStatus.Rejected),
                    LinkStatus.UnLinked => GetLinkStatusResponse(LinkStatus.UnLinked),
                    LinkStatus.Approved => await GetApprovedLinkStatusResponse(CreateRsaKeyAndReturnBytes(hubLink, db.Context)),
                    _ => throw new InvalidOperationException($"Approval status is not between accepted statuses: ${hubLink.ApprovalStatus}"),
                };
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Only LinkStatus is set, so the cert, key, machine name and version keep their default
        /// values for non-approved answers.
        /// </summary>
        private static LinkStatusResponse GetLinkStatusResponse(LinkStatus linkStatus)
        {
            Logger.LogSection(LogSection.OT, LogLevel.INFO, "GetLinkStatusResponse", LoggingType.PROD_LOG);

            return new LinkStatusResponse
            {
                LinkStatus = linkStatus,
            };
        }

        /// <summary>
        /// Saves the security options that come with the key on the caller's still-open context,
        /// then returns only the key bytes for the response.
        /// </summary>
        private byte[] CreateRsaKeyAndReturnBytes(HubLink hubLink, IDbContext context)
        {
            var (rsaKey, securityOptions) = encryptionManager.GenerateRsaKey();
            hubLink.SecurityOptions = securityOptions;
            hubLinkRepository.UpdateAndSave(hubLink, context);
            return rsaKey;
        }

        private async Task<LinkStatusResponse> GetApprovedLinkStatusResponse(byte[] publicEncryptionKey)
        {
            Logger.LogSection(LogSection.OT, LogLevel.INFO, "GetApprovedLinkStatusResponse", LoggingType.PROD_LOG);

            // The certificate is looked up next to the executing assembly, in nlh/nlhttpcert.pem,
            // and read through IFileSystem so the read can be replaced in tests.
            var curDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            return new LinkStatusResponse
            {
                Cert = await fileSystem.File.ReadAllBytesAsync(Path.Combine(curDir!, "nlh", "nlhttpcert.pem")),
                MachineName = Environment.MachineName,
                PublicEncryptionKey = publicEncryptionKey,
                LinkStatus = LinkStatus.Approved,
                ServerVersion = scanConfig.ServiceVersion,
            };
        }

        /// <summary>
        /// Decrypts and deserializes the package first, outside the inner try, so a failure to
        /// decrypt propagates to the caller. For a hub with no record, nothing is changed.
        /// </summary>
        public void ProcessOtHubStatus(DataPackage dataPackage)
        {
            var db = new ContextManager(dbContextFactory);

            try
            {
                var context = db.Context;
                var statusInfo = DeserializedStatus(encryptionManager.DecryptDataPackage(dataPackage));
                var hubLink = hubLinkRepository.GetHubLinkByHubId(dataPackage.HubId, context);

                if (hubLink is not null)
                {
                    // The asset count is saved, then all existing sensors are removed, then the
                    // new ones are added. These steps are saved separately, so an exception
                    // partway is only logged, and the steps already done stay in effect. A null
                    // statusInfo makes the first assignment throw, which is caught here.
                    try
                    {
                        hubLink.TotalOTAssets = statusInfo.TotalAssets;
                        hubLinkRepository.UpdateAndSave(hubLink, context);
                        sensorRepository.RemoveSensorsFromHubLink(hubLink, context);

                        // The old sensors were already removed, so a null or empty list leaves the
                        // hub with no sensors.
                        if (statusInfo.Sensors?.Count > 0)
                            sensorRepository.AddRangeAndSave(PersistSensors(statusInfo.Sensors, hubLink.Id), context);
                    }
                    catch (Exception exc)
                    {
                        Logger.LogSection(LogSection.OT, LogLevel.ERROR, exc.GetInnermostException());
                    }
                }
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Only builds the entities; the caller saves them with AddRangeAndSave. Each sensor keeps
        /// the Id from its DTO and is attached to the record's integer Id, not to the hub's Guid.
        /// </summary>
        private static List<Sensor> PersistSensors(List<SensorDto> sensorsDto, int hubLinkId)
        {
            var sensors = new List<Sensor>();

            foreach (var sensorDto in sensorsDto)
            {
                var sensor = new Sensor
                {
                    Id = sensorDto.Id,
                    OTHubLinkId = hubLinkId,
                    Name = sensorDto.Name,
                    Domain = sensorDto.Domain,
                    Status = sensorDto.Status,
                };

                sensors.Add(sensor);
            }

            return sensors;
        }

        /// <summary>
        /// Returns null instead of throwing when the payload cannot be parsed, after logging the
        /// innermost exception.
        /// </summary>
        private static StatusInfo DeserializedStatus(string payload)
        {
            Logger.LogSection(LogSection.OT, LogLevel.INFO, "DeserializeStatus", LoggingType.PROD_LOG);

            StatusInfo statusInfo = null;

            try
            {
                statusInfo = JsonSerializer.Deserialize<StatusInfo>(payload);
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.OT, LogLevel.ERROR, e.GetInnermostException());
            }

            return statusInfo;
        }

        public HubLink GetHubLink(Guid hubId)
        {
            var db = new ContextManager(dbContextFactory);
            try
            {
                return hubLinkRepository.GetHubLinkByHubId(hubId, db.Context);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// A repeated request from a hub that is already Approved or PendingApproval changes
        /// nothing. Any other existing status is reset to pending, and an unknown hub gets a new
        /// pending record. Errors are logged and rethrown with throw, which keeps the original
        /// stack trace.
        /// </summary>
        public async Task LinkingRequest(LinkingRequest linkingRequest)
        {
            Logger.LogSection(LogSection.OT, LogLevel.INFO, "Processing link request with hubId and hostname", LoggingType.PROD_LOG);

            var db = new ContextManager(dbContextFactory);
            try
            {
                var context = db.Context;
                var hubLink = hubLinkRepository.GetHubLinkByHubId(linkingRequest.HubId, context);

                if (hubLink is not null)
                {
                    if (hubLink.ApprovalStatus == LinkStatus.Approved || hubLink.ApprovalStatus == LinkStatus.PendingApproval)
                        return;

                    Logger.LogSection(LogSection.OT, LogLevel.INFO, $"Found existing link record with hubId {linkingRequest.HubId}, unlinking...");
                    // ResetLinkRequest opens a second context and reads the record again, separate
                    // from the context in use here.
                    ResetLinkRequest(linkingRequest.HubId);
                }
                else
                {
                    Logger.LogSection(LogSection.OT, LogLevel.INFO, "Going to create a new hublink with linking request");
                    await CreateHubLinkWithLinkingRequest(linkingRequest, context);
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OT, LogLevel.ERROR, ex.GetInnermostException());
                throw;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Puts the record back into PendingApproval and clears its key options and sync time. It
        /// also stamps a new request date from dateTimeService.
        /// </summary>
        private void ResetLinkRequest(Guid hubId)
        {
            var db = new ContextManager(dbContextFactory);

            try
            {
                var hubLink = hubLinkRepository.GetHubLinkByHubId(hubId, db.Context);
                hubLink.ApprovalStatus = LinkStatus.PendingApproval;
                hubLink.SecurityOptions = null;
                hubLink.LastSynced = null;
                hubLink.LinkRequestDate = dateTimeService.GetDatabaseDateTime();
                hubLinkRepository.UpdateAndSave(hubLink, db.Context);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// The new record starts as PendingApproval, names this server from scanConfig, and takes
        /// the hub name from the request's MachineName. SaveChangesAsync on the passed context is
        /// what writes it.
        /// </summary>
        private async Task<HubLink> CreateHubLinkWithLinkingRequest(LinkingRequest linkingRequest, IDbContext context)
        {
            var createdTime = dateTimeService.GetDatabaseDateTime();

            var newLinkingRequest = new HubLink
            {
                HubId = linkingRequest.HubId,
                HubName = linkingRequest.MachineName,
                ApprovalStatus = LinkStatus.PendingApproval,
                LinkRequestDate = createdTime,
                ServerName = scanConfig.ThisServer,
                TotalOTAssets = linkingRequest.TotalAssets,
            };

            var addedHubLink = hubLinkRepository.Add(newLinkingRequest, context);
            await context.SaveChangesAsync();

            return addedHubLink;
        }

        public async Task<string> EncryptResponse(LinkStatusResponse linkingResponse)
        {
            // The whole response is serialized to JSON, then encrypted as one string by a new
            // SymmetricRalvorixEncryption instance on each call.
            var responseString = JsonSerializer.Serialize(linkingResponse);
            var cryptor = new SymmetricRalvorixEncryption();
            return await cryptor.EncryptAsync(responseString);
        }

        public void UpdateLastSync(Guid hubId)
        {
            Logger.LogSection(LogSection.OT, LogLevel.INFO, $"Processing hubLink {hubId}");
            var db = new ContextManager(dbContextFactory);

            try
            {
                var hubLink = hubLinkRepository.GetHubLinkByHubId(hubId, db.Context);
                // The sync time comes from the database instance's GetDBDate, not from
                // dateTimeService as in the other methods.
                hubLink.LastSynced = PrineMex.DL.Infrastructure.DB.Instance.GetDBDate();
                hubLinkRepository.UpdateAndSave(hubLink, db.Context);
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
