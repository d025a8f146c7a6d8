/*
 * Receives encrypted data from OT hubs, manages each hub's link approval and key material, and
 * turns the hub's module trees into assets, module rows and sensor rows. A hub first sends a
 * linking request, which creates or resets a pending HubLink. Its later status requests return a
 * certificate and a freshly generated public key once the link is accepted, and the matching
 * private key is stored encrypted on the HubLink. Asset and status packets are decrypted with that
 * stored key, deserialized, and written through the repositories. Most methods open and dispose
 * their own ContextManager, so one packet usually spans several database contexts rather than one
 * transaction.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.OT.Security;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Enums.OT;
using PrineMex.Domain.OT;
using PrineMex.IBL.OT;
using PrineMex.IDL;
using PrineMex.IDL.OT;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.MacAddresses;
using System;
using System.Configuration;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.IO.Abstractions;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.Json;
using Module = PrineMex.Domain.OT.Module;

namespace PrineMex.BL.OT
{
    /// <summary>
    /// Orchestrates hub linking and OT data ingestion over the injected repositories; it holds no
    /// mutable state of its own, and every call works only from its arguments and the database.
    /// </summary>
    public class OTManager : IOTManager
    {
        private readonly IScanConfig scanConfig;
        private readonly IAssetRepository assetRepository;
        private readonly IOTModuleRepository moduleRepository;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IOTBusConfigRepository busConfigRepository;
        private readonly IOTHubLinkRepository hubLinkRepository;
        /// <summary>
        /// Encrypts and decrypts the stored RSA private key XML kept in HubLink.SecurityOptions.
        /// </summary>
        private readonly IDataEncryption dataEncryption;
        private readonly IOTSensorRepository sensorRepository;
        /// <summary>
        /// Used only to read the certificate file shipped beside the executing assembly.
        /// </summary>
        private readonly IFileSystem fileSystem;
        private readonly IDateTimeService dateTimeService;

        public OTManager(
            IScanConfig scanConfig,
            IAssetRepository assetRepository,
            IOTModuleRepository moduleRepository,
            IDbContextFactory dbContextFactory,
            IOTBusConfigRepository busConfigRepository,
            IOTHubLinkRepository hubLinkRepository,
            IDataEncryption dataEncryption,
            IOTSensorRepository sensorRepository,
            IFileSystem fileSystem,
            IDateTimeService dateTimeService)
        {
            // A missing repository or service makes construction fail at once, instead of failing
            // later inside a hub request.
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.moduleRepository = moduleRepository ?? throw new ArgumentNullException(nameof(moduleRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.busConfigRepository = busConfigRepository ?? throw new ArgumentNullException(nameof(busConfigRepository));
            this.hubLinkRepository = hubLinkRepository ?? throw new ArgumentNullException(nameof(hubLinkRepository));
            this.dataEncryption = dataEncryption ?? throw new ArgumentNullException(nameof(dataEncryption));
            this.sensorRepository = sensorRepository ?? throw new ArgumentNullException(nameof(sensorRepository));
            this.fileSystem = fileSystem;
            this.dateTimeService = dateTimeService;
        }

        public void HandleOTAssetJson(DataPackage dataPackage)
        {
            // This throws for a hub whose link is Removed, so such a packet is rejected before any
            // decryption or database write.
            var rsaKey = GetKeyFromHubLink(dataPackage.HubId);

            var hybridEncryption = new HybridEncryption();
            var decryptedPacket = hybridEncryption.DecryptToString(rsaKey, dataPackage.EncryptedPacket);
            // A null result means the whole packet failed to deserialize; that failure was already
            // logged, and the method returns without touching LastSynced.
            var modules = DeserializeJson(decryptedPacket);

            if (modules == null)
            {
                return;
            }

            var moduleCount = modules.Count;
            // Starts at -1 so that the increment at the top of the loop makes it the zero-based
            // position of the current element, including elements that are skipped.
            var index = -1;

            foreach (var module in modules)
            {
                index++;
                if (module == null)
                {
                    // The Id is read from the failed element when the packet is an array.
                    var root = JsonDocument.Parse(decryptedPacket).RootElement;
                    // For an array packet, only the element at this position is re-read, e.g. the
                    // third element for index 2. For a single-object packet the whole text is
                    // used. GetJsonId returns null when no Id is present.
                    var id = this.GetJsonId(root.ValueKind == JsonValueKind.Array ? root[index].GetRawText() : decryptedPacket);

                    Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Module failed deserialization with id: " + id);

                    continue;
                }

                // Each module gets its own context, so a failure on one module does not leave
                // tracked entities in the context used by the next.
                var contextManager = new ContextManager(this.dbContextFactory);

                try
                {
                    // Order matters: ids are stamped through the module tree first, then the root
                    // asset is saved so its Id can be set on the module, then nested assets are
                    // saved, and finally the module graph is replaced in the module tables.
                    var mappedModule = this.SetModuleIds(module);
                    var asset = this.AddOrUpdateAsset(mappedModule, contextManager.Context);
                    mappedModule.AssetId = asset.Id;
                    mappedModule = this.AddOrUpdateModule(mappedModule, contextManager.Context);
                    this.AddModule(mappedModule, contextManager.Context);
                }
                finally
                {
                    contextManager.Dispose();
                }
            }

            // This is reached only after every element has been processed; an exception escaping
            // the loop leaves LastSynced unchanged.
            this.UpdateLastSync(dataPackage.HubId);
        }

        /// <summary>
        /// Creates or updates an asset for nested modules exactly two levels below the root, across
        /// both bus config layers. Each of those modules inherits the root module's FirstSeen and
        /// LastChanged before its asset is built, and its AssetId is then set from the saved asset.
        /// Modules nested any deeper are not given assets here.
        /// </summary>
        private Module AddOrUpdateModule(Module module, IDbContext context)
        {
            foreach (var bcModule in module.BusConfigs.SelectMany(b => b.Modules))
            {
                bcModule.FirstSeen = module.FirstSeen;
                bcModule.LastChanged = module.LastChanged;
                var bcModuleAsset = this.AddOrUpdateAsset(bcModule, context);

                bcModule.AssetId = bcModuleAsset.Id;
            }

            // Walks root bus configs, then their modules, then those modules' bus configs, and
            // then their modules. These are the grandchild modules, two bus config layers down.
            foreach (var bcModule in module.BusConfigs.SelectMany(b => b.Modules).SelectMany(m => m.BusConfigs).SelectMany(b => b.Modules))
            {
                bcModule.FirstSeen = module.FirstSeen;
                bcModule.LastChanged = module.LastChanged;
                var bcModuleAsset = this.AddOrUpdateAsset(bcModule, context);

                bcModule.AssetId = bcModuleAsset.Id;
            }

            return module;
        }

        public void UpdateLastSync(Guid hubGuid)
        {
            var contextManager = new ContextManager(this.dbContextFactory);
            try
            {
                var value = hubLinkRepository.GetHubLinkByHubId(hubGuid, contextManager.Context);
                // The timestamp comes from the database clock via DB.Instance, not from the
                // injected date time service.
                value.LastSynced = DB.Instance.GetDBDate();
                hubLinkRepository.UpdateAndSave(value, contextManager.Context);
            }
            finally
            {
                contextManager.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the 2048-bit RSA key whose private XML HandleHubLink stored encrypted on the
        /// link. Only a Removed status is refused here; Pending and Denied links still reach
        /// decryption.
        /// </summary>
        private RsaKey GetKeyFromHubLink(Guid hubId)
        {
            var contextManager = new ContextManager(this.dbContextFactory);
            try
            {
                var hub = hubLinkRepository.GetHubLinkByHubId(hubId, contextManager.Context);

                if (hub.ApprovalStatus == LinkStatus.Removed)
                {
                    Logger.LogSection(LogSection.Hubs, LogLevel.Error, $"Hub {hub.HubId} is not approved.");
                    throw new InvalidOperationException($"Hub {hub.HubId} is not approved.");
                }

                var decryptedKey = this.dataEncryption.Decrypt(hub.SecurityOptions);

                return new RsaKey(2048, decryptedKey);
            }
            finally
            {
                contextManager.Dispose();
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the JSON cannot be parsed; any exception is logged
        /// at the innermost level and swallowed.
        /// </summary>
        public List<Module> DeserializeJson(string json)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Deserializing DataPacket Package JSON");

            List<Module> deserializedPackage = null;
            var options = new JsonSerializerOptions();
            // The converter is registered for Module elements, and HandleOTAssetJson accepts a
            // packet whose root is either an array or a single object.
            options.Converters.Add(new SingleOrArrayJsonConverter<Module>());
            try
            {
                deserializedPackage = JsonSerializer.Deserialize<List<Domain.OT.Module>>(json, options);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException());
            }
            return deserializedPackage;
        }

        public StatusInfo DeserializeHubStatus(string json)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Deserializing DataPacket Package JSON");

            StatusInfo? deserializedPackage = null;

            try
            {
                deserializedPackage = JsonSerializer.Deserialize<StatusInfo>(json);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException());
            }

            // On a parse failure this returns null; the null-forgiving operator only silences the
            // compiler warning.
            return deserializedPackage!;
        }

        /// <summary>
        /// This is idempotent for hubs that are already Accepted or Pending. A hub that is Denied
        /// or Removed is put back to Pending, and an unknown hub gets a new Pending link. Any
        /// failure is logged and then rethrown to the caller.
        /// </summary>
        public async Task LinkingRequest(LinkingRequest linkingRequest)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Link Request");

            try
            {
                var contextManager = new ContextManager(this.dbContextFactory);
                try
                {
                    var hub = this.hubLinkRepository.GetHubLinkByHubId(linkingRequest.HubId, contextManager.Context);

                    if (hub != null)
                    {
                        if (hub.ApprovalStatus == LinkStatus.Accepted || hub.ApprovalStatus == LinkStatus.Pending)
                        {
                            return;
                        }
                        else
                        {
                            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Hub Exists but was Removed");
                            // SetRequestPending opens its own context and reloads the link, rather
                            // than reusing the entity loaded above.
                            this.SetRequestPending(linkingRequest.HubId);
                            return;
                        }
                    }
                    Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "First Time Hub Link");
                    await this.CreateHubLink(linkingRequest, contextManager.Context);
                }
                finally
                {
                    contextManager.Dispose();
                }
            }
            catch(Exception ex)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException());
                throw;
            }
            
        }

        /// <summary>
        /// Marking the link Removed makes GetKeyFromHubLink reject further packets. Clearing
        /// SecurityOptions drops the stored private key, so a later acceptance must issue a new key
        /// pair.
        /// </summary>
        public void UnlinkRequest(Guid hubId)
        {
            var contextManager = new ContextManager(this.dbContextFactory);
            try
            {
                var hub = this.hubLinkRepository.GetHubLinkByHubId(hubId, contextManager.Context);

                hub.ApprovalStatus = LinkStatus.Removed;
                hub.SecurityOptions = null;
                hub.LastSynced = null;

                this.hubLinkRepository.UpdateAndSave(hub, contextManager.Context);
            }
            finally
            {
                contextManager.Dispose();
            }

        }

        /// <summary>
        /// This reset clears the key and the sync time, so a re-pending hub cannot decrypt with an
        /// earlier key; the request date is restamped from the database clock.
        /// </summary>
        public void SetRequestPending(Guid hubId)
        {
            var contextManager = new ContextManager(this.dbContextFactory);

            try
            {
                var hub = this.hubLinkRepository.GetHubLinkByHubId(hubId, contextManager.Context);

                hub.ApprovalStatus = LinkStatus.Pending;
                hub.SecurityOptions = null;
                hub.LastSynced = null;
                hub.LinkRequestDate = dateTimeService.GetDatabaseDateTime();
                this.hubLinkRepository.UpdateAndSave(hub, contextManager.Context);
            }
            finally
            {
                contextManager.Dispose();
            }

        }

        public HubLink GetHubLink(Guid hubId)
        {
            var contextManager = new ContextManager(this.dbContextFactory);

            try
            {
                 return this.hubLinkRepository.GetHubLinkByHubId(hubId, contextManager.Context);
            }
            finally
            {
                contextManager.Dispose();
            }
        }

        public List<HubLink> GetApprovedHubLinks()
        {
            var contextManager = new ContextManager(this.dbContextFactory);

            try
            {
                // The filter keeps only Accepted links; Pending, Denied and Removed links are left
                // out.
                return hubLinkRepository.GetAll(contextManager.Context).Where(h => h.ApprovalStatus == LinkStatus.Accepted).ToList();
            }
            finally
            {
                contextManager.Dispose();
            }
        }
        /// <summary>
        /// Accepts a request from a Hub containing its Guid and sends back either certificate file or returns a Status of the pending link request. 
        /// </summary>
        /// <param name="linkStatusRequest"></param>
        /// <returns>
        /// Returns a LinkStatusResponse that contains either a certificate file or a Status telling the Hub they are in Pending, Denied, or Removed status. If the Hub doesn't exist it will return a Removed status.
        /// </returns>
        public async Task<LinkStatusResponse> LinkStatusRequest(LinkStatusRequest linkStatusRequest)
        {
            var contextManager = new ContextManager(this.dbContextFactory);

            try
            {
                var hubLink = hubLinkRepository.GetHubLinkByHubId(linkStatusRequest.HubId, contextManager.Context);
                if (hubLink == null)
                {
                    // An unknown hub is answered with Removed rather than an error, so the hub
                    // sees the same response as after an unlink.
                    return OTStatusResponseFactory(LinkStatus.Removed);
                }
                Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Hub Status Request");
                switch (hubLink.ApprovalStatus)
                {
                    case LinkStatus.Accepted:
                        {
                            // A new key pair is generated on every status request for an accepted
                            // hub, and it overwrites the stored private key. Packets encrypted
                            // with a public key from an earlier response will no longer decrypt.
                            byte[] rawPublicKey = this.HandleHubLink(hubLink, contextManager.Context);
                            
                            return await CreateOTResponse(rawPublicKey);
                        }
                    case LinkStatus.Pending:
                        return OTStatusResponseFactory(LinkStatus.Pending);
                    case LinkStatus.Denied:
                        return OTStatusResponseFactory(LinkStatus.Denied);
                    case LinkStatus.Removed:
                        return OTStatusResponseFactory(LinkStatus.Removed);
                    default:
                        // This is reached only for an ApprovalStatus value outside the four
                        // handled cases.
                        throw new InvalidOperationException($"{hubLink.ApprovalStatus} was not a possible value.");
                }
            }
            finally
            {
                contextManager.Dispose();
            }
        }

        private async Task<LinkStatusResponse> CreateOTResponse(byte[] rawPublicKey)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Creating Issued Cert Response Model");
            // The certificate is looked up in a Keys folder next to the running assembly. If
            // public.cer is missing, the file read throws and the request fails.
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var linkStatusResponse = new LinkStatusResponse
            {
                MachineName = Environment.MachineName,
                Cert = await this.fileSystem.File.ReadAllBytesAsync(Path.Combine(path, "Keys", "public.cer")),
                PublicEncryptionKey = rawPublicKey,
                LinkStatus = LinkStatus.Accepted,
                ServerVersion = this.scanConfig.ServiceVersion
            };

            return linkStatusResponse;
        }

        /// <summary>
        /// Serializes the whole response to JSON and then applies the symmetric encryption, so the
        /// caller receives ciphertext text rather than JSON.
        /// </summary>
        public async Task<string> EncryptResponse(LinkStatusResponse linkingResponse)
        {
            var data = JsonSerializer.Serialize(linkingResponse);
            var SLEncryption = new SymmetricRalvorixEncryption();
            return await SLEncryption.EncryptAsync(data);
        }

        private byte[] HandleHubLink(HubLink hubLink, IDbContext contextManager)
        {
            // The private half is serialized with ToXmlString(true), which includes the private
            // parameters, and is stored only in encrypted form. The public half is returned raw
            // for the hub to use when encrypting.
            var rsaKey = new RsaKey(2048);
            var rawPublicKey = rsaKey.ExportPublicKey();

            var encryptedKey = dataEncryption.Encrypt(rsaKey.ToXmlString(true));
            hubLink.SecurityOptions = encryptedKey;
            this.hubLinkRepository.UpdateAndSave(hubLink, contextManager);
            
            return rawPublicKey;
        }

        private async Task<HubLink> CreateHubLink(LinkingRequest linkingRequest, IDbContext context)
        {
            var hub = new HubLink
            {
                HubId = linkingRequest.HubId,
                HubName = linkingRequest.MachineName,
                ApprovalStatus = LinkStatus.Pending,
                LinkRequestDate = this.dateTimeService.GetDatabaseDateTime(),
                ServerName = this.scanConfig.ThisServer,
                TotalOTAssets = linkingRequest.TotalAssets
            };
            // The new link is added and then saved through the caller's context; LinkingRequest
            // disposes that context after the await completes.
            var newHubLink = this.hubLinkRepository.Add(hub, context);
            await context.SaveChangesAsync();
            return newHubLink;
        }

        /// <summary>
        /// Builds a response that carries only the status, with no certificate or key; the log text
        /// is the same for every status passed in.
        /// </summary>
        private static LinkStatusResponse OTStatusResponseFactory(LinkStatus linkStatus) 
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Create Removed Response Model");

            var linkStatusResponse = new LinkStatusResponse
            {
                LinkStatus = linkStatus
            }; 
            return linkStatusResponse;
        }

        /// <summary>
        /// Builds a candidate asset from the module and then looks for an existing asset for the
        /// same module in a separate context. An existing asset is merged and saved; otherwise the
        /// candidate is saved. If saving throws, the error is logged and the unsaved candidate
        /// built from the module is returned.
        /// </summary>
        private Asset AddOrUpdateAsset(Module module, IDbContext context)
        {
            var assetToAdd = this.AddOrUpdateAsset(module);
            var existingAsset = this.GetModuleAssetByUuid(module);

            try
            {
                if (existingAsset != null)
                {
                    // Reactivation defaults to true when the server cache or this server's entry
                    // is absent.
                    var reactivateAssets = this.scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;
                    existingAsset = UpdateExistingAsset(existingAsset, assetToAdd, reactivateAssets);
                    assetToAdd = this.GetMatchAndSave(existingAsset, context);
                }
                else
                {
                    assetToAdd = this.GetMatchAndSave(assetToAdd, context);
                }
            }
            catch (DbUpdateException ex)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException(), "Failed to update the database for the module asset.");
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException(), "Failed to add or update the module asset.");
            }

            return assetToAdd;
        }

        private Asset GetMatchAndSave(Asset assetToAdd, IDbContext context)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Getting Matching Asset and Saving");

            // GetModuleAndUpsertAsset returns an empty new Asset when the repository throws, so a
            // null here comes only from the repository returning null.
            var matchingAsset = this.GetModuleAndUpsertAsset(assetToAdd, context);
            if (matchingAsset == null)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "No matching Asset Found Addto Database.");
                return null;
            }

            return matchingAsset;
        }

        private Asset GetModuleAndUpsertAsset(Asset assetToStage, IDbContext context)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Upsert Asset to the Database");


            Asset processedAsset = new Asset();
            try
            {
                processedAsset = this.assetRepository.AddOrUpdateAndSave(assetToStage, context);
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, exception.GetInnermostException());
            }

            return processedAsset;
        }

        /// <summary>
        /// Merges newly scanned values into a stored asset. Name, type and description are passed
        /// with their lock flags, and site and MAC with a constant true. Scan bookkeeping fields
        /// are always overwritten.
        /// </summary>
        public Asset UpdateExistingAsset(Asset existingAsset, Asset newAsset, bool reactivateAssets)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Updating Existing Asset");


            existingAsset.AssetName = Utils.GetValueToAssign(existingAsset.AssetName, newAsset.AssetName, existingAsset.AssetNameLock);
            existingAsset.Assettype = Utils.GetValueToAssign(existingAsset.Assettype, newAsset.Assettype, existingAsset.AssetTypeLock);

            //KeepLastIpAddressOnScanFlag can be retrieved from settings
            var keepLastIpAddressOnScanFlag = (ConfigurationManager.AppSettings["KeepLastIpAddressOnScanFlag"] ?? string.Empty) == "on_nonvmhost_scan";
            if ((string.IsNullOrWhiteSpace(existingAsset.IPAddress) || keepLastIpAddressOnScanFlag) && !string.IsNullOrWhiteSpace(newAsset.IPAddress) || IpTools.IsPublicIp(existingAsset.IPAddress) && IpTools.IsPrivateIp(newAsset.IPAddress))
            {
                existingAsset.IPAddress = newAsset.IPAddress;
                existingAsset.IPNumeric = newAsset.IPNumeric;
            }
            existingAsset.SiteID = Utils.GetValueToAssign(existingAsset.SiteID, newAsset.SiteID, true);
            existingAsset.Mac = Utils.GetValueToAssign(existingAsset.Mac, newAsset.Mac, true);
            existingAsset.Description = Utils.GetValueToAssign(existingAsset.Description, newAsset.Description, existingAsset.Descriptionlock);
            existingAsset.ScannedBy = newAsset.ScannedBy;
            existingAsset.Lastseen = newAsset.Lastseen;

            // Only the first custom entry of each asset is merged, and only when both assets have
            // at least one entry.
            if ((existingAsset.AssetCustom?.Any() ?? false) && (newAsset.AssetCustom?.Any() ?? false))
            {
                AssetCustom existingAssetCustom = existingAsset.AssetCustom[0];
                AssetCustom newAssetCustom = newAsset.AssetCustom[0];

                if (reactivateAssets)
                {
                    // State is copied from the scan only when reactivation is enabled; otherwise
                    // the stored state is kept.
                    existingAssetCustom.State = newAssetCustom.State;
                }

                existingAssetCustom.Manufacturer = Utils.GetValueToAssign(existingAssetCustom.Manufacturer, newAssetCustom.Manufacturer, existingAssetCustom.ManufacturerLock);
                existingAssetCustom.Model = Utils.GetValueToAssign(existingAssetCustom.Model, newAssetCustom.Model, existingAssetCustom.ModelLock);
                existingAssetCustom.Serialnumber = Utils.GetValueToAssign(existingAssetCustom.Serialnumber, newAssetCustom.Serialnumber, existingAssetCustom.SerialnumberLock);
                // Keeps the previous scanned serial when the scan reports none, e.g. an empty new
                // serial leaves the existing value unchanged.
                existingAssetCustom.SerialNumberScanned = string.IsNullOrEmpty(newAssetCustom.Serialnumber) ? existingAssetCustom.SerialNumberScanned : newAssetCustom.Serialnumber;
                existingAssetCustom.Location = Utils.GetValueToAssign(existingAssetCustom.Location, newAssetCustom.Location, existingAssetCustom.LocationLock, true);
                existingAssetCustom.Lastchanged = newAssetCustom.Lastchanged;
                existingAssetCustom.IsNetworkNode = newAssetCustom.IsNetworkNode;

            }
            return existingAsset;
        }

        /// <summary>
        /// Replaces the stored module graph: existing bus config, child module and root module rows
        /// with the incoming ids are deleted first, and then the whole incoming graph is added. If
        /// adding fails, only a log entry remains, and the asset saved earlier is kept.
        /// </summary>
        private void AddModule(Module module, IDbContext context)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Upsert Hub Modules to the Database");
            this.SaveChildModuleInfo(module, context);
            
            try
            {
                moduleRepository.AddAndSave(module, context);
            }
            catch (Exception ex) 
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException(), $"Module Information could not be added to module table for id: {module.Id} but asset was added." );
            }

        }

        /// <summary>
        /// Returns null for a root that is not an object or has no property named exactly "Id".
        /// Otherwise it returns the property's value as text, which is unquoted for a JSON string.
        /// </summary>
        public string GetJsonId(string json)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("Id", out JsonElement idProperty))
            {
                return null;
            }

            return idProperty.ToString();
        }

        /// <summary>
        /// Stamps parent keys through the whole tree. Firmware history, extended information and
        /// bus configs get this module's Id, and each bus config's modules get that bus config's
        /// Id, recursively to any depth. The root module's own BusConfigId is left as it was.
        /// </summary>
        public Module SetModuleIds(Module module)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Mapping the hub module object.");

            // ToList forces the lazy iterators to run; without it none of the id assignments
            // inside them would happen. FirmwareHistory and BusConfigs must be non-null for this,
            // while a null ExtendedInformation becomes an empty list.
            module.FirmwareHistory = SetModuleFirmwareHistoryIds(module.FirmwareHistory, module.Id).ToList();
            module.ExtendedInformation = SetExtendedInformationIds(module.Id, module.ExtendedInformation).ToList();
            module.BusConfigs = SetBusConfigIds(module.BusConfigs, module.Id).ToList();

            return module;
        }

        private static IEnumerable<ModuleFirmwareHistory> SetModuleFirmwareHistoryIds(List<ModuleFirmwareHistory> moduleFirmwareHistories, Guid moduleId) 
        {
            foreach (var moduleFirmwareHistory in moduleFirmwareHistories)
            {
                moduleFirmwareHistory.ModuleId = moduleId;

                yield return moduleFirmwareHistory;
            }
        }

        private static IEnumerable<ModuleExtendedInformation> SetExtendedInformationIds(Guid moduleId, List<ModuleExtendedInformation> extendedInformations) 
        {
            if (extendedInformations != null) 
            {
                foreach (var extendedInformation in extendedInformations)
                {
                    extendedInformation.ModuleId = moduleId;
                    
                    yield return extendedInformation;
                }
            }
        }

        private static IEnumerable<BusConfig> SetBusConfigIds(List<BusConfig> busConfigs, Guid moduleId) 
        {
            foreach (var busConfig in busConfigs)
            {
                busConfig.ModuleId = moduleId;
                // This recurses through the private module overload, which in turn calls
                // SetBusConfigIds for that module's own bus configs.
                busConfig.Modules = SetModuleIds(busConfig.Modules, busConfig.Id).ToList();
                
                yield return busConfig;
            }
        }

        private static IEnumerable<Module> SetModuleIds(List<Module> modules, Guid? busConfigId) 
        {
            foreach (var module in modules)
            {
                yield return SetModuleIds(module, busConfigId);
            }
        }

        private static Module SetModuleIds(Module module, Guid? busConfigId) 
        {
            // Nested modules are linked to their parent bus config; the top-level module never
            // passes through this overload.
            module.BusConfigId = busConfigId;
            module.FirmwareHistory = SetModuleFirmwareHistoryIds(module.FirmwareHistory, module.Id).ToList();
            module.ExtendedInformation = SetExtendedInformationIds(module.Id, module.ExtendedInformation).ToList();
            module.BusConfigs = SetBusConfigIds(module.BusConfigs, module.Id).ToList();

            return module;
        }

        /// <summary>
        /// Maps a hub module to a new unsaved asset of the OT connected type. The MAC is
        /// normalized, timestamps are converted to UTC and then to database time, and Lastseen is
        /// taken from the module's LastChanged.
        /// </summary>
        private Asset AddOrUpdateAsset(Module module)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Mapping the hub module object to the asset DTO.");

            var macAddress = new MacAddressCleaner();
            var convertedMac = macAddress.Convert(module.Mac);

            var assetToAdd = new Asset
            {
                Assettype = AssetTypes.OTConnectedAsset,
                AssetUnique = Asset.CreateAssetUnique(AssetTypes.OTConnectedAsset, name: module.Name, uuid: module.Id),
                AssetName = module.Name,
                Mac = convertedMac,
                IPAddress = module.IpAddress,
                IPNumeric = IpTools.IPtoIPnumeric(module.IpAddress),
                Firstseen = this.dateTimeService.UtcToDatabaseDateTime(module.FirstSeen.ToUniversalTime()),
                LastChanged = this.dateTimeService.UtcToDatabaseDateTime(module.LastChanged.ToUniversalTime()),
                AssetTypeLock = false,
                ManualMAC = false,
                OTScannedBy = module.ScannedBy,
                CreatedBy = AssetCreatedBy.Ralvorix,
                Lastseen = this.dateTimeService.UtcToDatabaseDateTime(module.LastChanged.ToUniversalTime()),
                AssetCustom = new List<AssetCustom>
                {
                    new AssetCustom
                    {
                        State = 1,
                        Manufacturer = module.Manufacturer,
                        Model = module.Model,
                        Serialnumber = module.SerialNumber,
                        SerialNumberScanned = module.SerialNumber,
                        IsNetworkNode = module.IsNetworkNode,
                        FirmwareVersion = module.Firmware
                    }
                }
            };

            var oldLocationId = this.scanConfig.TsysIPLocations?.GetLocationIdForIp(assetToAdd.IPAddress);

            // A missing lookup, null or 0, becomes -1; for example, a lookup result of 5 stays 5,
            // while null or 0 gives -1.
            assetToAdd.LocationID = oldLocationId is null or 0 ? -1 : oldLocationId.Value;

            return assetToAdd;
        }

        /// <summary>
        /// Uses its own short-lived context. It prefers the asset already linked from a stored
        /// module row and falls back to searching assets by the module Id as text when no row or
        /// AssetId exists.
        /// </summary>
        private Asset GetModuleAssetByUuid(Module moduleToMatch)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Query Task for Existing Module Asset");

            var contextManager = new ContextManager(this.dbContextFactory);
            try
            {
                var existingModule = this.moduleRepository.GetByModuleId(moduleToMatch.Id, contextManager.Context);
                var existingAsset = existingModule?.AssetId == null
                    ? this.assetRepository.GetAssetByUuid(moduleToMatch.Id.ToString(), contextManager.Context)
                    : this.assetRepository.GetAssetByIds(new List<int> { existingModule.AssetId.Value }, contextManager.Context, false).FirstOrDefault();

                return existingAsset;
            }
            finally
            {
                contextManager.Dispose();
            }
        }

        private void SaveChildModuleInfo(Module module, IDbContext context)
        {
            Logger.LogSection(LogSection.Hubs, LogLevel.Debug, "Save the children of the module to the database.");

            // Child bus configs and their modules are removed before the module row itself.
            this.SaveBusConfigs(module.BusConfigs, context);

            try
            {
                moduleRepository.RemoveBy(x => x.Id == module.Id, context);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException(), $"Failed to remove the existing module {module.Id}.");
            }
        }

        /// <summary>
        /// Deletes depth-first together with SaveModules: each bus config's modules, and their bus
        /// configs in turn, are removed before the bus config, and changes are saved at every
        /// level. A failure inside a nested call is logged there, and the outer loop carries on.
        /// </summary>
        private void SaveBusConfigs(List<BusConfig> busConfigs, IDbContext context)
        {
            try 
            {
                foreach (var busConfig in busConfigs)
                {
                    if (busConfig.Modules.Any()) 
                    {
                        SaveModules(busConfig.Modules, context);
                    }

                    Logger.LogSection(LogSection.Hubs, LogLevel.Debug, $"Deleting Bus Config: {busConfig.Id}");

                    busConfigRepository.RemoveBy(x => x.Id == busConfig.Id, context);
                }

                context.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException(), "Failed to save the bus configs.");
            }
            
        }

        private void SaveModules(List<Module> modules, IDbContext context)
        {
            try
            {
                foreach (var module in modules)
                {
                    if (module.BusConfigs.Any()) 
                    {
                        SaveBusConfigs(module.BusConfigs, context);
                    }

                    Logger.LogSection(LogSection.Hubs, LogLevel.Debug, $"Deleting Module: {module.Id}");

                    // Deletion is keyed on the ids present in the incoming graph.
                    moduleRepository.RemoveBy(x => x.Id == module.Id, context);
                }

                context.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException(), "Failed to save the modules.");
            }
        }

        /// <summary>
        /// Applies a decrypted status packet to the hub's link. The asset total is updated, and
        /// then all existing sensors for the link are replaced with the reported ones. Errors
        /// during the update are logged and swallowed, while key and decryption errors propagate to
        /// the caller.
        /// </summary>
        public void ProcessOtHubStatus(DataPackage dataPackage)
        {
            var contextManager = new ContextManager(this.dbContextFactory);
            try
            {
                IDbContext context = contextManager.Context;

                var rsaKey = GetKeyFromHubLink(dataPackage.HubId);

                var hybridEncryption = new HybridEncryption();
                var decryptedPacket = hybridEncryption.DecryptToString(rsaKey, dataPackage.EncryptedPacket);

                StatusInfo? hubStatus = DeserializeHubStatus(decryptedPacket);

                HubLink? hubLink = hubLinkRepository.GetHubLinkByHubId(dataPackage.HubId, context);
                if (hubLink != null)
                {
                    try
                    {
                        hubLink.TotalOTAssets = hubStatus.TotalAssets;
                        hubLinkRepository.UpdateAndSave(hubLink, context);

                        // Existing sensors are removed even when the packet reports none, so an
                        // empty sensor list clears the hub's sensors.
                        sensorRepository.RemoveSensorsFromHubLink(hubLink, context);

                        if (hubStatus.Sensors?.Count > 0)
                        {
                            sensorRepository.AddRangeAndSave(MapSensorDtoToSensor(hubStatus.Sensors, hubLink.Id), context);
                        }

                    }
                    catch (Exception ex)
                    {
                        Logger.LogSection(LogSection.Hubs, LogLevel.Error, ex.GetInnermostException());
                    }
                }
            }
            finally 
            {
                contextManager.Dispose();
            }
        }

        /// <summary>
        /// Produces one Sensor per DTO in input order, keeping the DTO's Id and attaching the
        /// link's database Id rather than the hub Guid.
        /// </summary>
        public List<Sensor> MapSensorDtoToSensor (List<SensorDto> sensorDtos, int hubLinkId)
 {
            var sensors = new List<Sensor> ();

            foreach (var sensorDto in sensorDtos)
            {
                var sensor = new Sensor
                {
                    Id = sensorDto.Id,
                    OTHubLinkId = hubLinkId,
                    Name = sensorDto.Name,
                    Domain = sensorDto.Domain,
                    Status = sensorDto.Status
                };
                sensors.Add(sensor);
            }
            return sensors;
        }
    }
}
